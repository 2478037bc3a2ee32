// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): activation makes Unity Social use the local platform.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static bool DebugLogEnabled { get; set; }

		public static ISocialPlatform Activate()
		{
			Social.Active = Social.local_;
			return Social.Active;
		}
	}
}
