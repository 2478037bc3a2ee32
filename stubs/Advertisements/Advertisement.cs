// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; an ad plays nothing and reports Finished a frame later.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		// As on a phone, the result comes after Show returns (on the next frame), never inside it.
		public static void Show(string placementId = null, ShowOptions options = null)
		{
			Console.WriteLine("[ads] show " + placementId);
			GameObject go = new GameObject("UnityAds", typeof(AdResult));
			go.GetComponent<AdResult>().callback_ = options != null ? options.resultCallback : null;
		}

		class AdResult : MonoBehaviour
		{
			internal Action<ShowResult> callback_;

			void Update()
			{
				Action<ShowResult> cb = callback_;
				callback_ = null;
				Object.Destroy(gameObject);
				if (cb != null) cb(ShowResult.Finished);
			}
		}
	}
}
