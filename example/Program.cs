// The start: opens a scene (Home by default) and reads commands from standard input, one a line.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Host.Open(args.Length > 0 ? args[0] : "Home");
        Console.WriteLine(Host.Run("show"));
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            string output = Host.Run(line.Trim());
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
