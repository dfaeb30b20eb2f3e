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

    /// <summary>Runs the commands and checks that no script threw and that each press found its button shown.</summary>
    protected static void Do(params string[] commands)
    {
        int from = Engine.Reports.Count;
        foreach (var c in commands)
            Assert.True(Player.Run(c), c);
        Assert.Empty(Engine.Exceptions);
        Assert.DoesNotContain(Engine.Reports.Skip(from), r => r.EndsWith("can't be pressed now"));
    }

    protected static bool Reported(string line)
    {
        return Engine.Reports.Contains(line);
    }

    protected static int Count(string line)
    {
        return Engine.Reports.Count(r => r == line);
    }

    protected static GM_Base GM
    {
        get { return Singleton<GM_Base>.Instance; }
    }

    /// <summary>The line shown in the dialogue, or -1 when none is.</summary>
    protected static int Line
    {
        get { return GM.toolB.Text.gameObject.activeSelf ? GM.toolB.OldTextNo : -1; }
    }

    /// <summary>The open close-up, or null.</summary>
    protected static string CloseUp
    {
        get { return GM.gimmic_group.GimmicObj.Where(g => g.activeSelf).Select(g => g.name).FirstOrDefault(); }
    }

    /// <summary>The open item close-up, or null.</summary>
    protected static string ItemCloseUp
    {
        get { return GM.gimmic_item_group.GimmicObj.Where(g => g.activeSelf).Select(g => g.name).FirstOrDefault(); }
    }

    /// <summary>Closes the dialogue a moment after it shows: the first press completes a line still typing, the second closes it.</summary>
    protected static void Close()
    {
        Do("wait 0.1");
        if (GM.toolB.TextBeeline)
            Do("press NGUIManager.TextUnDisp");
        Do("press NGUIManager.TextUnDisp");
    }

    /// <summary>Selects the key in its slot, makes the moves to the door, opens it with the key (line 15)
    /// and goes through it.</summary>
    protected static void KeyOpensTheDoor(int stage, string slot, params string[] moves)
    {
        Do("press NGUIManager.UseItem " + slot);
        Do(moves);
        Do("tap DoorClose");
        Assert.Equal(15, Line);
        Close();
        ClearsThroughTheDoor(stage);
    }

    /// <summary>Taps the open door, waits out the clear's fade, and checks that the clear is saved.</summary>
    protected static void ClearsThroughTheDoor(int stage)
    {
        Do("tap DoorOpen", "wait 2");
        Assert.Equal(stage, PlayerPrefs.GetInt("ClearStageNo"));
        Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + stage));
    }

    /// <summary>The object of that name, active or not (an active one first).</summary>
    protected static GameObject Obj(string name)
    {
        return Player.Find(name) ?? Engine.AllObjects().First(g => g.name == name);
    }
}
