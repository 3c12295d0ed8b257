using UnityEngine;

/// <summary>
/// Sits beside the character's animation script: a coin it touches is counted and moved out of
/// the way until Road lays it again; an obstacle stops the run and tells the character to die.
/// </summary>
public class PlayerCollision : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {
		Road road=(Road)Object.FindObjectOfType(typeof(Road));
		if(other.tag=="coin")
		{
			road.coins++;
			other.transform.position=new Vector3(other.transform.position.x, -10, other.transform.position.z);
		}
		else if(other.tag=="obstacle" && !road.stopGame)
		{
			road.stopGame=true;
			gameObject.SendMessage("Die");
		}
	}
}
