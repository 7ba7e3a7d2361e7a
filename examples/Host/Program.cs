// The engine host's part: starts the game server stand-in, registers the scenes, loads the first
// scene, runs frames and reads one command a line (README, "Start").
using System;
using Host;

Game.Start();
Console.WriteLine("ready: type, click, call, key, wait, show (README)");
string line;
while ((line = Console.ReadLine()) != null && !UnityEngine.Engine.QuitRequested)
{
    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
    try { Console.Write(Game.Run(line)); }
    catch (Exception e) { Console.WriteLine("? " + e.Message); }
}
