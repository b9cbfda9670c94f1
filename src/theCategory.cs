/// <summary>
/// The kinds of objects a stage places; a stage holding a Diamond or PowerUp is filed apart.
/// </summary>
public enum theCategory
{
    Obstacle,
    Coin,
    Diamond,
    PowerUp,
    Other
}
