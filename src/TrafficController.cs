/*
 * Recycles a traffic object once it is over 10 units behind the camera or 200 ahead.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour {
	
	public string type;	
	/// <summary>
	/// Shared by every instance and zeroed in Awake. Each recycle moves it further along z, so
	/// recycled objects keep spreading out ahead.
	/// </summary>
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
			
			
	
			
			
			float distance=Random.Range(30,20);
			
			
			lastPosition+=distance;
			
			if(lastPosition>=15)
			{
				
				gameObject.transform.localPosition = new Vector3(randomValue, 0, lastPosition);
				
			}
		}
	}
}
