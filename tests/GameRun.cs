using System;
using System.Diagnostics;
using System.IO;

// Runs the start program in its own process (the game's statics live for a whole run), with its
// own saves folder, on a list of commands; returns what it printed.
public sealed class GameRun : IDisposable
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "gameprefs-" + Guid.NewGuid().ToString("N"));

	public static string Root
	{
		get
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return d.FullName;
			throw new DirectoryNotFoundException("Assets");
		}
	}

	public string Play(string commands, string extraArgs = "")
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, commands);
		ProcessStartInfo psi = new ProcessStartInfo("dotnet",
			"\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" --seed 1 --prefs \"" + Prefs + "\" --commands \"" + file + "\" " + extraArgs)
		{ WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process p = Process.Start(psi))
		{
			p.ErrorDataReceived += (s, e) => { };
			p.BeginErrorReadLine();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			File.Delete(file);
			return output;
		}
	}

	public void Dispose()
	{
		if (Directory.Exists(Prefs)) Directory.Delete(Prefs, true);
	}
}
