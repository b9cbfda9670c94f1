using System;
using UnityEngine;

/// <summary>
/// `dotnet run --project example [SCENE]`: starts at SCENE (default SplashScreen), then runs one
/// typed command a line until the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        EngineHost.LoadScene(args.Length > 0 ? args[0] : "SplashScreen");

        var host = new Host(Console.Out);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                host.Execute(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line + " (see the README for the commands)");
            }
        }
        if (EngineHost.QuitRequested)
            Console.WriteLine("application quit");
    }
}
