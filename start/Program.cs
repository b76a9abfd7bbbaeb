// The start: stands in for Unity's player. Usage: start SCENE [--vr] [--device gyro|accel|none]
// [--prefs FILE] [--seed N], then one command a line on standard input (README.md).
using System;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0 || (args[0] != "GamePlay" && args[0] != "Main"))
			{
				Console.Error.WriteLine("usage: start GamePlay|Main [--vr] [--device gyro|accel|none] [--prefs FILE] [--seed N]");
				return 2;
			}
			bool vr = false;
			string device = "accel", prefs = "playerprefs.txt";
			int seed = 1;
			for (int i = 1; i < args.Length; i++)
			{
				switch (args[i])
				{
				case "--vr": vr = true; break;
				case "--device": device = args[++i]; break;
				case "--prefs": prefs = args[++i]; break;
				case "--seed": seed = int.Parse(args[++i]); break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
				}
			}
			Engine.Output = Console.WriteLine;
			Host.Start(args[0], prefs, seed, vr, device);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Host.Execute(line))
				{
					break;
				}
			}
			return 0;
		}
	}
}
