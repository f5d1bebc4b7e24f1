// Starts the game on the stand-in host: builds the scene, runs one frame, then runs the commands
// typed on standard input, one a line, printing what each did.
using System;

public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        Host host = new Host();
        host.RunFrames(1);
        Console.WriteLine("ready: click NAME | send NAME METHOD [ARGS] | frames N | show");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(host.Execute(line.Trim()));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
