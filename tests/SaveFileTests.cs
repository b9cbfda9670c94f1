/*
 * Checks that a save file holding a serialized dictionary instead of the game's save data is
 * refused at startup: an error is logged and no save data is loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveFileTests
{
    [Fact]
    public void A_save_file_holding_another_type_is_refused()
    {
        // Play runs this as beforeStart, after the save folder is set and before any scene loads,
        // so the file is already in place when loading begins.
        void WriteForeignSave(string folder)
        {
            using FileStream file = File.Create(Path.Combine(folder, "Data.dat"));
            new BinaryFormatter().Serialize(file, new Dictionary<string, int> { ["coin"] = 99999 });
        }

        using var play = new Play("SplashScreen", beforeStart: WriteForeignSave);

        Assert.Contains("Unexpected type in save data", play.Errors);
        // Play.Save reads the save controller's current data, so null means the refused file was
        // not loaded.
        Assert.Null(Play.Save);
    }
}
