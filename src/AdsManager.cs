/*
 * Keeps this object alive across scene loads and, on start, calls a static init method of an
 * Android Java ads SDK class, passing it the current Unity activity.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{

	private void Start()
	{

		DontDestroyOnLoad(gameObject);
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass jc = new AndroidJavaClass("ru.system7a.sdk.MobileAdsSdk");
		jc.CallStatic("init", currentActivity);
		jc.Dispose();
		currentActivity.Dispose();
		up.Dispose();
	}

}
