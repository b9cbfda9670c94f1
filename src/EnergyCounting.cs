/// <summary>
/// Turns the pumped share of the bar (0..1) into flight energy, with any overfill bonus.
/// </summary>
public interface EnergyCounting
{
    float countEnergy(float theBarsEnergy, out float BonusEnergy);
}
