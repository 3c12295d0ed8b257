using UnityEngine;

public class SetFPS : MonoBehaviour {
    public int setfpsAndroid;
    public int setfpsIOS;
    public int setfpsWindows;
    public int setfpsOSX;

    public void Awake() 
	{
		// Only the Android value is applied, on every platform.
		Application.targetFrameRate = setfpsAndroid;
	}
}
