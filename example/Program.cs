// Starts the host example: loads the gameplay scene, then runs the commands read from standard
// input, one a line, echoing each with its result.
using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine(host.Run("load Gameplay"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(host.Run(line));
        }
    }
}
