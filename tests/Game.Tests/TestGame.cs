// Starts the game as the host does, with a fresh player in a data folder of its own, and drives
// it with the host's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    static readonly List<string> dataFolders = new List<string>();

    /// <summary>Starts a new process's worth of game; gives what the host printed.</summary>
    public static string Start(string dataFolder = null)
    {
        TestTimeServer.NameOneOrNone();
        Engine.Reset();
        Engine.DataFolder = dataFolder ?? NewDataFolder();
        InAppBilling.Billing.TestAnswerPaid(false);
        // The tables and the player object are static, made once a process; a new start makes
        // them again.
        typeof(PlayerMyself).GetField("m_me", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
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
        dataFolders.Add(folder);
        return folder;
    }

    /// <summary>Removes the data folders made since the last call.</summary>
    public static void RemoveDataFolders()
    {
        foreach (string folder in dataFolders) Directory.Delete(folder, true);
        dataFolders.Clear();
    }

    /// <summary>Runs host commands; gives the screen after the last.</summary>
    public static string Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Execute(command);
        return ScreenPrinter.Print();
    }

    /// <summary>The screen line of the label at path with that text.</summary>
    public static string Line(string path, string text)
    {
        return path + "  \"" + text + "\"";
    }

    /// <summary>The screen lines of a popup of that PopupConfig id: its title (the waiting popup has
    /// none) and its text.</summary>
    public static string Popup(string kind, int id, params object[] args)
    {
        JaldeLio.Table.Tab_PopupConfig popup = JaldeLio.Table.TableManager.GetPopupConfigByID(id);
        string text = Line(kind + "/Context", string.Format(Game.BaseModule.LanguageManager.GetWords(popup.DisId), args));
        return kind == "WaitingTips" ? text : Line(kind + "/Title", Game.BaseModule.LanguageManager.GetWords(popup.TitleId)) + Environment.NewLine + text;
    }
}

/// <summary>A test class whose tests start the game: what a test leaves goes when it ends.</summary>
public abstract class GameTests : IDisposable
{
    public void Dispose()
    {
        TestGame.RemoveDataFolders();
        TestTimeServer.Restore();
    }
}

/// <summary>
/// A time server of the test's own on a free port, its clock days ahead (silent: it takes calls
/// and never answers), named by the game's setting until it is disposed; the game reads the
/// setting when it starts. Without one the setting names a closed port, so a game that the
/// machine runs on the shipped port is never asked.
/// </summary>
public sealed class TestTimeServer : IDisposable
{
    static readonly string Setting = Path.Combine(Engine.ResourcesFolder, "Settings", "TimeServer.txt");
    static readonly string Shipped = File.ReadAllText(Setting);
    static TestTimeServer running;
    readonly TcpListener listener;

    public TestTimeServer(int days, bool silent = false)
    {
        listener = TimeServer.Program.Start(0, days);
        if (!silent) Task.Run(() => TimeServer.Program.Serve(listener));
        Name(listener);
        running = this;
    }

    /// <summary>The shipped address with the port the listener has.</summary>
    static void Name(TcpListener listener)
    {
        File.WriteAllText(Setting, new UriBuilder(Shipped.Trim()) { Port = ((IPEndPoint)listener.LocalEndpoint).Port }.Uri + "\n");
    }

    /// <summary>With no server of the test's own running, names a port that was just free and is closed.</summary>
    public static void NameOneOrNone()
    {
        if (running != null) return;
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        Name(closed);
        closed.Stop();
    }

    /// <summary>Puts the shipped setting back.</summary>
    public static void Restore()
    {
        File.WriteAllText(Setting, Shipped);
    }

    /// <summary>Stops answering; the setting still names it, so the game finds nobody there.</summary>
    public void Stop()
    {
        listener.Stop();
    }

    public void Dispose()
    {
        listener.Stop();
        running = null;
    }
}
