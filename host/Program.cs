// The start of the game: loads scene 0, then runs frames as the commands typed on standard input ask.
using System;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Commands.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            if (!Commands.Execute(line)) break;
        return 0;
    }
}
