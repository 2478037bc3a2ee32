using System.IO;
using Xunit;

// Lobby home: stepping through the stages with the arrows, and the stage kept over a restart.
public class LobbyTests
{
	static string[] Screens(string output)
	{
		return output.Split("> screen");
	}

	[Fact]
	public void ArrowRightShowsTheNextStageAndARestartComesBackToIt()
	{
		using (GameRun run = new GameRun())
		{
			// The second press comes while the glitter of the first is still on: it is ignored.
			string[] first = Screens(run.Play("wait 6\ntap ButtonArrowRight\nwait 0.6\ntap ButtonArrowRight\nwait 2\nscreen\n"));
			Assert.Contains("StageNameText: Stage 2 : Orc Woods", first[1]);
			Assert.Contains("GamePlayText: Play", first[1]);
			Assert.DoesNotContain("Block <Icon_Lock>", first[1]);
			Assert.Contains("int\tNow_MapIndex\t1", File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt")));

			// Restart: the same stage; two steps left wrap from stage 1 to the last, locked one.
			string[] again = Screens(run.Play("wait 6\nscreen\ntap ButtonArrowLeft\nwait 2\ntap ButtonArrowLeft\nwait 2\nscreen\n"));
			Assert.Contains("StageNameText: Stage 2 : Orc Woods", again[1]);
			Assert.Contains("StageNameText: Stage 4 : Endless Tower", again[2]);
			Assert.Contains("Block <Icon_Lock>", again[2]);
			Assert.DoesNotContain("GamePlayText:", again[2]);
		}
	}
}
