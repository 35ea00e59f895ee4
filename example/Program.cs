// Starts the game at the title screen and runs typed commands, one a line, until input ends.
using System;

Commands game = new Commands(Console.Out);
string line;
while ((line = Console.ReadLine()) != null) game.Run(line);
