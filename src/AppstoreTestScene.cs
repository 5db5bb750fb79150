/*
 * Test scene button handler: a click named "ViewApp" opens the store page for the Android app ID
 * through AppstoreHandler on a device, and only logs a message in the Editor.
 */
using UnityEngine;


public class AppstoreTestScene : MonoBehaviour
{
	public string m_appID_IOS = "000000000";
	public string m_appID_Android = "com.example.app";

	//--------------------------------------------------------------------------------------------------
	public void OnButtonClick(string buttonName)
	{

		if (buttonName == "ViewApp")
		{
			// View the app.
			if (!Application.isEditor)
			{
				Singleton<AppstoreHandler>.Instance.openAppInStore(m_appID_Android);
			}
			else 
			{
				Debug.Log("AppstoreTestScene:: Cannot view app in Editor.");
			}
		}
	}
}
