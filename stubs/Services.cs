// Stand-ins for the services the game talks to, which are not rebuilt here: each only logs
// what it was asked. AdsManager is the ad service; Analytics (ButtonPressed, ChangeScreen) the
// analytics service; Leaderboard (Score) the leaderboard service; SpriteAnimation (PlayAnimation)
// the cash popups' sprite animation. The level puts the last three on the objects that send to them.
using UnityEngine;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager();
	public static AdsManager SharedObject() => shared;
	public void ShowBanner() => Debug.Log("Ads: banner");
	public void ShowHeyzapInterstitial() => Debug.Log("Ads: Heyzap interstitial");
	public void ShowAdmobInterstitial() => Debug.Log("Ads: Admob interstitial");
}

public class Analytics : MonoBehaviour
{
	public void ButtonPressed(string button) => Debug.Log("Analytics: " + button);
	public void ChangeScreen() => Debug.Log("Analytics: screen " + Application.loadedLevel);
}

public class Leaderboard : MonoBehaviour
{
	public void Score() => Debug.Log("Leaderboard: score " + PlayerPrefs.GetFloat("HighScore").ToString("F0") + " km");
}

public class SpriteAnimation : MonoBehaviour
{
	public void PlayAnimation(int frame) => Debug.Log("Animation: " + gameObject.name);
}
