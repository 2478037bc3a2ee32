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
		UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "dataprefs-" + System.Guid.NewGuid().ToString("N"));
		DataTable.Instance.Destroy();   // a fresh table, whatever ran before in this process
		GameObject go = new GameObject("parser", typeof(DsParser));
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
		table.Init();
		foreach (FieldInfo id in typeof(STRING_UI).GetFields())
			Assert.NotEqual("NotSystemString", table.GetSystemString((int)id.GetValue(null)));
		Object.DestroyImmediate(go);
	}
}
