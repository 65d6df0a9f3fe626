// Stand-in for the Unity engine, which does not run here: just the members this game calls.
// The player's start: it loads the first scene of Scenes.txt and runs the frame loop, reading one
// typed command a line from standard input between frames (see README); with no input left it stops.
using System;

namespace UnityEngine
{
	public static class Start
	{
		public static void Main()
		{
			Engine.Launch();
			string line;
			while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			{
				string output = Engine.Command(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
		}
	}
}
