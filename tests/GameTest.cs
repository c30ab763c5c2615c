using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and prefs store and plays through the host's scenes, with
/// the game's output captured; a script exception fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out, errorConsole = Console.Error;
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();
    protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Engine.Reset(PrefsPath);
        PlayUI.IsHomeClick = PlayUI.IsNextLevelButtonClick = false;
        Console.SetOut(output);
        Console.SetError(errors);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected int Count(string line)
    {
        return Output.Split(line).Length - 1;
    }

    protected static string Do(params string[] actions)
    {
        string line = "";
        foreach (string action in actions)
            line = Player.Do(action);
        return line;
    }

    /// <summary>From launch through the splash to the main menu.</summary>
    protected static string Menu()
    {
        Player.Start();
        return Do("wait 4");
    }

    protected static string PlayLevelOne()
    {
        Menu();
        return Do("click Play", "click Level1");
    }

    /// <summary>Starts a level the way Replay does: the saved level number, then GamePlay.</summary>
    protected static PlayUI StartLevel(int level)
    {
        Player.Start();
        PlayerPrefs.SetInt("Level", level);
        SceneManager.LoadScene("GamePlay");
        Engine.Frame();
        return (PlayUI)UnityEngine.Object.FindObjectOfType(typeof(PlayUI));
    }

    protected static string PickUpAndBoard()
    {
        return Do("drive PickPoint", "wait 2.1", "wait 6");
    }

    protected static string Complete()
    {
        PickUpAndBoard();
        return Do("drive DropPoint", "wait 2.1");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errorConsole);
        File.Delete(PrefsPath);
        Assert.Equal("", errors.ToString());
    }
}
