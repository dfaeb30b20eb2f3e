// Base of the tests: a fresh engine, the host's scenes, and the player's commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Engine.Output = null;
        SceneList.Register();
    }

    protected static void Load(string scene)
    {
        Assert.True(Engine.LoadLevel(scene));
        Engine.Frame();
    }

    /// <summary>Runs the commands and checks that no script threw.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var c in commands)
            Assert.True(Player.Run(c), c);
        Assert.Empty(Engine.Exceptions);
    }

    protected static bool Reported(string line)
    {
        return Engine.Reports.Contains(line);
    }

    protected static int Count(string line)
    {
        return Engine.Reports.Count(r => r == line);
    }

    /// <summary>The object of that name, active or not (an active one first).</summary>
    protected static GameObject Obj(string name)
    {
        return Player.Find(name) ?? Engine.AllObjects().First(g => g.name == name);
    }
}
