// Starts the game as Unity's player would: builds the first scene, then reads the player's commands from
// standard input (see Commands). Options: --save DIR (where saves go), --ad-fail (rewarded videos fail to load).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
            else if (args[i] == "--ad-fail") StandIn.AdFails = true;
        }
        Scenes.Setup();
        StandIn.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
    }
}
