/*
 * Recycles this object once it is over 10 units behind the camera or 200 ahead.
 */
using UnityEngine;

public class ZombieGirl : MonoBehaviour {
	
	public static float lastPosition=0;

	// Use this for initialization
	public void Awake () {
		
		lastPosition = 0;
		
		
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(gameObject.transform.position.z-Camera.main.transform.position.z<-10 
		   ||gameObject.transform.position.z-Camera.main.transform.position.z>200)
		{
			float randomValue=Random.Range(-0.13f,1.2f);
			
			
			
			
			
			// Integer overload: 15 to 19. Even the first step of 15 meets the check below, so
			// every recycle moves the object.
			float distance=Random.Range(15,20);
			
			
			lastPosition+=distance;
			
			if(lastPosition>=15)
			{
				gameObject.transform.localPosition = new Vector3(randomValue, 0, lastPosition);
				
			}
		}
	}
}
