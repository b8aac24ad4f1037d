// Stand-in for the game's ad services (the ad manager and an ad network's splash), which can't be
// had here: each call prints the ad it would show or hide.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void ShowInterstitial() { Show("interstitial shown"); }
	public void ShowBannnerAtTop() { Show("banner shown at top"); }
	public void HideBannner() { Show("banner hidden"); }
	public void ShowUnityadd() { Show("video ad shown"); }
	public void ShowStartApp() { Show("StartApp ad shown"); }
	public void ShowHeyzapp() { Show("Heyzap ad shown"); }

	static void Show(string ad)
	{
		MonoBehaviour.print("[ad] " + ad);
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void showSplash()
		{
			MonoBehaviour.print("[ad] StartApp splash shown");
		}
	}
}
