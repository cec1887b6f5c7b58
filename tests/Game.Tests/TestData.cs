using System;
using System.IO;
using Xunit;

/// <summary>Every test touches the one engine world, so all share this collection; its fixture removes the save
/// folders when the run ends.</summary>
[CollectionDefinition("Engine")]
public class EngineCollection : ICollectionFixture<TestData>
{
}

/// <summary>The save folders that the tests point GAME_DATA_PATH at, all under one temp folder.</summary>
public sealed class TestData : IDisposable
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    /// <summary>Points GAME_DATA_PATH at the folder of that name, created if new, and returns it.</summary>
    public static string Use(string name)
    {
        string folder = Path.Combine(Root, name);
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        return folder;
    }

    public void Dispose()
    {
        if (Directory.Exists(Root))
        {
            Directory.Delete(Root, true);
        }
    }
}
