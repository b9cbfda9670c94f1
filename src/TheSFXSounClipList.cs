/// <summary>
/// The sound effects in SoundManager's catalogue; UNDEFINED plays nothing.
/// </summary>
public enum TheSFXSounClipList
{
    UNDEFINED,
    PUMP,
    LAUNCHROCKET,
    BUTTON,
    WARNINGBOSS,
    WARNINGFLYIN,
    COIN,
    DIAMOND,
    POWERUP,
    BIRD,
    ALIEN,
    BALLOON,
    ROCK,
    FLYIN,
    BOSSHIT
}
