// The host: plays Unity's part. It starts at "Play", then reads one command a line until the input ends.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start("Play");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Host.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
