using System;

/// <summary>
/// One level file (RS_DATA/ElMLevelNN.xml). TimerValue is a time for timed levels and a move count
/// otherwise.
/// </summary>
[Serializable]
public class ElementMatchLevel
{
    public int LevelIndex;
    public EditorTimerType TimerType;
    public int TimerValue;
    public string LevelGoal;
    public int LevelGoalTextID;
    public int Rows;
    public int Columns;
    public int[] Tiles;
    public EditorGoalType GoalType;
    public int GoalValue;
    public int ItemTypes;
    public ItemGoal[] ItemGoals;
    public int[] StarMinMaxPoints;
    public bool IsTutorialLevel;
    public string[] TutorialSteps;
    public int[] ElementRecipe;
}

/// <summary>
/// ItemAmount items drop between ItemDropTimeStart and ItemDropTimeEnd.
/// </summary>
[Serializable]
public class ItemGoal
{
    public int ItemAmount;
    public int ItemDropTimeStart;
    public int ItemDropTimeEnd;
    public int DropDelay;
    public int LastDropTimer;
}

public enum EditorTimerType
{
    TIMER_MOVES,
    TIMER_TIME,
}

public enum EditorGoalType
{
    POINTS,
    DELIVER_ALL_ITEMS,
    RECIPE,
}
