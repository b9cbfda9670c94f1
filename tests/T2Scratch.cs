using System.IO;
using Xunit;
public class T2Scratch
{
    [Fact]
    public void Explore()
    {
        using var play = new Play();
        var o = new System.Text.StringBuilder();
        play.Do("wait 0.5");
        o.AppendLine(play.Screen);
        play.Do("click Shop", "wait 0.5");
        o.AppendLine(play.Screen);
        play.Do("drag RocketList -500", "wait 1");
        o.AppendLine(play.Screen);
        play.Do("click BaseTab", "wait 0.5");
        o.AppendLine(play.Screen);
        o.AppendLine("LOG:" + play.Log);
        o.AppendLine("ERR:" + play.Errors);
        File.WriteAllText("/tmp/t2explore.txt", o.ToString());
    }
}
