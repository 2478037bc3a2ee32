/*
 * Opens the hero collection with HIDDEN_POWER saved at level 3, taps tab M4 and checks the cards
 * in the printed screen. Each card is cut from the text between its numbered subtitle and the
 * next, so a check on one card cannot match another card's lines.
 */
using System.IO;
using Xunit;

// Hero collection: a tab lists its units as numbered cards with stats = ratio x upgrade power.
public class CollectionTests
{
	[Fact]
	public void HiddenTabListsTheNpcsWithHiddenPowerStats()
	{
		using (GameRun run = new GameRun())
		{
			// HIDDEN_POWER level 3: power 20 + 2 x 2 = 24.
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), "int\tHIDDEN_POWER\t3\n");
			string screen = run.Play("wait 6\ntap ButtonHeroCollection\nwait 0.5\ntap M4\nwait 0.5\nscreen\n");

			// Merchant: ratios 2 / 1 / 15, not owned (locked).
			string merchant = Between(screen, "SubTitleText: 1 / 4", "SubTitleText: 2 / 4");
			Assert.Contains("UnitName: Wandering Merchant", merchant);
			Assert.Contains("Lock <Icon_Lock>", merchant);
			// Attack is ratio times power, 2 x 24 = 48; the skill and HP lines follow the same
			// rule (1 x 24, 15 x 24).
			Assert.Contains("AttDataText: 48", merchant);
			Assert.Contains("SkillDataText: 24", merchant);
			Assert.Contains("HpDataText: 360", merchant);
			Assert.Contains("SkillIcon <skill_fortune>", merchant);

			// Cleric: ratios 1.5 / 2 / 15, owned from the start.
			string cleric = Between(screen, "SubTitleText: 2 / 4", "SubTitleText: 3 / 4");
			Assert.Contains("UnitName: Cleric", cleric);
			Assert.DoesNotContain("Lock <Icon_Lock>", cleric);
			Assert.Contains("AttDataText: 36", cleric);
			Assert.Contains("SkillDataText: 48", cleric);
			Assert.Contains("HpDataText: 360", cleric);

			Assert.Contains("SubTitleText: 4 / 4", screen);
			// The tab holds four cards, so a fifth numbered subtitle fails here.
			Assert.DoesNotContain("SubTitleText: 5 /", screen);
		}
	}

	static string Between(string text, string from, string to)
	{
		int start = text.IndexOf(from);
		Assert.True(start >= 0, from);
		// Searching from start keeps the end marker after the start one; the slice keeps from and
		// drops to.
		int end = text.IndexOf(to, start);
		Assert.True(end >= 0, to);
		return text.Substring(start, end - start);
	}
}
