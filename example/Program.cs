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
            host.Execute(line);
        }
        if (EngineHost.QuitRequested)
            Console.WriteLine("application quit");
    }
}
