/// <summary>
/// The difficulty tier a rocket is shown under in the shop.
/// </summary>
public enum RocketDiff
{
    VERYEASY,
    EASY,
    MEDIUM,
    HARD,
    VERYHARD
}
