using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and prefs store, with the game's output captured.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Engine.Reset(prefsPath);
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected int Count(string line)
    {
        return Output.Split(line).Length - 1;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsPath);
    }
}
