using System;

/// <summary>
/// Starts the game in the main menu and reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.execute(line);
        }
    }
}
