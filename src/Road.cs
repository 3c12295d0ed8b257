/*
 * Runs an endless forward run. Awake fills fixed pools of road segments, coins and railings, and
 * FixedUpdate moves them in turn just ahead of the camera. Update drives this object forward by
 * speed and phone tilt, adds to the score and writes stats to PlayerPrefs. Once stopGame is set,
 * it stops all audio, tips and sinks the object, slows it to zero and loads level 4.
 * startPositionValue is shared: it is the next spawn z in FixedUpdate and the basis of the stored
 * distance in Update.
 */
using UnityEngine;
using System.Collections;
 
public class Road : MonoBehaviour {

	public Transform roadPath;
	public Transform surrouding1;
	public Transform rotatingCoin;
	public int startPositionValue;
	public float speed=100;
	private float min_speed=100;
	/// <summary>
	/// Forty one-unit segments reused in turn through currentRoad.
	/// </summary>
	[HideInInspector] public Transform[] roadPaths=new Transform[40];
	[HideInInspector] public Transform[] rotatingCoins=new Transform[50];
	/// <summary>
	/// Four railings ten units apart cover the same 40 units as the road pool.
	/// </summary>
	[HideInInspector] public Transform[] railingPaths=new Transform[4];
	[HideInInspector] public Transform[] roadSurrounding=new Transform[2];
	public int currentRoad=0;
	[HideInInspector] public int railingPos=0;
	[HideInInspector] public int roadSurroundingPos=0;
	public int coinPos=0;
	/// <summary>
	/// 1 while the first touch is held, 0 once it ends or no finger is down.
	/// </summary>
	public int touchStart=0;
	/// <summary>
	/// Countdown of spawn steps before another coin run may be placed.
	/// </summary>
	public int showCoins=0;
	public int score=0;
	public int coins=0;
	[HideInInspector] public bool stopGame=false;
	[HideInInspector] public bool startGame=false;
	/// <summary>
	/// Lateral x range [min, max] that tilt steering may not push past.
	/// </summary>
	public float[] maxPos=new float[2];
	 public AudioClip monsterSound;
	/// <summary>
	/// Filled once in Awake, so only sources that exist at that moment are stopped at game over.
	/// </summary>
	private AudioSource[] allAudioSources;
	private Transform from;
	private Transform to;
	public GameObject[] PlayerPrefabs;
	public GameObject AudObj;
	public Light dayLight;
	public Material rainMaterial;
	public Material dayMaterial;
	public Material overcastMaterial;
	public Color sunsetColor;
	public GameObject rain;
	public GameObject monster;
	public GameObject sceneSurroundings;
	public GameObject fire;
	public GameObject horrorTree;
	public GameObject zombieGirl;
	public GameObject disableZombie;
	public int gameCounts;
	
	

	public void Awake () {
		gameCounts = PlayerPrefs.GetInt("TotalGames");

		// Add all audio sources to an array, We shall call it upon gameover; Stops all audio play.
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

		// Segments start at z 0 to 39; the counter is then reset so FixedUpdate begins placing
		// from z 0.
		for(int i=0;i<roadPaths.Length;i++)
		{
			roadPaths[i]=(Transform)Instantiate(roadPath,new Vector3(0,0,startPositionValue),Quaternion.identity);
			startPositionValue +=1;
		}
		startPositionValue=0;
		for(int j=0;j<rotatingCoins.Length;j++)
		{
			// Coins wait at the origin until FixedUpdate places a run.
			rotatingCoins[j]=(Transform)Instantiate(rotatingCoin,new Vector3(0,0,0),Quaternion.identity);
			startPositionValue +=1;
		}
		startPositionValue=0;
		for(int k=0;k<roadSurrounding.Length;k++)
		{
			startPositionValue +=1;
		}
		startPositionValue=0;
		for(int p=0;p<railingPaths.Length;p++)
		{
			// Railings start at z 0, 10, 20 and 30.
			railingPaths[p]=(Transform)Instantiate(surrouding1,new Vector3(1.146718f,0.8252627f,startPositionValue),Quaternion.identity);
			startPositionValue +=10;
		}
		startPositionValue=0;
		
		
		Resources.UnloadUnusedAssets ();
		Time.timeScale=1;
		
		StartCoroutine(StartCamera());
		
		
		
	}
	
	
	
