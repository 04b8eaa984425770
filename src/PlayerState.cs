/*
 * Holds one shared, lazily created record of the session's game mode, combo, step, end time and
 * score. AddScore turns the current combo into points.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class PlayerState
{
    private static PlayerState instance;
    public int[] animalColor;

    private PlayerState()
    {
        Reset();
    }

    public static PlayerState GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerState();
        }
        return instance;
    }

    void initAnimalColor()
    {
        animalColor = new int[5];
        // Picks five consecutive colour indices that wrap at 12, so a start of 10 gives 10, 11, 0,
        // 1, 2.
        int min = UnityEngine.Random.Range(0, 12);
        for (int i = 0; i < 5; i++)
        {
            animalColor[i] = (min + i) % 12;
        }
    }
    public void Reset()
    {
        mode = GameModeType.GKMode;
        combo = -1;
        endTime = 0;
        totalScore = 0;
        initAnimalColor();
    }

    /// <summary>
    /// Successive entries differ by 15, 30, 45, and so on.
    /// </summary>
    public static int[] COMBOSCORE = new int[]{
     15, 30, 60, 105, 165, 240, 330, 435, 555, 690,
     840, 1005, 1185, 1380, 1590, 1815, 2055, 2310, 2580, 2865
    };

    public ObscuredInt combo { get; set; }

    public ObscuredInt Step { get; set; }

    public ObscuredInt endTime { get; set; }

    public GameModeType mode { get; set; }

    public ObscuredInt totalScore { get; set; }


    public enum GameModeType
    {
        GKMode,
        StepMode,
        TimeMode
    }

    //加分方法
    public int AddScore()
    {
        // The combo wraps through the table's 20 entries, so combo 21 scores COMBOSCORE[1] = 30.
        int score = COMBOSCORE[(int)combo % COMBOSCORE.Length];
        totalScore += score;
        return score;
    }
}
