/*
 * Before each render of its camera, sets the global shadow distance to 10 or 0 from the "Shadows"
 * preference.
 */
using UnityEngine;

public class ShadowRenderer : MonoBehaviour { 
	
	public float storedShadowDistance;
	
	public void OnPreRender () {
		storedShadowDistance = QualitySettings.shadowDistance;
		
		if(PlayerPrefs.GetString("Shadows","areOn")=="areOn")
		{
			QualitySettings.shadowDistance = 10.0f;
		}
		else if(PlayerPrefs.GetString("Shadows","areOff")=="areOff")
		{
			QualitySettings.shadowDistance = 0.0f;
		}
		
	}
	
}
