/*
 * Moves a bat once it is more than 10 units behind or 200 units ahead of the main camera, placing
 * it at a random x just beyond the last placed bat.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bats : MonoBehaviour
{
	[System.NonSerialized]
	public static float lastPosition;
	
	public virtual void Awake ()
	{
		lastPosition = 0.0f;
	}
	
	public virtual IEnumerator  Bat ()
	{
		if (transform.position.z - Camera.main.transform.position.z < -10 || transform.position.z - Camera.main.transform.position.z > 200.0f)
		{
			float batPos = Random.Range (-0.7f, 1.3f);
			float batDist = Random.Range (25, 20);
			// Static, so every bat builds on one shared z, and each Awake resets it to 0.
			lastPosition += batDist;
			gameObject.transform.localPosition = new Vector3 (batPos, -0.5f, lastPosition);
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	public virtual void Update ()
	{
		StartCoroutine (Bat ());
	}
}
