// Plays the game from typed commands, one a line, until the end of input or Application.Quit.
using System;
using UnityEngine;

var host = new Host(Console.Out);
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
    host.Run(line);
host.Flush();
