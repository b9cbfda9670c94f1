#pragma warning disable CS8981 // the scripts name this type in lower case
/// <summary>
/// The stages of a run, from the home screen through pumping, flight and the boss fight to the end.
/// </summary>
public enum phase
{
    OFFPLAY,
    PREPUMPING,
    PUMPING,
    STANDBY,
    FLYING,
    PREPAREBOSSFIGHT,
    THEBOSSFIGHT,
    DONEBOSSFIGHT,
    ENDING
}
