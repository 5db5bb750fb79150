using UnityEngine;

public class AppstoreHandler : Singleton<AppstoreHandler>
{
	/// <summary>
	/// appId is the app's package name, e.g. "com.example.app".
	/// </summary>
	public void openAppInStore(string appId)
	{
		Application.OpenURL("market://details?id=" + appId);
	}
}