	/// <summary>
	/// Camera intro: detaches the camera, sets it at a fixed pose facing back at the player, and
	/// follows it until the player's z reaches 8. It then parents the camera to this object and
	/// eases it to local offset (0, 1, -0.6) with a 15 degree pitch.
	/// </summary>
	public  IEnumerator StartCamera()
	{
		
		Transform tr=Camera.main.transform;
		// The saved "cur_player" index, default 0, must lie within PlayerPrefabs.
		Transform player=PlayerPrefabs[PlayerPrefs.GetInt("cur_player",0)].transform;
		
		player.gameObject.SetActive(true);
		
		tr.parent=null;
		
		yield return 0;
		
		tr.position=new Vector3(0.2F, 0.9f, 6);
		tr.rotation=Quaternion.Euler(15, 180, 0);
		
		while(player.transform.position.z<8)
		{
			yield return 0;
			
			tr.LookAt(player);
			
			
			
			
			
		}
		tr.parent=transform;
		// Each frame closes deltaTime of the remaining gap, about 1.7% at 60 fps. The loop ends
		// within 0.2 units, then both pose values are snapped exactly.
		while((tr.localPosition-new Vector3(0, 1, (-0.6F))).magnitude>0.2F)
		{
			tr.localPosition=Vector3.Lerp(tr.localPosition,new Vector3(0, 1, -0.6F),Time.deltaTime*1);
			
			
			tr.rotation=Quaternion.Lerp(tr.rotation,Quaternion.Euler(15, 0, 0),Time.deltaTime*1);
			
			
			
			
			yield return 0;
		}
		
		tr.localPosition=new Vector3(0, 1, -0.6F);
		
		tr.rotation=Quaternion.Euler(15, 0, 0);
		
	}
	
	
	
	
	
	
	
	
	
	public void Start () {
		
		startGame=true;
		gameCounts++;
		PlayerPrefs.SetInt("TotalGames", gameCounts);
		Debug.Log("Games played: " + gameCounts);
		
		AudObj=GameObject.Find("AudioStore");
		// Needs an object named AudioStore in the scene.
		AudObj.SendMessage("SetVolume", GameSetting.sndVolume);
		AudObj.SendMessage ("playSound", "monstersound");
		
		Destroy(sceneSurroundings, 4);
		Destroy(monster, 5);
		
		
		
		
		
		
		
		//We need to fimd the user Settings from Prefs and apply them
		if(PlayerPrefs.GetString("Easy") == "On")
		{
			fire.SetActive(false);
		}
		
		
		if(PlayerPrefs.GetString("Medium") == "On")
		{
			Debug.Log("Medium difficulty");
		}
		
		if(PlayerPrefs.GetString("Hard") == "On")
		{
			disableZombie.SetActive(false);
			horrorTree.SetActive(true);
			zombieGirl.SetActive(true);
		}
		
		
		if(PlayerPrefs.GetString("Rain") == "On")
		{
			Camera.main.GetComponent<Skybox>().material = rainMaterial;
			AudObj.SendMessage ("playSound", "thunderRain");
			rain.gameObject.SetActive(true);
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER",true);
		}
		if(PlayerPrefs.GetString("Day") == "On")
		{
			Camera.main.GetComponent<Skybox>().material = dayMaterial;
			dayLight.intensity = 0.7f;
		}
		// Checked after Rain and Day, so if several are On, this skybox wins.
		if(PlayerPrefs.GetString("Sunset") == "On")
		{
			RenderSettings.ambientLight = sunsetColor;
			Camera.main.GetComponent<Skybox>().material= overcastMaterial;
		}
	}

