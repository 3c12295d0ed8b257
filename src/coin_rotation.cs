using UnityEngine;
using System.Collections;

public class coin_rotation : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}

	public IEnumerator CoinRotate()
	{
		// 90 degrees per second; the wait afterwards does not limit it because Update starts a new
		// coroutine each frame.
		transform.Rotate(Vector3.up * Time.deltaTime * 90);
		yield return new WaitForSeconds(.1f);
	}
	// Update is called once per frame
	public void Update () {
		StartCoroutine(CoinRotate());
	}
}
