using System;
using System.Diagnostics;
using System.IO;
using System.Text;

// Runs the start program in its own process (the game's statics live for a whole run), with its
// own saves folder, on a list of commands (returns what it printed) or interactively (Start, Send).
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

	// Interactive mode: the player runs on pipes; Send gives it commands (one a line) and returns what they
	// printed, read up to the echo of an unknown command sent after them ("unknown command markN").
	Process live_;
	int marks_;

	public void Start(int seed)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet",
			"\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" --seed " + seed + " --prefs \"" + Prefs + "\"")
		{ WorkingDirectory = Root, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		live_ = Process.Start(psi);
		live_.ErrorDataReceived += (s, e) => { };
		live_.BeginErrorReadLine();
	}

	public string Send(string command)
	{
		string mark = "mark" + ++marks_;
		live_.StandardInput.Write(command + "\n" + mark + "\n");
		live_.StandardInput.Flush();
		StringBuilder sb = new StringBuilder();
		for (string line; (line = live_.StandardOutput.ReadLine()) != null && line != "unknown command " + mark; )
			if (line != "> " + mark) sb.Append(line).Append('\n');
		return sb.ToString();
	}

	public void Dispose()
	{
		if (live_ != null)
		{
			if (!live_.HasExited) { live_.StandardInput.Write("quit\n"); live_.StandardInput.Flush(); }
			if (!live_.WaitForExit(5000)) live_.Kill();
			live_.Dispose();
		}
		if (Directory.Exists(Prefs)) Directory.Delete(Prefs, true);
	}
}
