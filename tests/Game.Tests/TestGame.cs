// Starts the game as the host does, with a fresh player in a data folder of its own, and drives
// it with the host's commands.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    /// <summary>Starts a new process's worth of game; gives what the host printed.</summary>
    public static string Start(string dataFolder = null)
    {
        Engine.Reset();
        Engine.DataFolder = dataFolder ?? NewDataFolder();
        InAppBilling.Billing.TestAnswerPaid(false);
        // The tables are static and loaded once a process; a new start reads them again.
        foreach (FieldInfo table in typeof(JaldeLio.Table.TableManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            if (table.FieldType == typeof(Hashtable)) ((Hashtable)table.GetValue(null)).Clear();
        }
        StringWriter screen = new StringWriter();
        Program.Boot(screen);
        return screen.ToString();
    }

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Runs host commands; gives the screen after the last.</summary>
    public static string Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Execute(command);
        return ScreenPrinter.Print();
    }
}
