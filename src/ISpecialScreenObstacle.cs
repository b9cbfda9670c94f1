/// <summary>
/// A stage object told when its stage reaches the centre of the screen and when the stage starts.
/// </summary>
public interface ISpecialScreenObstacle
{
    void ShineBro();
    void StartedBro();
}
