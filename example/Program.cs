// Stand-in for the Unity player's start: `dotnet run --project example [-- --android] [--screen WxH]`,
// then one command a line on standard input.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            bool android = Array.IndexOf(args, "--android") >= 0;
            int width = 1280, height = 720;
            int screen = Array.IndexOf(args, "--screen");
            if (screen >= 0 && screen + 1 < args.Length)
            {
                string[] size = args[screen + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            var game = new Game(android, width, height);
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                string output = game.Execute(line);
                if (output != null) Console.WriteLine(output);
            }
        }
    }
}
