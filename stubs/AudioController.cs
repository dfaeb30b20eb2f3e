// Stand-in for the audio toolkit's AudioController: it records what is playing and the category
// volumes, and reports each sound started or stopped. No sound is made.
using System.Collections.Generic;
using UnityEngine;

public class AudioCategory
{
    public float Volume = 1f;
}

public static class AudioController
{
    internal static readonly HashSet<string> playing = new HashSet<string>();
    internal static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

    public static void Play(string audioID)
    {
        playing.Add(audioID);
        Engine.Report("sound " + audioID);
    }

    public static void Stop(string audioID)
    {
        if (playing.Remove(audioID))
            Engine.Report("sound " + audioID + " stopped");
    }

    public static bool IsPlaying(string audioID)
    {
        return playing.Contains(audioID);
    }

    public static AudioCategory GetCategory(string name)
    {
        AudioCategory category;
        if (!categories.TryGetValue(name, out category))
            categories[name] = category = new AudioCategory();
        return category;
    }
}
