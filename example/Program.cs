// The start: loads start_menu, or the scene named as the first argument, then runs one command a line
// from standard input until it ends (see README.md).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "start_menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Host.Run(line));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
