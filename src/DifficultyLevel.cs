/// <summary>
/// Three difficulty levels, easiest to hardest in declared order.
/// </summary>
public enum DifficultyLevel
{
    Easy, Medium, Hard
}
