/*
 * Runs one puzzle board: it loads the tile prefabs, builds the board and the side inventory from
 * the current stage data, and drives a state machine plus per-tile state machines every frame.
 * BeginGame builds a round in a fixed order: grid geometry, playable-cell map, tiles, props,
 * limits, inventory layout, first undo snapshot and then the state machine. Reset must run before
 * it, because Reset reloads the stage data and drops the grid manager. Time, moves and endless ice
 * spawning tick in Update, and props can add time or steps or roll the board back. Undo restores
 * the last saved snapshot and rebuilds the board from scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using SimpleFramework;
using SimpleFramework.Manager;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Scene component and singleton that owns the board; it is also the owner passed to the field
/// state machine.
/// </summary>
public class Field : FSMOwner
{
    /// <summary>
    /// Assigned in Awake; other code reaches the board through it, and the methods here also call
    /// back through it (ins.CheckUseProp, ins.myScene).
    /// </summary>
    public static Field ins;
    #region prop and field
    /// <summary>
    /// Stays null until FSMInit runs inside BeginGame, so Update does nothing while resources load.
    /// </summary>
    public  StateMachine<Field> fsm;
    /// <summary>
    /// Name of the current field state, copied every frame after the state machine ticks; Update
    /// compares it with FieldOver.
    /// </summary>
    public string               stageName;
    public float                fieldWidth  { get; set; }
    public float                fieldHeight { get; set; }

    public GameObject gridBgObj;
    public GameObject gridObj;

    public GameObject gridIce;
    public GridManager gridManager { get; set; }

    /// <summary>
    /// Playable-cell map sized [fieldW, fieldH] and filled by CreateFieldBg as [column, row]: 1
    /// marks a cell with a background, 0 marks a hole.
    /// </summary>
    public int[,] fieldMap;


    /// <summary>
    /// Public flag; nothing in this class reads or writes it.
    /// </summary>
    public bool isCheck = false;

    public float offsetW = 1.0f;
    public float offsetH = 2.0f;

    public GameObject dragObj;
    public GameObject nearBlock;

    public FieldScene  myScene { get; set; }
    public StageData   fieldStageData { get; set; }

    /// <summary>
    /// Board snapshots, one per AddUndoData call; the last entry is the current state and Undo
    /// restores the one before it.
    /// </summary>
    public List<StageData> undoList;
    /// <summary>
    /// Tiles marked for removal by the latest CheckGridAndSetFlag pass, with no duplicates.
    /// </summary>
    public List<Grid>      cleanBlock;
    /// <summary>
    /// Ice tiles next to a tile in cleanBlock, rebuilt by CheckIceBlock.
    /// </summary>
    public List<Grid>      cleanIce;

    /// <summary>
    /// Five explosion prefabs loaded in Awake from effect/grid_effect_0 to grid_effect_4.
    /// </summary>
    public GameObject[] effect_BlockBlow;

    /// <summary>
    /// Seconds left in time games, and in limitcase games with a positive passLimit; it counts down
    /// in UpdateTime and the Time prop adds 11.
    /// </summary>
    public float Countdown = 0;


    /// <summary>
    /// Remaining count shown in clean and move games, taken from passLimit in SetGameData; the
    /// Clean prop adds 1 and the Move prop adds 3.
    /// </summary>
    public int step       = 0;
    /// <summary>
    /// Counts undo snapshots; AddUndoData raises it, Reset sets it to 0 and SubUndoCount sets it
    /// back to undoList.Count.
    /// </summary>
    public int stackCount = 1;
    public int gobackCount = 0;

    public bool isUseProp { get; set; }
    /// <summary>
    /// Set while a go-back is under way; GameUseProp then routes GoBack straight to Undo, and
    /// SubUndoCount clears it.
    /// </summary>
    public bool isUndoIng     = false;

    public bool isGameing;
    public bool isPause;
    public bool isSkipGame;
    public int  stepCount;



    //----------prop
    public Dictionary<int, BaseProp> CanUsePropCount;
    /// <summary>
    /// Prop picked by SetCurSelectProp; CleanSelectProp clears it.
    /// </summary>
    public BaseProp                  curSelectProp;

    //点击道具------------------
    public BaseProp GetProp(PropManager.PropType propType)
    {
        // CanUsePropCount is keyed by the prop type cast to int, and InitPropCount fills it from
        // the stage's sort, so a type that sort does not list gives null here.
        BaseProp prop;
        if (CanUsePropCount.TryGetValue((int)propType, out prop))
        {
            return prop;
        }
        return null;
    }

    public void CleanSelectProp()
    {
        curSelectProp = null;
    }

    public void SetCurSelectProp(PropManager.PropType propType)
    {
        // Uses the dictionary indexer, so a type missing from CanUsePropCount throws
        // KeyNotFoundException rather than returning null.
        curSelectProp = CanUsePropCount[(int)propType];
    }


    #endregion

    #region build-in Unity method

    /// <summary>
    /// Per-frame driver: ticks the field state machine, then the inventory tiles, the board tiles,
    /// the countdown, the step label and the endless spawner, in that order.
    /// </summary>
    void Update()
    {
        // fsm is null before BeginGame and the scene may be stopped; either way nothing runs.
        if (fsm == null || !myScene.isRun)
        {
            return;
        }
		
        fsm.Update();

        stageName = fsm.GetCurrentState().GetStateName();

        // When the field is over, the state machine still ticked this frame, but the tiles, timers
        // and spawner stop.
        if (stageName.Equals(FieldState.FieldOver.ToString()))
        {
            return;
        }

        UpdateInventChild();
        UpdateChild();
        UpdateTime();
		UpdateStep ();
		UpdateNoLimit();
    }
	/// <summary>
	/// Picks the delay before the next endless ice spawn; Random.Range with float bounds gives a
	/// value from 8 to 15 seconds.
	/// </summary>
	void InitNolimitTime()
	{
		nolimitTime =  UnityEngine.Random.Range (8f, 15f);
	}
	/// <summary>
	/// Zero means no delay has been picked yet; SetGameData sets it to 0 at the start of each
	/// round.
	/// </summary>
	private float nolimitTime;

	/// <summary>
	/// Endless mode only: every 8 to 15 seconds, drops an ice tile on a random empty playable cell.
	/// </summary>
	void UpdateNoLimit()
	{
		if (fieldStageData.GetGameType () != StageData.GameType.endless) {
			return;
		}
		// The first tick after SetGameData only picks a delay and starts counting on the next
		// frame.
		if (nolimitTime == 0) {
			InitNolimitTime ();
			return;
		}
		nolimitTime -= Time.deltaTime;

		// The delay is picked again before the spawn, so a frame with no free cell still waits a
		// full new delay.
		if (nolimitTime <= 0) {
			InitNolimitTime ();
			var empty = gridManager.GetEmptyGridList();
			List<GridPosition> empties = new List<GridPosition>();
			for (var i = 0; i < empty.Count; ++i) {
				var pos = empty[i];
				// Keeps only empty cells that fieldMap marks playable; this lookup puts the
				// position's row first.
				var value = this.fieldMap[pos.row, pos.col];
				if (value == 1) {
					empties.Add (pos);
				}
			}
			if (empties.Count == 0) {
				return;
			}
			// Integer Random.Range leaves out the upper bound, so idx always falls inside the
			// list.
			int idx = UnityEngine.Random.Range (0, empties.Count);
			GridData data = CreateRandomIceData (empties[idx]);
			Grid grid = CreateGrid (data);
			// Registers the new ice on the board so the board tick, clear checks and undo
			// snapshots all see it.
			gridManager.SetObject (data.row, data.col, grid);
		}
	}

	/// <summary>
	/// Returns true only when every cell marked 1 in fieldMap holds a Grid, that is, no playable
	/// cell is free; one free playable cell gives false.
	/// </summary>
	public bool CheckAllGridIsEmpty()
	{
        int rows = gridManager.GetRows();
        int cols = gridManager.GetCols();
        for (int rowNum = 0; rowNum < rows; rowNum++)
        {
            for (int colNum = 0; colNum < cols; colNum++)
            {
                if (this.fieldMap[rowNum, colNum] == 1)
                {
                    var obj = gridManager.GetObject(rowNum, colNum) as Grid;
                    if (obj == null)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
	}
	/// <summary>
	/// Builds an ice tile string in the same layout AddUndoData writes: column digit, row digit,
	/// then one digit per entry, here 1 to 4 copies of 5. For example, column 2, row 3 and a count
	/// of 2 give "2355".
	/// </summary>
	GridData CreateRandomIceData(GridPosition pos)
	{
		string data = string.Format ("{0}{1}", pos.col, pos.row);
		// Integer range 1 to 4; the upper bound 5 is excluded.
		int count = UnityEngine.Random.Range (1,5);
		for (int i = 0; i < count; ++i) {
			data += "5";	
		}
		return new GridData (data);
	}

    /// <summary>
    /// Raises the per-round use counter of that prop; the indexer throws if the type was not set up
    /// by InitPropCount.
    /// </summary>
    void UsePropCount(PropManager.PropType item)
    {
        CanUsePropCount[(int)item].UseNum = CanUsePropCount[(int)item].UseNum + 1;
    }

    /// <summary>
    /// Applies a prop if the shop layer allows it; the per-round counter and the prop bar refresh
    /// only when UsePropFunc reports success.
    /// </summary>
    public bool UseProp(PropManager.PropType item)
    {
        if (!ins.CheckUseProp(item))
        {
            return false;
        }
        if (PropManager.Ins.CanUse(item))
        {
            if (UsePropFunc(item))
            {
                UsePropCount(item);
                myScene.UpdatePropCout();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 1 when a tile may go to the given cell, else 0. During a guide step that has a Map
    /// entry written as "column,row", only that one cell is allowed; otherwise the value comes from
    /// fieldMap.
    /// </summary>
    public int CheckMapCanPut(int col, int row)
    {
        int mapValue = 0;
        if (GuiManager.ins.needGuid)
        {
            var data = GuiManager.ins.GetCurTask();
            if (data.Map != null)
            {
                string[] strData = data.Map.Split(',');
                // int.Parse throws if the guide's Map text is not two comma-separated integers.
                int guideCol = int.Parse(strData[0]);
                int guideRow = int.Parse(strData[1]);
                if (col == guideCol && row == guideRow)
                {
                    return 1;
                }
                else
                    return 0;
            }
            else
                mapValue = this.fieldMap[col, row];
        }
        else mapValue = this.fieldMap[col, row];
        return mapValue;

    }
	/// <summary>
	/// In clean and move games the remaining step count is shown in the time widget and refreshed
	/// every frame.
	/// </summary>
	void UpdateStep()
	{
		if (fieldStageData.GetGameType () == StageData.GameType.clean || fieldStageData.GetGameType () == StageData.GameType.move) {
			myScene.SetTime (step);	
		}
	}

    /// <summary>
    /// Buy-and-use flow for the Clean prop: closes the buy panel, buys one if the player has none,
    /// applies it, then spends one from the stock.
    /// </summary>
    public bool BuyCleanCount()
    {
        myScene.SetBuyCleanPanle(false);
        if (PropManager.Ins.NeedBuyProp(PropManager.PropType.Clean))
        {
            // A failed purchase shows the shop's error text and still returns true, so callers
            // cannot tell it from success by the result.
            if (!PropManager.Ins.BuyProp(PropManager.PropType.Clean))
            {
                Toast.ShowToast(SingletonTemplate<PropDAO>.Instance.GetErrorTxtByPropType(PropManager.PropType.Clean));
                return true;
            }
        }
        GameUseProp(PropManager.PropType.Clean);
        PropManager.Ins.Use(PropManager.PropType.Clean);
        // The analytics call is wrapped so that a failure there only logs and never undoes the
        // prop already used.
        try
        {
            UmengAnalytics.ins.Use(5, 1, 20);
        }
        catch (Exception ex)
        {
            Util.Log(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Same flow as BuyCleanCount for the Move prop; it also hides the low-step notice and resets
    /// the time widget.
    /// </summary>
    public bool BuyStepCount()
    {
        myScene.SetBuyStepPanle(false);
        if (PropManager.Ins.NeedBuyProp(PropManager.PropType.Move))
        {
            if (!PropManager.Ins.BuyProp(PropManager.PropType.Move))
            {
                Toast.ShowToast(SingletonTemplate<PropDAO>.Instance.GetErrorTxtByPropType(PropManager.PropType.Move));
                return true;
            }
        }
        GameUseProp(PropManager.PropType.Move);
        PropManager.Ins.Use(PropManager.PropType.Move);
        myScene.HideNotifyStep();
        myScene.RestTimeWidget();
        try
        {
            UmengAnalytics.ins.Use(6, 1, 20);
        }
        catch (Exception ex)
        {
            Util.Log(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Go-back purchase: the analytics event is sent before the buy attempt, so it is logged even
    /// when buying fails.
    /// </summary>
    public void BuyGoBackCount()
    {
        try
        {
            UmengAnalytics.ins.Use(3, 1, 10);
        }
        catch (Exception ex)
        {
            Debug.LogWarning(ex.ToString());
        }
        if (PropManager.Ins.NeedBuyProp(PropManager.PropType.GoBack))
        {
            if (!PropManager.Ins.BuyProp(PropManager.PropType.GoBack))
            {
                Toast.ShowToast(SingletonTemplate<PropDAO>.Instance.GetErrorTxtByPropType(PropManager.PropType.GoBack));
                return;
            }
        }
        GameUseProp(PropManager.PropType.GoBack);
        PropManager.Ins.Use(PropManager.PropType.GoBack);
        myScene.SetBuyGoBackPanle(false);
    }

    /// <summary>
    /// Main entry for using a prop in a round: tries it, and on failure shows the buy panel when
    /// the stock is empty; the prop bar is refreshed in every case except the undo shortcut.
    /// </summary>
    public void GameUseProp(PropManager.PropType propType)
    {
        // While an undo is already under way, GoBack skips the stock checks and rolls back again.
        if (propType == PropManager.PropType.GoBack && isUndoIng)
        {
            Undo();
            return;
        }

        if (UseProp(propType))
        {
        }
        else if (!CheckUseProp(propType))
        {
            Toast.ShowToast("本局使用此道具已达上限");
        }
        else if (PropManager.Ins.GetPropCount(propType) <= 0)
        {
            // Shown only when UseProp failed and the player owns none of this prop.
            myScene.ShowBuyPropPanle(propType);
        }

        myScene.SetPropItem();
    }

    /// <summary>
    /// Applies a prop's effect on the board and reports whether it took effect; unknown types
    /// return false.
    /// </summary>
    public bool UsePropFunc(PropManager.PropType item)
    {
        if (item == PropManager.PropType.GoBack)
        {
            return Undo();
        }
        if (item == PropManager.PropType.Time)
        {
            myScene.SetBuyTimePanle(false);
            // A countdown that ran below zero is brought back to zero first, so the prop always
            // leaves 11 seconds; for example -0.4 becomes 0 and then 11.
            if (Countdown <= 0f)
            {
                Countdown = 0f;
            }
            Countdown += 11f;
            return true;
        }
        if (item == PropManager.PropType.Clean)
        {
            myScene.SetBuyCleanPanle(false);
            step++;
            return true;
        }
        if (item == PropManager.PropType.Move)
        {
            step += 3;
            myScene.SetBuyStepPanle(false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Buy-and-use flow for the Time prop; here the stock is spent after the UI reset, unlike the
    /// clean and move flows.
    /// </summary>
    public bool BuyTime()
    {
        myScene.SetBuyTimePanle(false);

        if (PropManager.Ins.NeedBuyProp(PropManager.PropType.Time))
        {
            if (!PropManager.Ins.BuyProp(PropManager.PropType.Time))
            {
                Toast.ShowToast(SingletonTemplate<PropDAO>.Instance.GetErrorTxtByPropType(PropManager.PropType.Time));
                return true;
            }
        }

        GameUseProp(PropManager.PropType.Time);

        myScene.HideNofityTime();

        myScene.RestTimeWidget();

        PropManager.Ins.Use(PropManager.PropType.Time);

        try
        {
            UmengAnalytics.ins.Use(4, 1, 20);
        }
        catch (Exception ex)
        {
            Util.Log(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Counts the timer down in time games that are not paused and not in the timer guide, and in
    /// limitcase games that have a positive passLimit.
    /// </summary>
    void UpdateTime()
    {
        if (
            ((fieldStageData.GetGameType() == StageData.GameType.time && !isPause && !GuiManager.ins.isTimeGuide)||
             (fieldStageData.GetGameType() == StageData.GameType.limitcase && fieldStageData.passLimit > 0))
            )
        {
            Countdown -= Time.deltaTime;

            int time = (int)Countdown;
            // Updates the label only while the fractional part is at most 0.1. For example, 5.05
            // shows 5 and 5.5 shows nothing. Casting truncates toward zero, so -0.05 still shows
            // 0, and the label stops below -1.
            if (Countdown - time <= 0.1f && time >= 0)
            {
                myScene.SetTime(time);
            }
        }
    }

    /// <summary>
    /// Moves each tile flagged by CheckGridAndSetFlag into its Clean state; an empty or null list
    /// does nothing.
    /// </summary>
    public void NotifyGridClean()
    {
        if (cleanBlock == null || cleanBlock.Count == 0)
        {
            return;
        }
        for (int i = 0; i < cleanBlock.Count; ++i)
        {
            cleanBlock[i].fsm.ChangeState(GridState.Clean.ToString());
        }
    }

    /// <summary>
    /// Same for the adjacent ice tiles; limitcase games never clear ice, which matches
    /// CheckIceBlock skipping them.
    /// </summary>
    public void NotfityIceClean()
    {
        if (fieldStageData.GetGameType() == StageData.GameType.limitcase)
        {
            return;
        }

        if (cleanIce == null || cleanIce.Count == 0)
        {
            return;
        }

        for (int i = 0; i < cleanIce.Count; ++i)
        {
            (cleanIce[i] as Ice).fsm.ChangeState(GridState.Clean.ToString());
        }
    }

    /// <summary>
    /// Ticks the state machine of each tile on the board and copies its state name, which the
    /// checks below compare with Idle and Clean.
    /// </summary>
    void UpdateChild()
    {
        if (gridManager == null)
        {
            return;
        }
        int cols = gridManager.GetCols();
        int rows = gridManager.GetRows();
        for (int x = 0; x < rows; x++)
        {
            for (int y = 0; y < cols; y++)
            {
                var item = gridManager.GetObject(x, y);
                if (item != null)
                {
                    Grid   grid  = item as Grid;
                    grid.fsm.Update();
                    grid.stageName = grid.fsm.GetCurrentState().GetStateName();
                }
            }
        }
    }

    /// <summary>
    /// Same tick for the inventory tiles, skipping empty slots.
    /// </summary>
    void UpdateInventChild()
    {
        if (gridManager == null || gridManager.inventoryData == null)
        {
            return;
        }

        foreach (Grid grid in gridManager.inventoryData)
        {
            if (grid != null)
            {
                grid.fsm.Update();
                grid.stageName = grid.fsm.GetCurrentState().GetStateName();
            }
        }
    }

    /// <summary>
    /// Plays a sound on this object through the button audio channel; errors are logged so that
    /// sound never breaks play.
    /// </summary>
    public void playAudio(AudioManager.AudioEffect effect)
    {
        try
        {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, (int)effect);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Sets the singleton first so other objects can reach the field during their own Start.
    /// </summary>
    void Awake()
    {
        ins = this;

        effect_BlockBlow = new  GameObject[5];
        for (int i = 0; i < 5; ++i)
        {
            effect_BlockBlow[i] = Resources.Load("effect/grid_effect_" + i) as GameObject;
        }
    }

    /// <summary>
    /// Registers the five field states under their enum names and starts in Idle; BeginGame and
    /// Undo both depend on these names.
    /// </summary>
    void FSMInit()
    {

        fsm = new StateMachine<Field>(this);
        fsm.RegisterState(FieldState.FieldIdle.ToString(), new FieldIdel());
        fsm.RegisterState(FieldState.FieldCleaning.ToString(), new FieldCleaning());
        fsm.RegisterState(FieldState.FieldMoving.ToString(), new FieldMoving());
        fsm.RegisterState(FieldState.FieldOver.ToString(), new FieldOver());
        fsm.RegisterState(FieldState.FieldUseProp.ToString(), new FieldUseProp());
        fsm.ChangeState(FieldState.FieldIdle.ToString());
    }

    /// <summary>
    /// Marks the scene running and starts loading; the board itself is built later through Reset
    /// and BeginGame.
    /// </summary>
    void Start()
    {
        myScene.isRun = true;
        isPause = false;
        StartCoroutine(LoadRes());
    }

    private void NewGuideLevelOpen()
    {
        //新手引导开启下一关
        if(GuiManager.ins.NeedGuid() && int.Parse(fieldStageData.stageNo)!=1)
        {
            int score = myScene.scoreStar[0];
            StageInfo info = new StageInfo();
            info.lv = 1;
            info.number = int.Parse(fieldStageData.stageNo);
            info.score = score;
            PlayerConfig.GetInstance().Save(info);
        }
    }

    /// <summary>
    /// Loads the tile and background prefabs from the "block" bundle once and caches them in
    /// ResourceInit, then resets the field and hides the loading screen. If a bundle request comes
    /// back null, the coroutine stops and neither Reset nor HideLoding runs.
    /// </summary>
    IEnumerator LoadRes()
    {
        if (ResourceInit.Ins.grid == null)
        {
            AssetBundleAssetOperation request = ResourceManager.LoadAssetAsync("block", "Block.prefab", typeof(GameObject));
            if (request == null)
            {
                yield break;
            }
            yield return StartCoroutine(request);
            GameObject prefab = request.GetAsset<GameObject>();
            ResourceInit.Ins.grid = prefab;

            AssetBundleAssetOperation bgRequest = ResourceManager.LoadAssetAsync("block", "GridBg.prefab", typeof(GameObject));
            if (bgRequest == null)
            {
                yield break;
            }
            yield return StartCoroutine(bgRequest);
            GameObject bgPrefab = bgRequest.GetAsset<GameObject>();
            // The event component is added to the cached prefab itself, so every background cell
            // created from it carries the component.
            bgPrefab.AddComponent<GridBgEvent>();
            ResourceInit.Ins.gridBg = bgPrefab;
            ResourceInit.Ins.ice = Resources.Load("IceBlock") as GameObject;
        }

        GameObject treeParent = GameObject.Find("Background");
        // Adds the tree decoration only while Background has exactly one child, and sets that
        // child's sprite.
        if (treeParent != null && treeParent.transform.childCount == 1)
        {
            GameObject image = treeParent.transform.GetChild(0).gameObject;
            SetSprite(image.GetComponent<Image>(), "树_ditu");
            AddGameObject(treeParent, "tree");
        }

        gridIce   = ResourceInit.Ins.ice;
        gridBgObj = ResourceInit.Ins.gridBg;
        gridObj   = ResourceInit.Ins.grid;
        // The prefab fields must be set before this point, since the board built after Reset
        // instantiates from them.
        Reset();
        myScene.HideLoding();
    }

    public void AddGameObject(GameObject o, string name)
    {
        StartCoroutine(LoadObj(o, name));
    }

    /// <summary>
    /// Loads a prefab from the "block" bundle and instantiates it under the parent of the given
    /// object, at local zero with unit scale; with a null object it is loaded but not placed.
    /// </summary>
    IEnumerator LoadObj(GameObject o, string name)
    {
        AssetBundleAssetOperation request = ResourceManager.LoadAssetAsync("block", name + ".prefab", typeof(GameObject));
        if (request == null)
        {
            yield break;
        }
        yield return StartCoroutine(request);
        GameObject prefab = request.GetAsset<GameObject>();
        if (o != null)
        {
            prefab = GameObject.Instantiate(prefab);
            prefab.SetActive(true);
            prefab.transform.SetParent(o.transform.parent);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;
        }
    }

    public void SetSprite(Image image, string name)
    {
        StartCoroutine(LoadSprite(image, name));
    }

    /// <summary>
    /// Loads a sprite from the "block" bundle and sets it only if the Image still exists when the
    /// load finishes.
    /// </summary>
    IEnumerator LoadSprite(Image image, string name)
    {
        AssetBundleAssetOperation request = ResourceManager.LoadAssetAsync("block", name + ".png", typeof(Sprite));
        if (request == null)
        {
            yield break;
        }
        yield return StartCoroutine(request);
        Sprite sprite = request.GetAsset<Sprite>();
        if (image != null)
        {
            image.sprite = sprite;
        }
    }

    public void UpdateUmInfo()
    {
    }


    public void SetStart()
    {
    }


    /// <summary>
    /// Sets the round limits from passLimit: a countdown for time games and for limitcase games
    /// with a positive limit, and a step count for clean and move games. Endless games get only the
    /// spawner reset.
    /// </summary>
    void SetGameData()
    {
        isUndoIng = false;
        nolimitTime = 0f;
        if (fieldStageData.GetGameType() == StageData.GameType.time)
        {
            Countdown = (float)fieldStageData.passLimit;

            myScene.SetTime((int)Countdown);
            // Goes through the singleton to the same scene, so the time label is set twice.
            ins.myScene.SetTime((int)Countdown);
        }
        else if (fieldStageData.GetGameType() == StageData.GameType.limitcase)
        {
            if (fieldStageData.passLimit > 0)
            {
                Countdown = (float)fieldStageData.passLimit;
                ins.myScene.SetTime((int)Countdown);
            }
        }
        else if (fieldStageData.GetGameType() == StageData.GameType.clean)
        {
            step = fieldStageData.passLimit;
        }
        else if (fieldStageData.GetGameType() == StageData.GameType.move)
        {
            step = fieldStageData.passLimit;
        }
    }

    /// <summary>
    /// Per-round prop limit check; it returns true for every prop.
    /// </summary>
    public bool CheckUseProp(PropManager.PropType item)
    {
        return true;
    }

    /// <summary>
    /// Rebuilds the table of props allowed in this stage from the sort that matches the stage type.
    /// With no sort the table stays empty, so GetProp returns null and SetCurSelectProp throws.
    /// </summary>
    public void InitPropCount()
    {
        if (CanUsePropCount == null)
        {
            CanUsePropCount = new Dictionary<int, BaseProp>();
        }
        CanUsePropCount.Clear();
        BaseProp prop = null;
        Sort sort = SingletonTemplate<SortDAO>.Instance.GetOneSort(fieldStageData.type);
        if (sort == null)
        {
            return;

        }
        var ids = sort.GetSortProp();
        for (int i = 0; i < ids.Count; ++i)
        {
			PropManager.PropType proptype = SingletonTemplate<PropDAO>.Instance.GetPropTypeById(ids[i]);
            // Ids that map to the same prop type overwrite each other, so the last one wins.
            CanUsePropCount[(int)proptype]= PropFactory.CreateProp( ids[i]);
        }
    }

    /// <summary>
    /// Starts a round after Reset; the order matters because the grid manager must exist before the
    /// cells are placed, and the first undo snapshot must be taken after the tiles and inventory
    /// are in place.
    /// </summary>
    public void BeginGame()
    {
		isGameing = true;
        BlockDataInit();
        CreateFieldBg();
        CreateFiedGrid();
        InitPropCount();
        SetGameData();
        InventGridInit();
        // This first snapshot is the base entry that Undo never removes, since it needs at least
        // two entries.
        AddUndoData();
        // Creating the state machine last keeps Update idle until the board is complete.
        FSMInit();
        myScene.SetBeginGameUI();
        AddFunctionIcon();

        try
        {
            UmengAnalytics.ins.StartLevel(fieldStageData.GetStageNo() + "");
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }


    /// <summary>
    /// Shows the icon for the stage's limit type (alarm, shoes or one-clean) or hides it; limitcase
    /// stages get the alarm only when they have a time limit.
    /// </summary>
    public void AddFunctionIcon()
    {
        var icon = myScene.functionIcon;
        if (icon == null)
        {
            // Falls back to finding the icon under the top panel by name when the scene has no
            // reference.
            icon = myScene.Top_other_model.transform.FindChild("functionIcon").gameObject;
        }
        var image = icon.GetComponent<Image>();
        if (fieldStageData.type == (int)StageData.StageType.time)
        {
            icon.SetActive(true);
            image.overrideSprite= ResTools.CreateUiSprite("alarm");
        }
        else if (fieldStageData.type == (int)StageData.StageType.move)
        {
            icon.SetActive(true);
            image.overrideSprite = ResTools.CreateUiSprite("shoes");
        }
        else if (fieldStageData.type == (int)StageData.StageType.limitclean)
        {
            icon.SetActive(true);
            image.overrideSprite = ResTools.CreateUiSprite("oneClean");
        }else if ((fieldStageData.GetGameType() == StageData.GameType.limitcase && fieldStageData.passLimit>0))
        {
            icon.SetActive(true);
            image.overrideSprite = ResTools.CreateUiSprite("alarm");
        }
        else
        {
            icon.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the previous round: results panel, score, undo history, the tile objects, and the
    /// counters. It also reloads the current stage data. The grid manager is dropped here and only
    /// recreated by BlockDataInit.
    /// </summary>
    public void Reset()
    {
        myScene.RestWinPanle();
        PlayerState.GetInstance().Reset();
        myScene.SetScore();
        myScene.UpdateScoreSlide();
        undoList = new List<StageData>();

        CleanFied();
        fieldStageData = StageManager.GetInstance().GetCurStageData();
        myScene.SetGameBeginUi(fieldStageData);

        stackCount     = 0;
        gobackCount    = 0;
        ins.gridManager = null;
    }

    /// <summary>
    /// Random colour string for a new inventory tile: 1 to 3 digits, each from 0 to 4, for example
    /// "042".
    /// </summary>
    string CreateRandomGridStrData()
    {
        int colourCount = UnityEngine.Random.Range(1, 4);

        string datas = string.Empty;
        for (int i = 0; i < colourCount; ++i)
        {
            datas += UnityEngine.Random.Range(0, 5);
        }
        return datas;
    }


    void CreateInventratorRandomGrid()
    {
        int gridCount = 0;
        if (fieldStageData.type == (int)StageData.StageType.endless)
        {
            gridCount = fieldStageData.maxInventSize;
        }
        else
        {
            gridCount = fieldStageData.fieldH;
        }
        for (int i = 0; i < gridCount; i++)
        {
            Grid grid = CrateRandomGrid(i);
            grid.gameObject.transform.localPosition = new Vector2(-1000, -1000);
        }
    }

    /// <summary>
    /// Creates an inventory tile at slot pos with random colours, using a "9" + slot + colours
    /// string such as "91042" for slot 1. Positioning is left to the caller.
    /// </summary>
    Grid CrateRandomGrid(int pos)
    {
        string datas = "9" + pos + CreateRandomGridStrData();
        GridData data = new GridData(datas);
        GameObject grid = NGUITools.AddChild(myScene.fieldTopLeftPoint.parent.gameObject, gridObj);
        Grid blockData = CreateInventoryGrid(grid, data);
        gridManager.SetInventoryObj(data.inventoryIdx, blockData);
        return blockData;
    }


    void SetPlayerStageInfo()
    {
        myScene.SetGameStart(PlayerConfig.GetInstance().GetPlayerStageInfo(int.Parse(fieldStageData.stageNo)));
    }

    /// <summary>
    /// True when neither the board nor the inventory holds any tile; IsCleanCheck returns the same
    /// result.
    /// </summary>
    public bool CheckNomalNoBlock()
    {
        if (gridManager.dataSize == 0 && gridManager.inventoryData.Count == 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns false while any flagged tile in cleanBlock is still Idle or Clean, meaning its
    /// removal is not done yet; an empty board counts as done.
    /// </summary>
    public bool CheckBlockActionOver()
    {
        if (gridManager.dataSize == 0)
        {
            return true;
        }
        int cols = gridManager.GetCols();
        int rows = gridManager.GetRows();
        string clean = GridState.Clean.ToString();
        string idle  = GridState.Idle.ToString();
        for (int i = 0; i < cleanBlock.Count; i++)
        {
            var blockData = cleanBlock[i];
            string blockName = blockData.fsm.GetCurrentState().GetStateName();
            if (blockData.data.isRemoveFlag)
            {
                if (idle == blockName || clean == blockName)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True once every tile on the board is back in Idle; an empty board counts as done.
    /// </summary>
    public bool CheckAllBlockRemoveOver()
    {
        if (gridManager.dataSize == 0)
        {
            return true;
        }
        int cols = gridManager.GetCols();
        int rows = gridManager.GetRows();
        string idle = GridState.Idle.ToString();
        for (int i = 0; i < cols; i++)
        {
            for (int j = 0; j < rows; j++)
            {
                var item = gridManager.GetObject(j, i);
                if (item != null)
                {
                    Grid grid = item as Grid;
                    string blockName = grid.fsm.GetCurrentState().GetStateName();
                    if (idle != blockName)
                    {
                        //没有震动结束
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Clears the shake flag on every board tile; it returns true in every case.
    /// </summary>
    public bool SetAllBlockShakeTag()
    {
        if (gridManager.dataSize == 0)
        {
            return true;
        }
        int cols = gridManager.GetCols();
        int rows = gridManager.GetRows();
        string idle = GridState.Idle.ToString();
        for (int i = 0; i < cols; i++)
        {
            for (int j = 0; j < rows; j++)
            {
                var item = gridManager.GetObject(j, i);
                if (item != null)
                {
                    Grid grid = item as Grid;
                    grid.isShake = false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Instantiates a board tile for the data's type (normal or ice), places it at its cell and
    /// stores that position in the data. Any other type logs an error and returns null.
    /// </summary>
    public Grid CreateGrid(GridData data)
    {
        Grid blockData = null;
        if (data.gridType == GridType.Normal)
        {
            GameObject grid = NGUITools.AddChild(myScene.fieldTopLeftPoint.parent.gameObject, gridObj);
            blockData = grid.AddComponent<Grid>();
            blockData.data = data;
            blockData.field = this;
            blockData.Init();
            // GridToWorld gets the row first here, and the resulting x and y are copied into the
            // data.
            blockData.transform.localPosition = gridManager.GridToWorld(data.row, data.col);
            blockData.data.x = blockData.transform.localPosition.x;
            blockData.data.y = blockData.transform.localPosition.y;
            grid.AddComponent<BtnSelectGrid>();
        }
        else if (data.gridType == GridType.Ice)
        {
            GameObject grid_ice = NGUITools.AddChild(myScene.fieldTopLeftPoint.parent.gameObject, gridIce);
            Ice ice = grid_ice.AddComponent<Ice>();
            ice.data = data;
            ice.field = this;
            ice.Init();
            ice.transform.localPosition = gridManager.GridToWorld(data.row, data.col);
            ice.data.x = ice.transform.localPosition.x;
            ice.data.y = ice.transform.localPosition.y;
            grid_ice.AddComponent<BtnSelectGrid>();
            blockData = ice;
        }
        if (blockData == null)
        {
            Util.LogError("grid init error!!");
        }
        return blockData;
    }

    /// <summary>
    /// Attaches a tile component to an existing object without positioning it; callers either hide
    /// it at (-1000, -1000) or place it later.
    /// </summary>
    public Grid CreateInventoryGrid(GameObject obj, GridData data)
    {
        Grid blockData = obj.AddComponent<Grid>();
        blockData.data   = data;
        blockData.field  = this;
        blockData.Init();
        return blockData;
    }

    /// <summary>
    /// Builds the tiles from the stage's string list. Entries with inventoryIdx -1 go on the board,
    /// and the rest wait off-screen until InventGridInit places them. Outside limitcase games, the
    /// inventory is then topped up with random tiles; for example, with a maximum of 3 and one
    /// stored tile, slots 1 and 2 are created.
    /// </summary>
    public void CreateFiedGrid()
    {
        foreach (string item in fieldStageData.listBlockDatas)
        {
            GridData data = new GridData(item);
            if (data.inventoryIdx == -1)
            {
                Grid blockData = CreateGrid(data);
                gridManager.SetObject(data.row, data.col, blockData);
            }
            else
            {
                GameObject grid = NGUITools.AddChild(myScene.fieldTopLeftPoint.parent.gameObject, gridObj);
                Grid blockData = CreateInventoryGrid(grid, data);
                blockData.gameObject.transform.localPosition = new Vector2(-1000, -1000);
                gridManager.SetInventoryObj(data.inventoryIdx, blockData);
            }
        }
        if (fieldStageData.GetGameType () != StageData.GameType.limitcase) {
            int maxInvenSize = gridManager.inventMaxSize;
            if(gridManager.GetInventSize()==maxInvenSize)
            {
                return;
            }
            // New slots start at the current inventory size, which assumes the stored tiles took
            // slots 0 up to size - 1.
            for (int i = gridManager.GetInventSize(); i < maxInvenSize; i++)
            {
                Grid grid = CrateRandomGrid(i);
                grid.gameObject.transform.localPosition = new Vector2(-1000, -1000);
            }
        }
    }


    /// <summary>
    /// Places each occupied inventory slot, marks it shown and makes it draggable. The object is
    /// renamed to its slot index because RemoveInvenToryGrid reads the slot back from that name.
    /// </summary>
    public void InventGridInit()
    {
        for (int i = 0; i < fieldStageData.maxInventSize; i++)
        {
            Grid obj = gridManager.GetInventoryObj(i) as Grid;
            if (obj != null)
            {
                obj.transform.localPosition = gridManager.InventoryGridToWorld(obj.data.inventoryIdx);
                obj.data.x = obj.transform.localPosition.x;
                obj.data.y = obj.transform.localPosition.y;
                obj.data.isShow = true;
                obj.gameObject.AddComponent<GridEvent>();
                obj.gameObject.name = i + "";
                obj.data.inventoryPos = i;
            }
        }
    }

    /// <summary>
    /// Takes a tile out of its inventory slot, then moves the first hidden inventory tile into the
    /// freed slot. Outside endless games, a new random tile is created first for that slot. Endless
    /// games get no new tile here, so the slot is filled only if a hidden tile remains.
    /// </summary>
    public void RemoveInvenToryGrid(Grid obj)
    {
        // int.Parse on the object name depends on InventGridInit or this method having renamed the
        // object to its slot.
        int pos = int.Parse(obj.gameObject.name);
        gridManager.RemoveInventoryObj(obj);
        if (fieldStageData.type != (int)StageData.StageType.endless)
        {
            CrateRandomGrid(pos);
        }

        int idx = 0;
        Grid grid = null;
        for (int count = gridManager.inventoryData.Count; idx < count; idx++)
        {
            Grid blockData = gridManager.GetInventoryObj(idx) as Grid;
            // A null slot in this search would throw here, so it expects the slots up to
            // inventoryData.Count to be filled.
            if (!blockData.data.isShow)
            {
                grid = blockData;
                break;
            }
        }
        if (grid != null)
        {
            grid.gameObject.name = pos + "";
 
            grid.data.isShow = true;
            grid.data.inventoryPos = pos;
            grid.gameObject.AddComponent<GridEvent>();
            grid.transform.localPosition = gridManager.InventoryGridToWorld(pos);
            grid.data.x = grid.transform.localPosition.x;
            grid.data.y = grid.transform.localPosition.y;
        }
    }

    /// <summary>
    /// Creates the grid manager from the scene's field corner points, so the cell size follows the
    /// on-screen area divided by fieldW and fieldH. The inventory row's height and size are set
    /// here too.
    /// </summary>
    public void BlockDataInit()
    {
        float width = myScene.fieldBottomRightPoint.localPosition.x - myScene.fieldTopLeftPoint.localPosition.x;
        float height = myScene.fieldBottomRightPoint.localPosition.y - myScene.fieldTopLeftPoint.localPosition.y;
        gridManager = new GridManager(myScene.fieldTopLeftPoint.localPosition, width, height,
                                     fieldStageData.fieldW, fieldStageData.fieldH);
        gridManager.InventY = (int)myScene.inventoryTopLeftPoint.localPosition.y;
        gridManager.inventMaxSize = fieldStageData.maxInventSize;
        gridManager.CalcInventSet();

    }

    /// <summary>
    /// Destroys every object tagged GridBg or Grid, which removes the board and inventory visuals
    /// but does not empty the grid manager.
    /// </summary>
    public void CleanFied()
    {
        var bgSources = GameObject.FindGameObjectsWithTag("GridBg");
        foreach (GameObject item in bgSources)
        {
            NGUITools.Destroy(item);
        }

        var blockDatas = GameObject.FindGameObjectsWithTag("Grid");
        foreach (GameObject item in blockDatas)
        {
            NGUITools.Destroy(item);
        }
    }

    void SetGridBg(GameObject o)
    {
        float imgW = o.GetComponent<Image>().preferredWidth;
        float imgH = o.GetComponent<Image>().preferredHeight;

        float w  = gridManager.GetGridSizeX();
        float h  = gridManager.GetGridSizeY();

        float scalew = w / imgW;
        o.transform.localScale = new Vector3(scalew, scalew, 0);
    }

    /// <summary>
    /// Reads fieldData row by row, fieldH rows of fieldW characters, with '0' marking a hole. For
    /// example, with fieldW 3, the cell in row 1, column 2 is character 5. It places a background
    /// for every other cell and fills fieldMap as [column, row].
    /// </summary>
    public void CreateFieldBg()
    {
        fieldMap = new int[fieldStageData.fieldW, fieldStageData.fieldH];
        int i = 0;
        char[] fieldData = fieldStageData.fieldData.ToCharArray();
        int max = fieldStageData.fieldH;
        for (; i < max; i++)
        {
            for (int j = 0; j < fieldStageData.fieldW; j++)
            {
                int pos = i * fieldStageData.fieldW + j;
                // A fieldData string shorter than fieldW × fieldH throws IndexOutOfRangeException
                // here.
                if (fieldData[pos] != '0')
                {
                    GameObject gridBg = NGUITools.AddChild(myScene.fieldTopLeftPoint.parent.gameObject, gridBgObj);
                    // Here the column index goes to GridToWorld first.
                    gridBg.transform.localPosition = gridManager.GridToWorld(j, i);
                    fieldMap[j, i] = 1;
                }
                else
                {
                    fieldMap[j, i] = 0;
                }
            }
        }
    }

    public void SetGridCanRemoveFlag(Grid grid1, Grid grid2)
    {
        grid1.data.isRemoveFlag = true;
        grid2.data.isRemoveFlag = true;
    }


    /// <summary>
    /// Finds every pair of neighbouring tiles that CheckGridCanRemove accepts, flags both tiles and
    /// gathers them in cleanBlock without duplicates; then collects the ice next to them. Returns
    /// whether any pair was found.
    /// </summary>
    public bool CheckGridAndSetFlag()
    {
        bool found = false;
        int i     = 0;
        int j     = 0;
        int rows  = fieldStageData.fieldH;
        int cols  = fieldStageData.fieldW;

        if (cleanBlock == null)
        {
            cleanBlock = new List<Grid>();
        }
        cleanBlock.Clear();

        for (; i < cols; i++)
        {
            j = 0;
            for (; j < rows; j++)
            {
                // Each tile is compared only with its neighbour one step up in each index, so
                // every adjacent pair is tested once.
                var item = gridManager.GetObject(i, j) as Grid;
                if (item != null)
                {
                    var rightGrid = gridManager.GetObject(i + 1, j) as Grid;
                    var topGrid   = gridManager.GetObject(i, j + 1) as Grid;
                    if (rightGrid != null && item.CheckGridCanRemove(rightGrid))
                    {
                        SetGridCanRemoveFlag(item, rightGrid);
                        if (!cleanBlock.Contains(rightGrid))
                        {
                            cleanBlock.Add(rightGrid);
                        }
                        if (!cleanBlock.Contains(item))
                        {
                            cleanBlock.Add(item);
                        }
                        found = true;
                    }
                    if (topGrid != null && item.CheckGridCanRemove(topGrid))
                    {
                        SetGridCanRemoveFlag(item, topGrid);
                        if (!cleanBlock.Contains(topGrid))
                        {
                            cleanBlock.Add(topGrid);
                        }
                        if (!cleanBlock.Contains(item))
                        {
                            cleanBlock.Add(item);
                        }
                        found = true;
                    }
                }
            }
        }
        CheckIceBlock();
        return found;
    }

    /// <summary>
    /// Rebuilds cleanIce from the neighbours of each tile in cleanBlock; limitcase games and rounds
    /// with no flagged tiles skip it. It returns false on every path.
    /// </summary>
    public bool CheckIceBlock()
    {
        if (fieldStageData.GetGameType() == StageData.GameType.limitcase)
        {
            return false;
        }

        if (cleanBlock == null || cleanBlock.Count == 0)
        {
            return false;
        }
        bool flag = false;

        if (cleanIce == null)
        {
            cleanIce = new List<Grid>();
        }
        cleanIce.Clear();

        for (int i = 0; i < cleanBlock.Count; ++i)
        {
            Grid   grid = cleanBlock[i];
            CheckCleanIceBlock(grid);
        }
        return flag;
    }

    /// <summary>
    /// Checks the four neighbours of a tile; an ice tile is added only if it is not flagged yet,
    /// and it is flagged here so that an ice next to two cleared tiles enters cleanIce once.
    /// </summary>
    void CheckCleanIceBlock(Grid grid)
    {
        Vector2[] dirs                    = new Vector2[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) };
        List<Grid> gridList               = new List<Grid>();
        foreach (Vector2 dir in dirs)
        {
            int row                   = (int)(grid.data.row + dir.x);
            int col                   = (int)(grid.data.col + dir.y);

            var item                  = gridManager.GetObject(row, col) as Grid;
            if (item != null && item.data.gridType == GridType.Ice && !item.data.isRemoveFlag)
            {
                item.data.isRemoveFlag = true;
                cleanIce.Add(item);
            }
        }
    }

    IEnumerator DelayCheck()
    {
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Board and inventory both empty.
    /// </summary>
    public bool IsCleanCheck()
    {
        if (gridManager.dataSize != 0)
        {
            return false;
        }
        if (gridManager.inventoryData.Count > 0)
        {
            return false;
        }
        return true;
    }

    public void CreateInventoryBg()
    {
    }

    /// <summary>
    /// Starts a snapshot from the stage's common data with an empty tile list, to be filled by
    /// AddUndoData.
    /// </summary>
    public StageData UndoDataInit()
    {
        var data = fieldStageData.CopyCommondData();
        data.listBlockDatas = new List<string>();
        return data;
    }

    /// <summary>
    /// Empties the cleanBlock list only; the tile objects are removed later by CleanFied.
    /// </summary>
    void CleanBlock()
    {
        if (cleanBlock == null)
        {
            return;
        }

        if (cleanBlock.Count > 0)
        {
            while(cleanBlock.Count>0)
            {
                cleanBlock.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Ends an undo sequence: lowers the go-back counter in the UI and syncs stackCount with the
    /// snapshots left.
    /// </summary>
    public void SubUndoCount()
    {
        myScene.SubGoBackCount();
        stackCount = undoList.Count;
        isUndoIng = false;
    }

    /// <summary>
    /// Rolls the board back one move and returns whether it did. The last snapshot is the current
    /// board, so the one before it is rebuilt; for example [A, B, C] restores B and leaves [A, B].
    /// With fewer than two snapshots, or once the field is over, it returns false.
    /// </summary>
    public bool Undo()
    {
        if (undoList.Count <= 1)
        {
            if (isUndoIng)
            {
                SubUndoCount();
            }
            return false;
        }

        // The counter goes up before the FieldOver check, so a refused undo in that state is still
        // counted.
        gobackCount ++;

        if (fsm.GetCurrentState().GetStateName() == FieldState.FieldOver.ToString())
        {
            return false;
        }

        isUndoIng = true;
  
        CleanBlock();
        CleanFied();
        // The snapshot becomes the live stage data, so BlockDataInit and CreateFiedGrid rebuild
        // from its size, limits and tile list.
        fieldStageData = undoList[undoList.Count - 2];
        PlayerState.GetInstance().totalScore = fieldStageData.score;
        myScene.SetScore();
        myScene.UpdateScoreSlide();
        BlockDataInit();
        CreateFieldBg();
        CreateFiedGrid();
        InventGridInit();
        undoList.RemoveAt(undoList.Count - 1);
        // Back to Idle so play can go on from the restored board; isUndoIng stays set until
        // SubUndoCount.
        fsm.ChangeState(FieldState.FieldIdle.ToString());
        return true;
    }
	
    /// <summary>
    /// Appends a snapshot of the board and inventory in the same string layout CreateFiedGrid
    /// reads. For example, a tile at row 2, column 4 with colours 1 and 3 becomes "4213", and
    /// inventory slot 0 with colour 2 becomes "902". The current score and limit are saved with it.
    /// </summary>
    public void AddUndoData()
    {
        int rows = gridManager.GetRows();
        int cols = gridManager.GetCols();
        StageData data = UndoDataInit();
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                var item = gridManager.GetObject(i, j) as Grid;
                if (item != null )
                {
                    // Column first, then row, which is the order GridData is given by
                    // CreateRandomIceData too.
                    string blockData = Convert.ToString(j) + Convert.ToString(i);
                    foreach (int colorIdx in item.data.colorIdxList)
                    {
                        blockData += Convert.ToString(colorIdx);
                    }
                    data.listBlockDatas.Add(blockData);
                }
            }
        }

        for (int i = 0, max = gridManager.inventoryData.Count; i < max; i++)
        {
            // Cast with as, then used directly, so every inventory entry is expected to be a Grid.
            Grid item = gridManager.inventoryData[i] as Grid;
            string blockData = "9" + item.data.inventoryIdx;
            foreach (int colorIdx in item.data.colorIdxList)
            {
                blockData += Convert.ToString(colorIdx);
            }
            data.listBlockDatas.Add(blockData);
        }
        data.score = PlayerState.GetInstance().totalScore;
        data.passLimit = fieldStageData.passLimit;
        undoList.Add(data);
        stackCount++;
    }

    #endregion
}
