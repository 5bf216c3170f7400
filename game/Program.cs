using System;

/// <summary>
/// The start: loads the scene "Main" and plays it from the commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var commands = new Commands(Console.Out);
        MainScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            commands.Run(line);
        }
    }
}
