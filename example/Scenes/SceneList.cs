// The scenes the host can build, by name.
using System;
using UnityEngine;

public static class SceneList
{
    public static void Register()
    {
        Add("Title", TitleScene.Build);
        Add("StageSelect", StageSelectScene.Build);
        Add("st4", Stage4.Build);
    }

    private static void Add(string name, Action build)
    {
        Engine.Scenes[name] = () =>
        {
            Kit.Shown.Clear();
            build();
        };
    }
}
