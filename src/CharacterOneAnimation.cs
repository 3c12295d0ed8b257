/*
 * Drives a runner's jump and slide clips from keys or vertical touch swipes, queuing run after
 * each one, and moves the child box collider's center to suit the playing clip. Die stops Update
 * and starts PlayDeath. PlayDeath waits for the death clip, then saves the score and coins from
 * the Road object to PlayerPrefs, records a high score and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterOneAnimation : MonoBehaviour
{
    public Vector2 StartPos;
    public int SwipeID = -1;
    public float minMovement = 20.0f;
    public float jumpSpeed = 1.0f;
	private string current_animation = "run";
	
	private BoxCollider col;

    public virtual void Start()
    {
        animation["run"].speed = 1.0f;
        animation["slide"].speed = 1.0f;
        animation["jump"].speed = 1.0f;
		// Takes the first BoxCollider on this object or its children, which Update moves every
		// frame.
		col = (BoxCollider)GetComponentInChildren(typeof(BoxCollider));
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            animation.Play("jump");
            animation.PlayQueued("run");
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            animation.Play("slide");
            animation.PlayQueued("run");
        }
		
		foreach (Touch touch in Input.touches)
		{
			Vector2 p = touch.position;
			// Only one finger is tracked; SwipeID -1 means none, so a new touch is picked up only
			// while no other is being followed.
			if (touch.phase == TouchPhase.Began && SwipeID == -1)
			{
				SwipeID = touch.fingerId;
				StartPos = p;
			}
			else
			{
				if (touch.fingerId == SwipeID)
				{
					Vector2 Swipe = p - StartPos;
					if (touch.phase == TouchPhase.Moved && Swipe.magnitude > minMovement)
					{
						SwipeID = -1;
						// Tracking ends once the move passes minMovement even when the swipe is
						// mostly sideways, which plays nothing: a move of (30, 10) just clears
						// SwipeID.
						if (Mathf.Abs(Swipe.x) <= Mathf.Abs(Swipe.y))
						{
							if (Swipe.y > 0)
							{
								animation.Play("jump");
            					animation.PlayQueued("run");
							}
							else
							{
								animation.Play("slide");
            					animation.PlayQueued("run");
							}
						}
					}
					else
					{
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							SwipeID = -1;
						}
					}
				}
			}
		}
		
		// Raises the collider center to 0.9 while jumping; run and slide both keep it at the
		// origin.
		if (animation.IsPlaying("run")) 
			col.center = new Vector3(0F, 0F, 0F);
		else if (animation.IsPlaying("jump")) 
			col.center = new Vector3(0F, 0.9F, 0F);
		else if (animation.IsPlaying("slide")) 
			col.center = new Vector3(0F, 0F, 0F);
    }
	
	public virtual void  Die ()
	{
		// With the behaviour disabled, Update no longer runs, but the coroutine started next keeps
		// running.
		enabled = false;
		StartCoroutine(PlayDeath());
	}
	
	public virtual IEnumerator  PlayDeath ()
	{
		animation.Play("death");
		//wait for death to finish playing
		while (animation.isPlaying)
			yield return null;
		//score and stuff and then reload the main menu
		Road roadScript = (Road)Object.FindObjectOfType(typeof(Road));
		PlayerPrefs.SetInt("cur_score", roadScript.score);
		PlayerPrefs.SetInt("cur_coin", roadScript.coins);
		//set total coins too
		PlayerPrefs.SetInt("total_coin", roadScript.coins + PlayerPrefs.GetInt("total_coin", 0));
		//store the score in the first high score slot it beats
		for (int i = 0;i < 5;i++) {
			// Checks slots 0 to 4 in order and writes the score only into the first slot holding
			// less.
			if(PlayerPrefs.GetInt("high_score_" + i) < roadScript.score){
				PlayerPrefs.SetInt("high_score_" + i, roadScript.score);
				break;
			}
		}
		Application.LoadLevel("_menu");
		yield return null;
	}
}
