/*
 * Singleton component whose per-frame update does nothing.
 */
using UnityEngine;

public class tutorialMissionMain : MonoSingleton<tutorialMissionMain>
{
	#region Property
	#endregion
	#region Basic
	#endregion

	#region ETC
	#endregion

	#region Update
	void Update()
	{
	}
	#endregion
}
