using UnityEngine;

public class SetFPS : MonoBehaviour {
    public int setfpsAndroid;
    public int setfpsIOS;
    public int setfpsWindows;
    public int setfpsOSX;

    public void Awake() 
	{
		// The Android value, unless the player runs on iOS, Windows or OSX.
		Application.targetFrameRate = setfpsAndroid;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			Application.targetFrameRate = setfpsIOS;
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
			Application.targetFrameRate = setfpsWindows;
		else if (Application.platform == RuntimePlatform.OSXPlayer)
			Application.targetFrameRate = setfpsOSX;
	}
}
