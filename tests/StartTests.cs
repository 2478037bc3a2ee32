using System.IO;
using Xunit;

// The start program: the game boots to the lobby; the map tool saves and loads a terrain map.
public class StartTests
{
	[Fact]
	public void BootShowsTheLobbyWithStageAndCurrencies()
	{
		using (GameRun run = new GameRun())
		{
			// A saved six-digit currency shows in thousands with one decimal.
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), "string\tMiracle\t123456\n");
			string screen = run.Play("wait 10\nscreen\n");
			Assert.Contains("[GameLobby]", screen);
			Assert.Contains("StageNameText: Stage 1 : Green Fields", screen);
			Assert.Contains("GoldText: [ffd02d]0", screen);
			Assert.Contains("MiracleText: [3ae0da]123.4 A", screen);
		}
	}

	[Fact]
	public void MapToolSavesAMapAndLoadsItBack()
	{
		string map = Path.Combine(GameRun.Root, "Assets", "StreamingAssets", "Terrain", "10199.map");
		using (GameRun run = new GameRun())
			try
			{
				run.Play("wait 1\ngui 저장\n", "--maptool 10199");
				Assert.Equal(324 * (2 + "Tile_Normal".Length + 4 + 4), new FileInfo(map).Length);
				string screen = run.Play("wait 1\ngui 로드\nwait 1\nscreen\n", "--maptool 10199");
				Assert.Contains("Normal:Tile_Normal", screen);
			}
			finally { File.Delete(map); }
	}
}
