// The host: plays Unity's part for the game, one typed player action a line, until the input ends
// or the game quits. Cash and unlocked levels are kept in playerprefs.txt.
using System;
using UnityEngine;

Engine.Reset("playerprefs.txt");
Console.WriteLine(Player.Start());
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
    Console.WriteLine(Player.Do(line));
