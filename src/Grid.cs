/*
 * Board pieces and the resource helpers they use. A Grid holds a GridData whose colorIdxList is a
 * stack of colours: index 0 colours the box and the later entries colour the sekuai1 to sekuai3
 * child images. Init sizes the piece to its board slot and starts its own state machine in Show.
 * RemoveLayerFSM scores and pops the front colour and marks the piece dead when the last one goes.
 * Ice hides Init, RegState, SetGrid1 and RemoveLayerFSM with new: it shows one of four overlays
 * for its remaining count, cannot be touched and uses IceClean. ResTools loads sprites from
 * prefabs under Resources and returns null on failure.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG;
public class Grid : FSMOwner
{

    public StateMachine<Grid> fsm;
    public Animator _ani { get; set; }
    public UIPlaySound _plSound { get; set; }
    public bool isClick = false;
    public float scaleOffset = 0.22f;//大小偏移量比例
    public GridData data;
    public Field field;
    /// <summary>
    /// Init points this at data.colorIdxList itself, so layer changes made through data show up
    /// here too.
    /// </summary>
    public List<int> colorIdxList;
    /// <summary>
    /// Set when the last colour layer is removed.
    /// </summary>
    public bool isDead = false;
    public bool isActionDead = false;//动作死
    public bool isActionClean = false;//click
    public bool isActionMoveDes = false;
    public float MoveSpeed = 50f;//没有单位
    /// <summary>
    /// Target position stored by SetDesPos for the Move state.
    /// </summary>
    public Vector3 DesPos = Vector3.zero;
    public string stageName;
    Transform blockRoot;
    //行动冷却时间
    public float actionCoolDown = 0f;

    //是否能被触发
    public bool canTouch = false;

    //能否被摇动
    public bool isShake = false;

    //魂的颜色
    public int boxColor;

    //是否已经被初始化
    public bool isInit = false;
    void Start()
    {

    }

    //设置box颜色
    void SetBoxColor(int idx)
    {
        // Example: idx 3 gives the sprite "block_3_0" on the sekuai0 child.
        Transform temp = blockRoot.FindChild("sekuai0");
    
        field.SetSprite(temp.GetComponent<Image>(), "block_" + idx + "_0");

        boxColor = idx;
    }

    public void PrintTagInfo(string Tag)
    {
        // The format yields 20 digits; Substring(12) drops year through minute, so only seconds
        // and fractional digits are printed.
        string ret = System.DateTime.Now.ToString("yyyyMMddHHmmssffffff");
        ret = ret.Substring(12);
        ret = gameObject.name + fsm.GetCurrentState().GetStateName() + ":" + ret + "\t " + Tag;
        print(ret);
    }

    /// <summary>
    /// Example: "Dead" with an animator index of 2 plays "Dead2". If layer 0 is already in that
    /// state, the call returns without restarting it.
    /// </summary>
    public void PlayerAnim(string name)
    {
        if (_ani == null)
        {
            Util.LogError("_Ani is nil");
            return;
        }
        if (_ani.GetCurrentAnimatorStateInfo(0).IsName(name + getAnimatorIdx()))
        {
            return;
        }
        _ani.Play(name + getAnimatorIdx());
     
    }
    public void PlayerAudio()
    {
        // Audio errors are swallowed, so a missing sound never breaks gameplay.
        try
        {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Animals, gameObject, getAnimatorIdx());
        }
        catch (System.Exception ex)
        {
          
        }
 
    }
    public void PlayerAudio(AudioManager.AudioEffect effect)
    {
        try
        {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Other, gameObject, (int)effect);
        }
        catch (System.Exception ex)
        {

        }
    }

    /// <summary>
    /// Falls back to 2 whenever the animalColor lookup throws.
    /// </summary>
    public int getAnimatorIdx()
    {
        int idx = 2;
        try
        {
            idx = PlayerState.GetInstance().animalColor[this.boxColor];
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
            print(data.colorIdxList[0]);
            idx = 2;
        }
        return idx;
    }
 
    void SetBlockColor(UnityEngine.UI.Image sprite, int colorIdx, int blockIdx)
    {
        field.SetSprite(sprite, "block_" + colorIdx + "_" + blockIdx);
    }

    void SetBlockColor(int blockIdx, int colorIdx)
    {
        GameObject go = blockRoot.FindChild("sekuai" + blockIdx).gameObject;
     
        
        SetBlockColor(go.GetComponent<UnityEngine.UI.Image>(), colorIdx, blockIdx);
    }
    /// <summary>
    /// Example: [5,2,7] gives the box colour 5, block_2_1 on sekuai1 and block_7_2 on sekuai2, and
    /// sekuai3 is hidden. An empty list changes nothing.
    /// </summary>
    public void SetGrid1()
    {
        int length = data.colorIdxList.Count;

        if (length == 0)
        {
            return;
        }

        int i = 1;
        SetBoxColor(data.colorIdxList[0]);

        float size = transform.localScale.x;
      
        for (; i < data.colorIdxList.Count; i++)
        {
           
            SetBlockColor(i, data.colorIdxList[i]);
        }

        // Hides every slot after the last colour; this code never reactivates a hidden slot.
        for (; i < 4; i++)
        {
            GameObject go = blockRoot.FindChild("sekuai" + i).gameObject;
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Needs to run before SetDesPos or any other code that uses fsm. A plain Grid starts in Show.
    /// </summary>
    public void RegState()
    {
        fsm = new StateMachine<Grid>(this);
        fsm.RegisterState(GridState.Idle.ToString(), new Idle());
        fsm.RegisterState(GridState.Clean.ToString(), new Clean());
        fsm.RegisterState(GridState.Dead.ToString(), new Dead());
        fsm.RegisterState(GridState.Move.ToString(), new Move());
        fsm.RegisterState(GridState.MoveDes.ToString(), new MoveDes());
        fsm.RegisterState(GridState.Touch.ToString(), new GridTouch());
        fsm.RegisterState(GridState.Show.ToString(), new Show());
        fsm.ChangeState(GridState.Show.ToString());

    }
    /// <summary>
    /// Nothing happens when data is null; field and its gridManager must already be set, because
    /// the scaling reads slot sizes from them.
    /// </summary>
    public void Init()
    {
       
        if (data != null)
        {
            isInit = false;
            canTouch = true;
            _ani = GetComponent<Animator>();
            _plSound = GetComponent<UIPlaySound>();
            blockRoot = this.transform.FindChild("blockRoot");
            SetGrid1();
            Rect rect = this.GetComponent<RectTransform>().rect;
            float gridWidth = rect.width;
            float gridHeight = rect.height;

            float slotWidth = field.gridManager.GetGridSizeX();
            float slotHeight = field.gridManager.GetGridSizeY();

            float scaleX = slotWidth / gridWidth;
            float scaleY = slotHeight / gridHeight;

            float scale = 0;
            // Takes the smaller ratio so the piece fits its slot. Example: a 100x80 slot for a
            // 200x100 piece gives 0.5 and 0.8, so the scale is 0.5 on all axes.
            if (scaleX < scaleY)
            {
                scale = scaleX;
            }
            else
            {
                scale = scaleY;
            }
            isShake = false;
            GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
            colorIdxList = data.colorIdxList;
            RegState();
      

        }
    }
    public GameObject GenerateEffect(Vector3 pos)
    {
        return null;
    }
    public GameObject GenerateEffect(Vector3 pos,int color){
       
        // The colour indexes effect_BlockBlow directly, so it must lie inside that array.
        GameObject go=GameObject.Instantiate(field.effect_BlockBlow[color]) as GameObject;
        go.transform.position = pos;
        return go;
    }
    public GameObject GenerateEffect(Vector3 pos,string effectName)
    {
        GameObject go = GameObject.Instantiate(Resources.Load(effectName)) as GameObject;
        go.transform.position = pos;
        return go;
    }
    public GameObject GenerateEffect2D(string effectName)
    {
        GameObject effect = GameObject.Instantiate(Resources.Load(effectName)) as GameObject;
        return effect;
    }
    //飘出增加的分数
    public void PlayeScore(int score, int color)
    {
        FieldScene fieldSceneInstance = Scene.instance as FieldScene;
        // Turns the local point (0.5, 0.5, 0.5) into world space and forces z to 100 before
        // spawning the colour effect there.
        Vector3 pos = gameObject.transform.TransformPoint(new Vector3(0.5f, 0.5f, 0.5f));
        pos.z = 100;
        GenerateEffect(pos,color);
        
       // The score text is a clone of the scene's ScoreTxt, placed as a sibling at this piece's
       // local position.
       UnityEngine.UI.Text plusScore=Instantiate(fieldSceneInstance.ScoreTxt) as UnityEngine.UI.Text;
       plusScore.transform.SetParent(gameObject.transform.parent);
       plusScore.text = score+string.Empty;
       plusScore.transform.localPosition = gameObject.transform.localPosition;
    }
    public void SetBlockHide(int layerIdx)
    {
        Transform temp = blockRoot.FindChild("Block" + layerIdx);
        temp.gameObject.SetActive(false);
    }
    //摧毁自身层并返回是否有层被摧毁
    public bool RemoveLayerFSM()
    {
       
        int length = data.colorIdxList.Count;
        if (length > 0)
        {
            //加分
            int addScore = PlayerState.GetInstance().AddScore();
            //产生粒子消除效果
            PlayeScore(addScore, data.colorIdxList[0]);

            if (length  == 1)
            {
                isDead = true;
                data.Remove(0);
                return true;
            }
            for (int i = 1; i < length; i++)
            {
                this.data.colorIdxList[i - 1] = this.data.colorIdxList[i];
                if (i == length - 1)
                {
                    data.Remove(i);
                }
            }
            SetGrid1();
            return true;
        }
        return false;
    }
    public void GoSourcePos()
    {
        PlayerAudio(AudioManager.AudioEffect.UI_buttonswitch);
      
        // The z is left at 0, while GetSourcePos keeps the current z.
        Vector3 srcPos = new Vector3(data.x,data.y);
  
        TweenPosition.Begin(this.gameObject, 0.2f, srcPos);
    }
    public Vector3 GetSourcePos()
    {
      return new Vector3(data.x, data.y, gameObject.transform.localPosition.z);
    }

    public void SetClick()
    {
        this.GetComponent<Animator>().SetTrigger("Dead");
    }
    /// <summary>
    /// Two pieces match when both have layers, the other is not ice and their front colours are
    /// equal; only the other piece's type is checked.
    /// </summary>
    public bool CheckGridCanRemove(Grid other)
    {
        if (other == null)
        {
            return false;
        }
        GridData otherGridData = other.data;
        if (otherGridData == null || otherGridData.colorIdxList == null)
        {
            return false;
        }
        if (otherGridData.colorIdxList.Count == 0)
        {
            return false;
        }

        if (data.colorIdxList.Count == 0)
        {
            return false;
        }
        if (otherGridData.gridType == GridType.Ice)
        {
            return false;
        }
       
        int otherDisplayColor = otherGridData.colorIdxList[0];
        int curDisplayColor = data.colorIdxList[0];
        if (otherDisplayColor == curDisplayColor)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Writes the target into data (position, row and col) and into DesPos, then enters Move, so
    /// RegState must have run.
    /// </summary>
    public void SetDesPos(int row, int col)
    {

        Vector3 pos = field.gridManager.GridToWorld(row, col);
        data.x = pos.x;
        data.y = pos.y;
        DesPos = pos;
        data.row = row;
        data.col = col;

        fsm.ChangeState(GridState.Move.ToString());
    }
    public void Move()
    {
        Vector3 pos = new Vector3(data.x,data.y,0);
        TweenPosition.Begin(this.gameObject, 0.2f, pos);
    }
    public UISprite  setLayerColor(UISprite sprite,Color color)
    {

        sprite.color = color;
        return sprite;
    }
    /// <summary>
    /// Returns true unless the field's state machine is currently in FieldUseProp.
    /// </summary>
    public bool PropModeSelect()
    {
        if (Field.ins.fsm.GetCurrentState().GetStateName() != FieldState.FieldUseProp.ToString())
        {
            if (Field.ins.curSelectProp != null)
            {


                GridPosition position = Field.ins.gridManager.WorldToGrid(this.gameObject.transform.localPosition);


                int maxRow = Field.ins.gridManager.GetRows() - 1;
                int maxCol = Field.ins.gridManager.GetCols() - 1;

                object go = Field.ins.gridManager.GetObject(position.row, position.col);
            }

            return true;
        }
        return false;
    }

    public GameObject Copy()
    {
        // The clone shares this grid's GridData object instead of getting its own.
        GameObject clone = GameObject.Instantiate(this.gameObject);
        clone.transform.SetParent(gameObject.transform.parent);
        clone.transform.localPosition =this.transform.localPosition;
        clone.transform.localScale = this.transform.localScale;
        clone.GetComponent<Grid>().data = data;
        // Ice hides Init with new, so calling through a Grid reference would run the base version;
        // the type test picks Ice.Init.
        if (clone.GetComponent<Grid>() is Ice ice)
            ice.Init();
        else
            clone.GetComponent<Grid>().Init();
        return clone;
    }
}
/// <summary>
/// A piece that cannot be touched and is cleared one layer at a time, with an overlay showing how
/// many layers remain.
/// </summary>
class Ice : Grid
{

    GameObject[] IceBlock;
    public new void Init()
    {
        if (data != null)
        {
            // The overlays are fetched first because SetGrid1 switches them; unlike Grid.Init, no
            // Animator is taken.
            InitIceGameObj();
            isInit = false;
            canTouch = false;
            _plSound = GetComponent<UIPlaySound>();
            SetGrid1();
            Rect rect = this.GetComponent<RectTransform>().rect;
            float gridWidth = rect.width;
            float gridHeight = rect.height;

            float slotWidth = field.gridManager.GetGridSizeX();
            float slotHeight = field.gridManager.GetGridSizeY();

            float scaleX = slotWidth / gridWidth;
            float scaleY = slotHeight / gridHeight;

            float scale = 0;
            if (scaleX < scaleY)
            {
                scale = scaleX;
            }
            else
            {
                scale = scaleY;
            }
            isShake = false;
            GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
            colorIdxList = data.colorIdxList;
            RegState();


        }
    }

    /// <summary>
    /// Gives no score and always returns true, even with no layers. It removes the front entry,
    /// marks the piece dead when that was the last one, and spawns the "effect/jiesuo" effect at z
    /// 260.
    /// </summary>
    public new bool RemoveLayerFSM()
    {
       
        int length = data.colorIdxList.Count;
        if (length > 0)
        {
            if (length == 1)
            {
                this.isDead = true;
            }
            this.data.Remove(0);
        }
        Vector3 pos = gameObject.transform.TransformPoint(Vector3.zero);
        pos.z = 260;
        GameObject go = GenerateEffect(pos, "effect/jiesuo");
        SetGrid1();
        return true;
    }
    /// <summary>
    /// 初始化4个冰块
    /// </summary>
    void InitIceGameObj()
    {
        // Needs the children blockRoot/Ice1 to blockRoot/Ice4 and hides them all.
        IceBlock = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            IceBlock[i] = transform.FindChild("blockRoot/Ice" + (i + 1)).gameObject;
            IceBlock[i].SetActive(false);
        }
    }


    /// <summary>
    /// Registers only Idle, IceClean as Clean, and Dead, and starts in Idle rather than Show.
    /// </summary>
    public new void RegState()
    {
        fsm = new StateMachine<Grid>(this);
        fsm.RegisterState(GridState.Idle.ToString(), new Idle());
        fsm.RegisterState(GridState.Clean.ToString(), new IceClean());
        fsm.RegisterState(GridState.Dead.ToString(), new Dead());
        fsm.ChangeState(GridState.Idle.ToString());

    }
    void SetIceShow(int idx, bool show)
    {
        // idx runs from 1 to 4 and is mapped to array index idx - 1.
        IceBlock[idx - 1].SetActive(show);
    }

    /// <summary>
    /// Shows only the overlay whose number equals the remaining count: 3 layers show Ice3. A count
    /// above 4 shows none. With no layers left it returns before touching the overlays, so the last
    /// one shown stays as it was.
    /// </summary>
    public new void SetGrid1()
    {
        int length = data.colorIdxList.Count;

        if (length == 0)
        {
            return;
        }
        for (int i = 1; i <= 4; i++)
        {
            if (i == length)
            {
                SetIceShow(i, true);
                continue;
            }
            SetIceShow(i, false);
        }
    }
 
}
public class ResTools
{
    public enum UIRes {
        CoolTxt,
        GoodTxt,
        PerfectTxt
    }
    /// <summary>
    /// Loads the "Sprite/" prefab and takes its SpriteRenderer sprite. A missing asset ends in an
    /// exception, which is logged, and null is returned.
    /// </summary>
    public static Sprite CreateBlockSprite(string name)
    {
        Sprite temp = null;
        try
        {
            temp = Resources.Load<GameObject>("Sprite/" + name).GetComponent<SpriteRenderer>().sprite;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("sprite not find :" + name);
            temp = null;
        }
        return temp;
    }
    //本地化
    public static Sprite createLocalSprite(string path)
    {
        Sprite temp = null;
        try
        {
            temp = Resources.Load<GameObject>("Localization/"+path).GetComponent<SpriteRenderer>().sprite;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
            Debug.LogError(path);
            temp = null;
        }
        return temp;
    }

    /// <summary>
    /// 创建ui样式的球 
    /// </summary>
    public static Sprite CreateUiSprite(string name)
    {
        Sprite temp = null;
        try
        {
            temp = Resources.Load<GameObject>("Sprite/" + name).GetComponent<SpriteRenderer>().sprite;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
            Debug.LogError(name);
            temp = null;
        }
        return temp;
    }

}
