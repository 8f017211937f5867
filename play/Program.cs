using System;

/// <summary>
/// Reads one command a line from standard input until quit, the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Start();
        string line;
        while (!Host.Finished && (line = Console.ReadLine()) != null)
        {
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output.TrimEnd());
        }
    }
}
