/*
 * Plays option-screen scripts in separate game runs and checks the printed screens and the saved
 * prefs file. Screens cuts the output into one block per screen command, and Pref looks up one
 * saved value by key. The language test calls Play twice on the same run, so the second boot reads
 * the prefs the first one saved.
 */
using System.IO;
using System.Linq;
using Xunit;

// Options: the volume steps stop at 0 and 10 with an alert and are saved, the chosen control
// scheme is saved and used by the next battle, the language switch re-localizes and survives a
// restart.
public class OptionTests
{
	// The text each `screen` printed, in order.
	internal static string[] Screens(string output)
	{
		// Skip(1) drops the output before the first screen. Each block is cut at the next echoed
		// command, so a later command's output never leaks in.
		return output.Split("> screen\n").Skip(1).Select(s => { int i = s.IndexOf("\n> "); return i < 0 ? s : s.Substring(0, i); }).ToArray();
	}

	static string Pref(GameRun run, string key)
	{
		// Each saved line is type, key and value separated by tabs. First throws if the key was
		// never saved.
		return File.ReadAllLines(Path.Combine(run.Prefs, "PlayerPrefs.txt")).Select(l => l.Split('\t')).First(f => f[1] == key)[2];
	}

	[Fact]
	public void VolumeStepsStopAtTenAndZeroWithAnAlertAndAreSaved()
	{
		using (GameRun run = new GameRun())
		{
			string[] screens = Screens(run.Play("wait 6\ntap ButtonOption\nwait 1\n"
				+ string.Concat(Enumerable.Repeat("tap Bgm_Right\n", 6)) + "wait 0.5\nscreen\n"
				+ string.Concat(Enumerable.Repeat("tap Sfx_Left\n", 6)) + "wait 0.5\nscreen\n"));

			Assert.Contains("BgmVolume: 10\n", screens[0]);
			Assert.Contains("Text: Volume is at its highest", screens[0]);
			Assert.Contains("SfxVolume: 0\n", screens[1]);
			Assert.Contains("Text: Volume is at its lowest", screens[1]);
			// The screen shows steps from 0 to 10, but the saved values are fractions read with
			// the invariant culture: 10 is stored as 1 and 0 as 0.
			Assert.Equal(1f, float.Parse(Pref(run, "Bgm"), System.Globalization.CultureInfo.InvariantCulture), 3);
			Assert.Equal(0f, float.Parse(Pref(run, "Sfx"), System.Globalization.CultureInfo.InvariantCulture), 3);
		}
	}

	[Fact]
	public void TheChosenSchemeIsSavedAndTheNextBattleUsesItWithItsHint()
	{
		using (GameRun run = new GameRun())
		{
			string[] screens = Screens(run.Play("wait 6\ntap ButtonOption\nwait 1\ntap ButtonControllSelector\nwait 1\n"
				+ "tap VirtualButton\ntap ButtonComplete\nwait 1\ntap ButtonBack\nwait 1\n"
				+ "tap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\nscreen\n"));

			Assert.Equal(((int)eCONTROLTYPE.VirtualButton).ToString(), Pref(run, "CONTROLTYPE"));
			// With a scheme saved, the battle opens without the selector and shows the
			// virtual-button hint.
			Assert.DoesNotContain("[ControlSelector]", screens[0]);
			Assert.Contains("VirtualButton1 <Icon_Leader_Arrows>", screens[0]);
		}
	}

	[Fact]
	public void SwitchingToKoreanReLocalizesTheScreensAndSurvivesARestart()
	{
		using (GameRun run = new GameRun())
		{
			string[] screens = Screens(run.Play("wait 6\ntap ButtonOption\nwait 1\ntap ButtonLanguage\nwait 1\ntap LanguageListKor\nwait 1\nscreen\n"));
			Assert.Contains("TitleText: 옵션", screens[0]);
			Assert.Contains("LanguageIcon <Icon_LanguageKorea>", screens[0]);
			Assert.Contains("StageNameText: 스테이지 1 : 초록 들판", screens[0]);

			// The same run restarts with the saved prefs, so a Korean stage name here shows the
			// language choice was saved.
			screens = Screens(run.Play("wait 6\nscreen\n"));
			Assert.Contains("StageNameText: 스테이지 1 : 초록 들판", screens[0]);
		}
	}
}
