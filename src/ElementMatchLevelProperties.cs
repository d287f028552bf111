/// <summary>
/// The level loaded for play, filled from its level file. Only one of _Time and _Moves is set.
/// </summary>
public class ElementMatchLevelProperties
{
    public int _Index;
    public EditorTimerType _TimerType;
    public int _Time;
    public int _Moves;
    public string _GoalText;
    public int _GoalTextID;
    public int _Rows;
    public int _Cols;
    public int[] _Tiles;
    public EditorGoalType _GoalType;
    public int _GoalValue;
    public int _ItemTypeCount;
    public ItemGoal[] _ItemGoals;
    public int[] _StarMinMaxPoints;
    public bool _IsTutorialLevel;
    public string[] _TutorialSteps;
    public int[] _Recipe;
    public int[] _ItemTimerDelay;
}
