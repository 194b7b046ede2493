using System;
using UnityEngine;

namespace Player
{
    // The start: builds the first scene ("Title" unless named) and reads typed commands, one a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Install();
            Scenes.Load(args.Length > 0 ? args[0] : "Title");
            Engine.Frame(Time.fixedDeltaTime);
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Execute(line)) break;
            }
            return 0;
        }
    }
}
