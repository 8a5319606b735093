// The start: does the engine's part and no more. Registers the two scenes, loads GateScene,
// runs frames, turns typed commands into what NGUI and the touch screen would send, and prints
// the screen after each command.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Boot(Console.Out);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                if (Commands.Execute(line)) Console.Write(ScreenPrinter.Print());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        return 0;
    }

    /// <summary>
    /// Loads GateScene and shows the loading window, which preloads and hands over to
    /// RunningScene by itself; then shows the first window there.
    /// </summary>
    public static void Boot(System.IO.TextWriter screen)
    {
        Scenes.Register();
        Application.LoadLevel(running.Utils.SCENE_NAME_GATE);
        Engine.Step();
        screen.Write(ScreenPrinter.Print());

        for (int i = 0; i < 60 * 30 && Application.loadedLevelName != running.Utils.SCENE_NAME_MAIN; i++)
        {
            Engine.Step();
        }
        Engine.Run(2f);
        screen.Write(ScreenPrinter.Print());
    }
}