	public void FixedUpdate()
	{
		if(!stopGame && startGame)
		{
			// Keeps the spawn point under 30 units ahead of the camera, placing one unit per fixed
			// step while it lags.
			if(startPositionValue - Camera.main.transform.position.z<30)
			{
				if(showCoins>0)
					showCoins--;
				else if(showCoins==0 && Random.value>0.5f)
				{
					
					// When the countdown hits 0, a 50% chance places 10 to 14 coins at one random
					// x, one per unit of z. The countdown then becomes that count plus 25 to 29;
					// e.g. 12 coins plus 27 leaves 39 steps.
					showCoins=Random.Range(10,15);
					
					
					
					float cpos=Random.Range(-0.3f,1.23f);
					for (int i=0; i<showCoins; i++) {
				
				
				
						rotatingCoins[coinPos].transform.localPosition=new Vector3(cpos, 0.2f, startPositionValue+i);
				
				
				
						if(coinPos>=rotatingCoins.Length-1)coinPos=0;
						else coinPos++;
					}
			
			
					showCoins+=Random.Range(25, 30);
				}
			
			
			
			
			
			
			
			
			
			
			
			// Main Roat Create
			
			roadPaths[currentRoad].transform.position=new Vector3(0,0,startPositionValue);
			// The segment moved is the one at startPositionValue minus 40. Since the spawn point
			// stays under 30 ahead, that segment is more than 10 units behind the camera.
			if(currentRoad>=roadPaths.Length-1)
				currentRoad=0;
			else 
				currentRoad++;
			
			
			
			
			
			// A railing only every tenth unit, taking the one 40 units back.
			if(startPositionValue%10==0)
			{
				
				railingPaths[railingPos].transform.position=new Vector3(1.146718f,0.8252627f,startPositionValue);
				if(railingPos>=railingPaths.Length-1)
					railingPos=0;
				else 
					railingPos++;
			}
			
			startPositionValue +=1;
			}
			
			// The touch sound plays on both touch start and touch end.
			if(Input.touchCount>0)
			{
				if (Input.touches [0].phase == TouchPhase.Began) 
				{
					this.audio.Play();
					touchStart=1;
					
				} 
				else if(Input.touches [0].phase == TouchPhase.Ended)
				{
					
					this.audio.Play();
					touchStart=0;
				}
			}
			else
				touchStart=0;






			// Escape, which is also the Android back key, returns to the menu.
			if(Input.GetKey(KeyCode.Escape))
				Application.LoadLevel("_menu");






		}	
		
		
	}
	public void OnGUI () {
		
	
		
		
	}
	
/// <summary>
/// Count of 10000-point marks already rewarded with more speed.
/// </summary>
int scoreSteps=0;
	public void Update()
	{
		// Adds 10 speed for each new 10000 points while speed is at most 230, so it tops out at
		// 240.
		if(score/10000>scoreSteps)
		{
			scoreSteps=score/10000;
			if(speed<=230)
				speed+=10;
		}
		
		if(!stopGame && startGame && Time.timeScale>0)
			score=(int)(score+speed/40);
		
		GameSetting.curScore=score;
		GameSetting.curCoin=coins;
		
		// Stats are rewritten every frame, including after the game stops.
		PlayerPrefs.SetInt("Distance",startPositionValue*2);
		
		if(PlayerPrefs.GetInt("LongestDistance")<startPositionValue*2)
			PlayerPrefs.SetInt("LongestDistance",startPositionValue*2);
		
		PlayerPrefs.SetInt("LastScore",score);
		
		
		
		
		if(PlayerPrefs.GetInt("HighScore")<score)
			PlayerPrefs.SetInt("HighScore",score);
		
		if(!stopGame && startGame)
		{
			// The x-acceleration is doubled, so 0.5 gives a tilt of 1.
			float tilt=Input.acceleration.x/0.5f;
			
			// Within bounds, tilt steers and the object moves 3 forward. Past a bound, steering is
			// allowed only back toward the range, else forward only. At speed 100 that is 3 units
			// per second along local z.
			if(this.gameObject.transform.position.x>=maxPos[0] && this.gameObject.transform.position.x<=maxPos[1])
				this.gameObject.transform.Translate(new Vector3(tilt*5,0,3) * speed * Time.deltaTime/100); 
			else if(this.gameObject.transform.position.x<maxPos[0] && tilt>0)
				this.gameObject.transform.Translate(new Vector3(tilt*5,0,3)* speed * Time.deltaTime/100); 
			else if(this.gameObject.transform.position.x>maxPos[1] && tilt<0)
				this.gameObject.transform.Translate(new Vector3(tilt*5,0,3)* speed * Time.deltaTime/100); 
			else 
				this.gameObject.transform.Translate(new Vector3(0,0,3)* speed * Time.deltaTime/100); 
		}
		else if(stopGame)
		{

			// Runs once, on the first frame after stopGame: silences every source, replays this
			// one's clip once, and nudges the camera 0.5 forward.
			if(startGame)
			{
				
				foreach (AudioSource audio in allAudioSources) 
				{
					audio.Stop();
					
				}
				
				Debug.Log(startGame);
				
				this.audio.Stop();
				this.audio.loop=false;
				
				this.audio.Play();
				
				
				
				Vector3 q=Camera.main.transform.position;
				
				q.z+=0.5F;
				
				Camera.main.transform.position=q;
				
				startGame=false;
				
			}
			
			Debug.Log(this.transform.rotation.z);
			
			// Compares the quaternion's z component, not an angle. For a rotation about z alone,
			// 0.52 is about 63 degrees.
			if(this.transform.rotation.z<=0.52F)
			{
				this.transform.Rotate(0,0,Time.deltaTime*30);
				
				Vector3 p=this.transform.position;
				
				p.y-=Time.deltaTime*0.15F;
				
				this.transform.position=p;
				
				Vector3 p1=this.transform.position;
				p1.x=0;
				
				this.transform.position=p1;
				
			}
			
			// Speed drops 10 per frame. From 100 it reaches 0 after ten frames, and the next frame
			// saves the scores and loads the level.
			if(speed>=10)
				speed-=10;
			else
				
			{
				speed=0;
				
				//Current score
				
				
				PlayerPrefs.SetInt("Last Score", score);
				
				//High score
				
				if(PlayerPrefs.GetInt("High Score")<score)
					PlayerPrefs.SetInt("High Score", score);

				Application.LoadLevel(4);

			}
			
			
			
			
			
			
			
			this.gameObject.transform.Translate(new Vector3(0,0,3) * speed * Time.deltaTime/100); 
		}
	}
	
}
