/// <summary>
/// The achievement counts of the current run.
/// </summary>
public struct InGameAchievementProgress
{
    public bool Launched;
    public int birdHit;
    public int alienHit;
    public int bossKilled;
    public int PowerUpCollected;
}
