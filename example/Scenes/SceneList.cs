// The scenes the host can build, by name: Title, StageSelect, Result, and "stN" for each class StageN.
using System;
using UnityEngine;

public static class SceneList
{
    public static void Register()
    {
        Add("Title", TitleScene.Build);
        Add("StageSelect", StageSelectScene.Build);
        Add("Result", ResultScene.Build);
        for (int no = 1; no <= StageSelectScene.Stages; no++)
        {
            Type stage = typeof(SceneList).Assembly.GetType("Stage" + no);
            if (stage != null)
                Add("st" + no, (Action)Delegate.CreateDelegate(typeof(Action), stage.GetMethod("Build")));
        }
    }

    private static void Add(string name, Action build)
    {
        Engine.Scenes[name] = () =>
        {
            Kit.Shown.Clear();
            Kit.Buttons.Clear();
            build();
        };
    }
}
