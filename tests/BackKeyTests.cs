using Xunit;

// The back key: the open popup takes it, else the scene: in the lobby the tracked screen closes
// and at the root the exit popup asks (Yes quits); in battle it is ignored under the loading
// card and under the control selector, opens the pause and closes it, and on the result it goes back to the lobby.
public class BackKeyTests
{
	[Fact]
	public void LobbyBackClosesTheScreenThenThePopupThenAsksToQuit()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play("wait 6\ntap ButtonAdventure\nwait 1\nkey escape\nwait 1\nscreen\n"
				+ "tap ButtonOption\nwait 1\ntap ButtonLobbyOut\nwait 1\nkey escape\nwait 1\nscreen\nkey escape\nwait 1\nscreen\n"
				+ "key escape\nwait 1\nscreen\ntap Yes\nwait 1\nscreen\n");
			string[] screens = OptionTests.Screens(output);

			Assert.DoesNotContain("[StoryMode]", screens[0]);
			Assert.DoesNotContain("[AlertPopup]", screens[1]);
			Assert.Contains("[Option]", screens[1]);
			Assert.DoesNotContain("[Option]", screens[2]);
			Assert.DoesNotContain("[AlertPopup]", screens[2]);
			Assert.Contains("Text: Quit the game?", screens[3]);
			Assert.EndsWith("> tap Yes\n", output);
		}
	}

	[Fact]
	public void BattleBackIsIgnoredWhileLoadingThenPausesResumesAndLeavesTheResult()
	{
		using (GameRun run = new GameRun())
		{
			string[] screens = OptionTests.Screens(run.Play("wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 0.5\nkey escape\nwait 0.5\nscreen\n"
				+ "wait 4\nkey escape\nwait 0.5\nscreen\n"
				+ "tap Swafe\ntap ButtonComplete\nwait 0.5\nkey escape\nwait 1\nscreen\nkey escape\nwait 0.5\nscreen\n"
				+ "wait 20\nscreen\nkey escape\nwait 5\nscreen\n"));

			Assert.Contains("[Loading]", screens[0]);
			Assert.DoesNotContain("[Option]", screens[0]);
			// The control selector before the first battle stays until a scheme is chosen: no pause under it.
			Assert.Contains("[ControlSelector]", screens[1]);
			Assert.DoesNotContain("[Option]", screens[1]);
			Assert.Contains("[Option]", screens[2]);
			Assert.Contains(" leader", screens[2]);
			Assert.DoesNotContain("[Option]", screens[3]);
			Assert.Contains("[GameProgress]", screens[3]);
			// the swipe scheme (eCONTROLTYPE 0) shows its hint too
			Assert.Contains("SwipeHint <Gesture_Swipe_Left>", screens[3]);
			Assert.Contains("[GameResult]", screens[4]);
			Assert.Contains("[GameLobby]", screens[5]);
		}
	}
}
