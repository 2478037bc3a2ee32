/*
 * Loads the real data in-process through the game's own parsers and checks a sample of rows. It
 * then points the XML parser at a throwaway folder of hand-written files. Both tests reset the
 * shared DataTable singleton first, because other in-process tests read the same static state.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every shipped table goes through the game's own loader: one parse error would stop the whole
// load and leave the game waiting at boot.
[Collection("InProcess")]
public class DataTests
{
	[Fact]
	public void EveryTableLoadsAndTheJobsRowsAreThere()
	{
		UnityHost.ProjectRoot = GameRun.Root;
		// Prefs go to a fresh folder named by a GUID, so the load starts with no saved values.
		UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "dataprefs-" + System.Guid.NewGuid().ToString("N"));
		DataTable.Instance.Destroy();   // a fresh table, whatever ran before in this process
		GameObject go = new GameObject("parser", typeof(DsParser));
		// DsParser loads over several frames, so the host is pumped for up to 100 frames until
		// bLoaded is true. If loading stalls, the assert fails instead of the test hanging.
		for (int i = 0; i < 100 && !DsParser.bLoaded; i++) UnityHost.Frame();
		Assert.True(DsParser.bLoaded);

		DataTable table = DataTable.Instance;
		Assert.Equal(eSTAGETYPE.INFINITEOPEN, table.GetMapTable(10109).type_);
		Assert.NotNull(table.GetHeroTable(table.GetMapTable(10101).iStartUnit_));
		Assert.NotNull(table.GetMonsterTable(20101));
		Assert.NotNull(table.GetSkillTable(5001));
		Assert.NotNull(table.GetItemTable(4001));
		Assert.NotNull(table.GetUpgradeTable(20101));
		Assert.Equal(16, table.acheiveList_.Count);
		Assert.Equal(7, table.artifactList_.Count);
		// Init runs before the string check. Every constant in STRING_UI must then resolve to a
		// real system string, not NotSystemString.
		table.Init();
		foreach (FieldInfo id in typeof(STRING_UI).GetFields())
			Assert.NotEqual("NotSystemString", table.GetSystemString((int)id.GetValue(null)));
		Object.DestroyImmediate(go);
	}

	// A comment inside a DATA element, and decimals read the same under a comma-decimal culture.
	[Fact]
	public void TalkAndEffectRowsLoadPastCommentsAndInAnyCulture()
	{
		string root = Path.Combine(Path.GetTempPath(), "xmlroot-" + System.Guid.NewGuid().ToString("N"));
		string xml = Directory.CreateDirectory(Path.Combine(root, "Assets", "Resources", "Data", "XML")).FullName;
		File.WriteAllText(Path.Combine(xml, "Talk.xml"), "<TALK><DATA Type=\"TalkStart\" Index=\"1\"><!-- first --><TALK Send=\"10001\" Contens=\"Go!\"/></DATA></TALK>");
		File.WriteAllText(Path.Combine(xml, "Intro.xml"), "<INTRO/>");
		File.WriteAllText(Path.Combine(xml, "Effect.xml"), "<EFFECT><DATA Id=\"Big1\"><!-- wide --><SCALE x=\"1.5\"/></DATA></EFFECT>");
		UnityHost.ProjectRoot = root;
		DataTable.Instance.Destroy();
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture uses a comma as its decimal separator, so a culture-dependent read of 1.5
		// would go wrong. The finally restores the culture and root even if construction throws.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		GameObject go = null;
		try { go = new GameObject("xml", typeof(XMLParser)); }
		finally { CultureInfo.CurrentCulture = culture; UnityHost.ProjectRoot = GameRun.Root; }

		// No frames are pumped, so the parse has already run by the time the component is created.
		Assert.Equal("Go!", DataTable.Instance.GetTalkTable(1).talkList_[0].talk_);
		// The file gives only x, so y and z come back as 1.
		Assert.Equal(new Vector3(1.5f, 1, 1), DataTable.Instance.GetEffectTable("Big1").vScale_);
		Object.DestroyImmediate(go);
		Directory.Delete(root, true);
	}
}
