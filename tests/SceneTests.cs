// What both scenes' tests share: a temporary prefs file, the printed lines, typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using Start;

public abstract class SceneTests : IDisposable
{
	protected readonly List<string> _out = new List<string>();
	protected readonly string _prefs = Path.GetTempFileName();

	public void Dispose()
	{
		File.Delete(_prefs);
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands)
		{
			Host.Execute(c);
		}
	}
}
