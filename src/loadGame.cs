using UnityEngine;

public class loadGame : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// Loads the game scene as soon as this object starts.
		Application.LoadLevel("game");
	}
	// Update is called once per frame
	public void Update () {

	}
}
