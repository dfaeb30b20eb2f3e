// The host's start: builds the first scene ("Title", or the one named as the argument), then
// reads one command a line from standard input and plays it.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Engine.Output = Console.WriteLine;
        SceneList.Register();
        if (!Engine.LoadLevel(args.Length > 0 ? args[0] : "Title"))
            return 1;
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            try
            {
                if (!Player.Run(line))
                    Console.WriteLine("commands: tap NAME | drag NAME X Y | hold NAME SECONDS | press TYPE.METHOD [ARG] | event NAME METHOD | tilt Y | wait SECONDS | pause | resume | pref KEY VALUE | look | quit");
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("can't read: " + line);
            }
        }
        return 0;
    }
}
