/*
 * Runs the game from the console: each known command is performed, the game settled and the board
 * reprinted.
 */
using System;

Host.Start();
Console.WriteLine(Host.Board());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Host.Perform(line.Trim()))
    {
        Host.Settle();
        Console.WriteLine(Host.Board());
    }
    else
    {
        Console.WriteLine(Host.Commands);
    }
}
