/*
 * Update starts a Zombies coroutine every frame. Once this object is over 10 units behind the
 * camera or 200 ahead, the coroutine moves it to a random x and a z further along.
 */
using UnityEngine;
using System.Collections;

public class ZombieGenerate : MonoBehaviour {
	
	/// <summary>
	/// A static value shared by every instance, so each move advances it.
	/// </summary>
	public static float lastPosition=0;

	// Use this for initialization
	public void Awake () {
		
		lastPosition = 0;
		
		
	}
	
	public IEnumerator Zombies()
	{

				if(gameObject.transform.position.z-Camera.main.transform.position.z<-10 
		   ||gameObject.transform.position.z-Camera.main.transform.position.z>200)
		{
			float ZombiePos=Random.Range(-0.13f,1.6f);
			
			
	
			
			
			float ZombieDist=Random.Range(40,20);
			
			
			lastPosition+=ZombieDist;
			
			if(lastPosition>=15)
			{
				gameObject.transform.localPosition = new Vector3(ZombiePos, 0, lastPosition);
				// This wait only delays the end of the coroutine, not the move.
				yield return new WaitForSeconds(.1f);
			
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
		StartCoroutine(Zombies());
	}
}
