// The engine host's part: starts the game server stand-in, registers the scenes, loads the first
// scene, runs frames and reads one command a line (README, "Start"). While it waits for a line the
// frames run on in real time, as the engine's do; it ends once the game has quit. PlayerPrefs are
// kept between runs in one file in the user's local application-data folder.
using System;
using System.IO;
using System.Threading.Tasks;
using Host;

string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
    Environment.SpecialFolderOption.Create), "TowerDefence.PlayerPrefs.json");
UnityEngine.PlayerPrefs.Load(prefs);
Game.Start(keepPrefs: true);
Console.WriteLine("ready: type, click, call, key, wait, show (README)");
var next = Task.Run(Console.ReadLine);
while (!UnityEngine.Engine.QuitRequested)
{
    if (!next.Wait(TimeSpan.FromSeconds(Game.Step))) { UnityEngine.Engine.Frame(Game.Step); continue; }
    string line = next.Result;
    if (line == null) break;
    next = Task.Run(Console.ReadLine);
    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
    try { Console.Write(Game.Run(line)); }
    catch (Exception e) { Console.WriteLine("? " + e.Message); }
}
UnityEngine.PlayerPrefs.Save(prefs);
