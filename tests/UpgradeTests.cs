using System.IO;
using Xunit;

// Upgrades: a level costs the row's price x the level, paid and saved; the hidden hero is bought once.
// A tap hits the last active button of a name, or the n-th (`tap <name> <n>`).
public class UpgradeTests
{
	static string Prefs(GameRun run)
	{
		return File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"));
	}

	[Fact]
	public void NoGoldFailsThenTheAdPaysForAnItemLevelAndTheHiddenHero()
	{
		using (GameRun run = new GameRun())
		{
			string[] s = run.Play("wait 6\ntap ButtonItemLagacy\nwait 0.5\ntap M3\nwait 0.3\ntap UpgradeLagacy\nwait 0.5\nscreen\n"
				+ "tap Yes\nwait 0.5\ntap ButtonClose\ntap UpgradeLagacy\nwait 0.5\nscreen\n"
				+ "tap M2\nwait 0.3\ntap UpgradeLagacy\nwait 0.5\nscreen\n").Split("> screen");

			// ITEM9 (30 gold a level) with no gold: error line and the ad offer, nothing saved.
			Assert.Contains("Text: Not enough gold", s[1]);
			Assert.Contains("Text: Watch an ad for a reward?", s[1]);

			// After the ad (+500): level 2, 30 paid, the next level costs 60.
			Assert.Contains("Text: Upgrade : [2ff23c]Wind Ring", s[2]);
			Assert.Contains("GoldText: [ffd02d]470", s[2]);
			Assert.Contains("UpgradeLevelText: [fffd3c]Lv.2", s[2]);
			Assert.Contains("UpgradeText: [ffd02d]60", s[2]);

			// The hidden merchant (300 gold): owned, check mark, in the parade.
			Assert.Contains("Text: Upgrade : [2ff23c]Wandering Merchant", s[3]);
			Assert.Contains("GoldText: [ffd02d]170", s[3]);
			Assert.Contains("UpgradeFront <Icon_Check>", s[3]);
			Assert.Contains("unit cFakeUnit Wandering Merchant", s[3]);

			string prefs = Prefs(run);
			Assert.Contains("int\tITEM9\t2", prefs);
			Assert.Contains("string\tGold\t170", prefs);
			Assert.Contains("int\tHero_30001\t30001", prefs);
		}
	}

	[Fact]
	public void PriceGrowsWithTheLevelAndTheTopLevelIsNotSold()
	{
		using (GameRun run = new GameRun())
		{
			// ITEM9 at level 4 (price 30 x 4), RANKTIME at its top level 10.
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"),
				"int\tITEM9\t4\nint\tRANKTIME\t10\nstring\tGold\t1000\nstring\tMiracle\t100\n");
			string[] s = run.Play("wait 6\ntap ButtonItemLagacy\nwait 0.5\nscreen\ntap UpgradeLagacy\nwait 0.5\nscreen\n"
				+ "tap M3\nwait 0.3\nscreen\ntap UpgradeLagacy\nwait 0.5\nscreen\n"
				+ "tap M1\nwait 0.3\ntap UpgradeLagacy 1\nwait 0.5\nscreen\ntap UpgradeLagacy 2\nwait 0.5\nscreen\ntap UpgradeLagacy 99\n").Split("> screen");

			Assert.Contains("UpgradeLevelText: [fffd3c]MAX", s[1]);
			Assert.Contains("Text: Already at the top level", s[2]);
			Assert.Contains("MiracleText: [3ae0da]100", s[2]);

			Assert.Contains("UpgradeText: [ffd02d]120", s[3]);
			Assert.Contains("GoldText: [ffd02d]880", s[4]);
			Assert.Contains("UpgradeLevelText: [fffd3c]Lv.5", s[4]);
			Assert.Contains("UpgradeText: [ffd02d]150", s[4]);

			// `tap <name> <n>` reaches the first rows: Melee Attack (50), then Ranged Attack; past the rows, no button.
			Assert.Contains("Text: Upgrade : [2ff23c]Melee Attack", s[5]);
			Assert.Contains("GoldText: [ffd02d]830", s[5]);
			Assert.Contains("Text: Upgrade : [2ff23c]Ranged Attack", s[6]);
			Assert.Contains("no active button UpgradeLagacy 99", s[6]);

			string prefs = Prefs(run);
			Assert.Contains("int\tRANKTIME\t10", prefs);
			Assert.Contains("int\tITEM9\t5", prefs);
			Assert.Contains("int\tATK\t2", prefs);
			Assert.Contains("int\tBOW\t2", prefs);
			Assert.Contains("string\tGold\t780", prefs);
		}
	}
}
