using Xunit;

// Item shop: it opens beside the inventory panel, lists the items of the open tab (Potion by
// default and on M2) in its five rows and hides the unused rows; Back closes both panels.
public class ShopTests
{
	[Fact]
	public void TheShopListsTheItemsOfTheTabBesideTheInventory()
	{
		using (GameRun run = new GameRun())
		{
			string[] screens = OptionTests.Screens(run.Play("wait 6\ntap ButtonItemShop\nwait 1\nscreen\ntap M1\nwait 1\nscreen\n"
				+ "tap M2\nwait 1\nscreen\ntap ButtonBack\nwait 1\nscreen\n"));

			Assert.Contains("[Inven]", screens[0]);
			Assert.Contains("Icon <potion_fever>\n  Name: Fever Potion", screens[0]);
			Assert.Contains("Icon <potion_flash>\n  Name: Flash Potion", screens[0]);
			Assert.Equal(3, screens[0].Split("ItemBg <list_bg>").Length - 1);
			Assert.DoesNotContain("ItemBg", screens[1]);
			Assert.Equal(screens[0], screens[2]);
			Assert.DoesNotContain("[ItemShop]", screens[3]);
			Assert.DoesNotContain("[Inven]", screens[3]);
			Assert.Contains("[GameLobby]", screens[3]);
		}
	}
}
