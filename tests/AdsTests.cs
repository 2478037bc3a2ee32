/*
 * Runs the game as a separate game run driven by scripted taps and waits. It splits the output at
 * each screen dump and checks the printed lobby and the saved prefs file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The lobby ad: Yes starts a 3-hour cooldown and the finished ad pays 500 gold and 10 miracles;
// during the cooldown the lobby counts down and refuses; the data reset ends it.
public class AdsTests
{
	[Fact]
	public void TheAdPaysOnceThenTheCooldownRefusesASecondPress()
	{
		using (GameRun run = new GameRun())
		{
			long before = DateTime.Now.Ticks;
			// s[0] holds the boot output, so s[1] is the ad prompt, s[2] is the lobby after the
			// reward and s[3] is the refused second press.
			string[] s = run.Play("wait 6\ntap ButtonAds\nwait 1\nscreen\ntap Yes\nwait 1\nscreen\ntap ButtonClose\ntap ButtonAds\nwait 1\nscreen\n").Split("> screen");

			Assert.Contains("Text: Watch an ad for a reward?", s[1]);
			Assert.Contains("Gold[ffd02d] +500", s[2]);
			Assert.Contains("GoldText: [ffd02d]500", s[2]);
			Assert.Contains("MiracleText: [3ae0da]10", s[2]);
			Assert.Matches(@"AdsTimeText: 0[23]:\d\d:\d\d", s[2]);
			Assert.Contains("Text: No ad yet. Please try again later", s[3]);
			Assert.Contains("GoldText: [ffd02d]500", s[3]);

			string prefs = File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"));
			Assert.Contains("string\tTotal_Advertise\t1", prefs);
			long until = long.Parse(Regex.Match(prefs, @"ads_Main\t(\d+)").Groups[1].Value);
			// The saved end time is in ticks and must fall three hours after the run began, with
			// five minutes of slack for the run itself.
			Assert.InRange(until - before, TimeSpan.FromHours(3).Ticks, TimeSpan.FromHours(3).Ticks + TimeSpan.FromMinutes(5).Ticks);
		}
	}

	[Fact]
	public void ASavedCooldownHoldsAfterARestartAndTheDataResetEndsIt()
	{
		using (GameRun run = new GameRun())
		{
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), "string\tads_Main\t" + DateTime.Now.AddHours(1).Ticks + "\n");
			string[] s = run.Play("wait 6\ntap ButtonAds\nwait 1\nscreen\ntap ButtonClose\n"
				+ "tap ButtonScoreInfomation\nwait 1\ntap ButtonDataReset\nwait 1\ntap Yes\nwait 1\ntap ButtonBack\ntap ButtonAds\nwait 1\nscreen\n").Split("> screen");

			// The seed ends an hour ahead, so the countdown is already under an hour and shows
			// only minutes and seconds.
			Assert.Matches(@"AdsTimeText: 59:\d\d", s[1]);
			Assert.Contains("Text: No ad yet. Please try again later", s[1]);
			Assert.DoesNotContain("AdsTimeText", s[2]);
			Assert.Contains("Text: Watch an ad for a reward?", s[2]);
		}
	}
}
