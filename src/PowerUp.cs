/// <summary>
/// The power-ups a pick-up can start; GOLD doubles the coins.
/// </summary>
public enum PowerUp
{
    NONE,
    GOLD,
    INVINCIBLE,
    MAGNET,
    OBSTACLEWITHBENEFIT
}
