/// <summary>
/// What a rocket is paid with; RP is real money through the store.
/// </summary>
public enum PriceType
{
    COIN,
    ADS,
    RP,
    ACHIVEMENT,
    DIAMOND
}
