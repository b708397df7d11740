// The host program: starts the game as the engine's player does and reads the player's typed
// commands from standard input (show, click X, wait S, quit).
using System;
using System.Text;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.InputEncoding = Encoding.UTF8;
        Host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Command(line)) return;
        }
        Host.Command("quit");
    }
}
