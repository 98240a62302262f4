/*
 * Runs one city level as a state machine held in the static gamestate. Start reads the level's
 * money target and time limit by scene name and begins the opening camera pan. Each Update then
 * moves through pan, intro animation, player control, receiving a donation and the level-over
 * success or failure branch, switching the six cameras and their audio as it goes. FixedUpdate
 * moves the character during player control and spawns nearby figures and donation labels from
 * QuettaData's tables, within a radius that Update scales with frame rate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;





public class BelvitoQuettaScript : MonoBehaviour
{


	/// <summary>
	/// These values are only compared for equality. The animator checks in Update, receiveLeftState
	/// and the collision handler move gamestate between them.
	/// </summary>
	public const int GAME_STATE_INITIALPAN=1000;
	public const int GAME_STATE_INITIALPANOVER=1001;
	public const int GAME_STATE_INITIALKHAN=1002;
	public const int GAME_STATE_INITIALKHANOVER=1003;
	public const int GAME_STATE_USERCONTROL=1004;
	public const int GAME_STATE_USERCONTROLOVER=1005;
	public const int GAME_STATE_RECEIVING_READY=1006;
	public const int GAME_STATE_RECEIVING1=1007;
	public const int GAME_STATE_LEVELOVERSTART=1008;
	public const int GAME_STATE_LEVELOVER=1009;
	public const int GAME_STATE_BYE_BYE=1010;
	public const int GAME_STATE_FAILED=1011;
	/// <summary>
	/// Scales accelerometer x, together with Variables.AccelerometerValue, into degrees of turn per
	/// physics step. speed is forward movement in units per second.
	/// </summary>
	const int rightLeftRotationFactor = 5;
	const float speed = 8f;
	GameObject targetText;

	public GoogleAnalyticsV3 ga;

	public bool paused;

	public GameObject testDonor;

	public Camera cam1;
	public Camera cam2;
	public Camera cam3;
	public Camera cam4;
	public Camera cam5;
	public Camera cam6;
	/// <summary>
	/// Holds spawned full figures in creation order, so the oldest one can be checked for removal
	/// first.
	/// </summary>
	Queue publicQueue;
	Queue dummyQueue;


	public GameObject belvito2;
	public GameObject truck2;
	public GameObject bundle;
	public Animator anim;
	GameObject currentDonor;

	/// <summary>
	/// Static, so one value is shared by every instance and outlives scene loads. Start resets it
	/// to the pan state.
	/// </summary>
	public static int gamestate;

	public  GameObject nowMoney;

	public 		int donationsReceived ;
	public 		int donationsTarget ;
	public 		int score;

	/// <summary>
	/// Splits the target among donors. Each full figure's label shows about target/5, and the spawn
	/// loop also uses this to space donations.
	/// </summary>
	int totaldonations=5;
	/// <summary>
	/// Stays 3 when the scene name matches none of the four cities in Start.
	/// </summary>
	int levelIndex=3;

	private float timeleft ;
	private int timeallowed;

	private float timePaused ;
	private float starttime;

	void Start()
	{
		ga.LogScreen(Application.loadedLevelName);
		Variables.CurrentLevel =Application.loadedLevel;
		publicQueue=new Queue();
		dummyQueue = new Queue ();
		if (Application.loadedLevelName == "InCity1_Quetta") {
			levelIndex=3;
		} else if (Application.loadedLevelName == "InCity1_Multan") {
			levelIndex=5;
		} else if (Application.loadedLevelName == "InCity1_Lahore") {
			levelIndex=7;
		} else if (Application.loadedLevelName == "InCity1_Islamabad") {
			levelIndex=10;
		}
		// Integer division to millions. If the table held 25000000, this gives 25, and the label
		// reads "Target: Rs.25 Million".
		donationsTarget = Constants.LevelTargetMoney [levelIndex]/(1000000);
		timeallowed = Constants.LevelTime [levelIndex];
		// Every camera is switched off first so that only cam1, the pan camera, renders at the
		// start.
		cam1.enabled = false;
		cam2.enabled = false;
		cam3.enabled = false;
		cam4.enabled = false;
		cam5.enabled = false;
		cam6.enabled = false;
		anim = GetComponent<Animator> ();
		// The character's animator stays off during the pan. The pan-over branch turns it on to
		// play the intro.
		anim.enabled = false;
		cam1.enabled = true;
		cam1.transform.FindChild ("Ambiance").GetComponent<AudioSource> ().Play ();
		gamestate = GAME_STATE_INITIALPAN;
		transform.position = new Vector3 (-54.797f, 0f, 58.45f);
		bundle.SetActive (false);
		GameObject.Find ("MoneyPanel").gameObject.transform.FindChild ("MoneyText").GetComponent<Text> ().text = "0";
		GameObject.Find ("ScoreText").GetComponent<Text> ().text = "0";
		GameObject.Find ("SpeedPanel").SetActive (false);
		GameObject.Find ("HUDCanvas 1").transform.FindChild ("TargetPanel").gameObject.SetActive (true);
		targetText = GameObject.Find ("TargetText");
		targetText.GetComponent<Text> ().text = "Target: Rs." + donationsTarget + " Million";
		// GameObject.Find returns only active objects, so both audio objects must be active when
		// Start runs.
		amb = GameObject.Find ("Ambiance").GetComponent<AudioSource> ();
		music = GameObject.Find ("bgmusic").GetComponent<AudioSource> ();
	}
	AudioSource amb;
	AudioSource music;

	/// <summary>
	/// These flags record which sources the pause stopped, so that on resume only those are played
	/// again.
	/// </summary>
	bool wasAmbPlaying;
	bool wasMusicPlaying;
	void Update()
	{
		Variables.tempScore = score;
		Variables.tempMoney = donationsReceived;

		if (paused) {
			if (amb.isPlaying) {
				wasAmbPlaying = true;
				amb.Pause ();
			}
			if (music.isPlaying) {
				wasMusicPlaying = true;
				music.Pause ();
			}

		} else {
			if (wasAmbPlaying) {
				amb.Play ();
				wasAmbPlaying = false;
			}
			if (wasMusicPlaying) {
				music.Play ();
				wasMusicPlaying = false;
			}
		}
		// The state chain below runs later in this same Update, so the matching transition branch
		// acts in this frame.
		if (Input.GetKey (KeyCode.F)) { 

			//skip pan + belvito animate
			if (gamestate == GAME_STATE_INITIALPAN) {
				gamestate = GAME_STATE_INITIALPANOVER;
			}
			if (gamestate == GAME_STATE_INITIALKHAN) {
				gamestate = GAME_STATE_INITIALKHANOVER;
			}
		}

		// The pan ends when cam1's animator reaches its final state.
		if (cam1.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("cam1transitionover") && gamestate == GAME_STATE_INITIALPAN) {
			gamestate=GAME_STATE_INITIALPANOVER;
		}
		// When cam5's closing animation finishes, rendering, listening and audio pass to cam6.
		if (cam5.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("lastAnimationState") && gamestate == GAME_STATE_LEVELOVER) {
			gamestate = GAME_STATE_BYE_BYE;
			cam5.enabled = false;
			cam5.gameObject.SetActive (false);
			cam6.gameObject.SetActive (true);
			cam6.enabled = true;
			cam6.GetComponent<AudioListener> ().enabled = true;
			cam6.GetComponent<AudioSource> ().Play ();

		}





//belvito tilt
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("DoneReceiving")) {
						// Keeps the yaw but clears pitch and roll. The LookAt calls in the
						// receiving states can tilt the character toward the donor.
						Vector3 newAngle = transform.eulerAngles;
						newAngle.x = 0.0f;
						newAngle.z = 0.0f;
						transform.eulerAngles = newAngle;
		}
		



//state change

		if(anim.GetCurrentAnimatorStateInfo(0).IsName ("belvito1animover") && gamestate==GAME_STATE_INITIALKHAN)
		{
			gamestate=GAME_STATE_INITIALKHANOVER;
		}

		// After the receive animation: step back 3 units along local z, return control, swap cam4
		// back to cam3, and destroy the donor object that owns nowMoney.
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("DoneReceiving")  && gamestate==GAME_STATE_RECEIVING1) {
			transform.Translate(0.0f,0.0f,-3.0f);
			anim.StopPlayback();
			gamestate=GAME_STATE_USERCONTROL;
			cam4.enabled=false;
			cam3.enabled=true;
			Destroy(nowMoney.transform.parent.gameObject);

		}

		// Exactly one branch runs per frame. Empty branches wait for the animator checks above or
		// for outside calls to change the state.
		if (gamestate == GAME_STATE_INITIALPAN) {} 
		else if (gamestate == GAME_STATE_INITIALPANOVER) {
			cam1.GetComponent<Animator> ().enabled = false;
			cam1.gameObject.SetActive (false);
			cam2.enabled = true;

			cam2.GetComponent<AudioListener> ().enabled = true;


			cam1.transform.FindChild ("Ambiance").GetComponent<AudioSource> ().Stop ();
			cam1.enabled = false;

			cam2.transform.FindChild ("Cheers").GetComponent<AudioSource> ().Play ();

			anim.enabled = true;
			gamestate = GAME_STATE_INITIALKHAN;
		} else if (gamestate == GAME_STATE_INITIALKHAN) 
		{}
		else if (gamestate == GAME_STATE_INITIALKHANOVER) {
			cam1.enabled = false;
			cam1.gameObject.SetActive (false);

			anim.enabled = true;

			// Layer -1 with normalized time 0 restarts the idle state from its beginning.
			anim.Play ("donothing",-1,0f);


			cam2.enabled = false;
			cam2.gameObject.SetActive (false);
			cam3.enabled = true;
			cam3.GetComponent<AudioListener> ().enabled = true;
			cam3.transform.FindChild ("bgmusic").GetComponent<AudioSource> ().Play ();
			cam1.transform.FindChild ("Ambiance").GetComponent<AudioSource> ().Stop ();
			gamestate = GAME_STATE_USERCONTROL;
			if (Application.loadedLevelName == "InCity1_Quetta") {
				showMessageBox ("The people of Quetta welcome Imran Belvito.");
			} else if (Application.loadedLevelName == "InCity1_Multan") {
				showMessageBox ("The people of Multan welcome Imran Belvito.");
			} else if (Application.loadedLevelName == "InCity1_Lahore") {
				showMessageBox ("The people of Lahore welcome Imran Belvito.");
			} else if (Application.loadedLevelName == "InCity1_Islamabad") {
				showMessageBox ("The people of Islamabad welcome Imran Belvito.");
			}
			showMessageBox ("Walk through the public to your next vehicle.");

			// Marks when control began. FixedUpdate measures the remaining time from here.
			starttime=Time.timeSinceLevelLoad;

		} else if (gamestate == GAME_STATE_USERCONTROL) {
			if (Input.GetKey (KeyCode.UpArrow)) {
				Vector3 p=transform.position;

				p.y=0f;
				transform.position=p;
			}
		} 
		else if(gamestate==GAME_STATE_USERCONTROLOVER)
		{}
		else if (gamestate == GAME_STATE_RECEIVING_READY) {
			// Reached through receiveLeftState. It switches to RECEIVING1 in the same frame, so
			// the sound, bundle and ReceiveLeft animation start only once per donation.
			cam4.transform.FindChild ("Collect").GetComponent<AudioSource> ().Play ();
			bundle.SetActive (true);
			nowMoney.SetActive (false);
						transform.LookAt (nowMoney.transform.parent.gameObject.transform.position);
						anim.Play ("ReceiveLeft");
						gamestate = GAME_STATE_RECEIVING1;
					
				} else if (gamestate == GAME_STATE_RECEIVING1) {
						
						// Repeats every frame until the DoneReceiving check above returns control.
						transform.LookAt (nowMoney.transform.parent.gameObject.transform.position);
						cam3.enabled = false;
			cam4.enabled = true;
			cam4.GetComponent<AudioListener>().enabled = true;
		}
		else if(gamestate==GAME_STATE_LEVELOVERSTART)
		{

			// Success needs at least the target. With a target of 25, a total of 25 passes and 24
			// fails.
			if(donationsReceived>=donationsTarget)

			{
			cam3.enabled=false;
			cam3.gameObject.SetActive(false);
			cam4.enabled=false;
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(true);
			cam5.GetComponent<AudioListener>().enabled=true;
			cam5.enabled=true;
			cam5.GetComponents<AudioSource>()[0].Play();
			cam5.GetComponent<Animator>().Play("QuettaCamera5AutoAnimation",-1,0f);
		
				donothing();
				// The end pose is fixed. With the collider and gravity off, physics cannot undo
				// the later 5-unit downward move.
				transform.position = new Vector3 (-26.029f, 0.842f, -31.378f);
				transform.rotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);

				transform.GetComponent<CapsuleCollider>().enabled=false;
				transform.GetComponent<Rigidbody>().useGravity=false;
				anim.enabled=false;
			showMessageBox ("Let's move to other cities.");

			belvito2.SetActive(true);
			transform.Translate(0.0f,-5.0f,0.0f);
			gamestate=GAME_STATE_LEVELOVER;
			}
			else
			{
				cam5.gameObject.SetActive(true);
				cam5.GetComponent<AudioListener>().enabled=true;
				cam5.enabled=true;
				// The second AudioSource on cam5 plays on failure; the success branch plays the
				// first.
				cam5.GetComponents<AudioSource>()[1].Play();
				showMessageBox("You failed to raise enough money for this level. Please try again.");
				gamestate = GAME_STATE_FAILED;
			}

		
			}
		else if(gamestate==GAME_STATE_LEVELOVER)
		{}
		else if (gamestate == GAME_STATE_FAILED) {
			// The scene load waits until Variables.giveControlsToPlayer is true. Until then this
			// branch does nothing each frame.
			if (Variables.giveControlsToPlayer) {
				Application.LoadLevel ("LevelFail");
			}
		} else if (gamestate == GAME_STATE_BYE_BYE) {
			// Each frame the truck moves 0.05 units along its local x, and the character rides
			// along as its child. The music volume drops 0.01 per frame, so from 1 it reaches 0
			// after 100 frames.
			truck2.transform.Translate(0.05f,0.0f,0.0f);
			transform.parent=truck2.transform;
			cam3.transform.FindChild ("bgmusic").GetComponent<AudioSource> ().volume -= 0.01f;
			if (Variables.giveControlsToPlayer) {
				int levelNo=-5;
				if (Application.loadedLevelName == "InCity1_Quetta") {
					levelNo=6;
				} else if (Application.loadedLevelName == "InCity1_Multan") {
					levelNo=11;
				} else if (Application.loadedLevelName == "InCity1_Lahore") {
					levelNo=14;
				} else if (Application.loadedLevelName == "InCity1_Islamabad") {
					levelNo=20;
				}
				// A score slot is replaced only by a higher score, so it keeps the best result for
				// that city.
				if(Variables.scoreFLevels[levelNo]<score)
				{
					Variables.scoreFLevels[levelNo]=score;
				}
				Application.LoadLevel ("LevelSuccess");
			}
		}

		 
//dummy replacer
	myFPS = 1.0f / Time.smoothDeltaTime;
	// The spawn radius moves by one step per frame. Above 60 fps it grows to at most 120, above 30
	// to at most 80, above 15 it shrinks to no less than 6, and otherwise to no less than 2. At 45
	// fps a radius of 100 stays at 100.
	if(myFPS>60)
	{
		if(QuettaData.dummydistance <120)
		{
			QuettaData.dummydistance++;
		}
	}
	else if(myFPS>30)
	{
		if(QuettaData.dummydistance <80)
		{
			QuettaData.dummydistance++;
		}
	}
	else if(myFPS>15)
	{
		if(QuettaData.dummydistance>6)
		{
			QuettaData.dummydistance--;
		}
	}
	else
		{
			if(QuettaData.dummydistance>2)
			{
				QuettaData.dummydistance--;
			}
		}
}
	float myFPS;

	void FixedUpdate()
	{
		
		//belvito walk
		if (gamestate == GAME_STATE_USERCONTROL) { 

		// For example, 120 seconds allowed and 30 seconds elapsed since control began leaves 90.
		timeleft = timeallowed-(Time.timeSinceLevelLoad - starttime);


		// Hiding the bundle every control step means it is visible only during the receiving
		// states.
		bundle.SetActive(false);

			if (Variables.giveControlsToPlayer) {
				// Moves forward along the character's facing. In FixedUpdate, Time.deltaTime is
				// the fixed step, so at 0.02 s each step covers 0.16 units. Forcing y to 0 keeps
				// the character on the ground plane. walk is restarted only when it is not already
				// playing, because walkit rewinds it.
				if (Input.GetKey (KeyCode.UpArrow)) {
					transform.Translate (0.0f, 0.0f, speed * Time.deltaTime);
					Vector3 p = transform.position;
					p.y = 0f;
					transform.position = p;
					if(! anim.GetCurrentAnimatorStateInfo(0).IsName("walk"))
					{
					    walkit();	
									
					}
				}
				if (Input.GetKeyDown (KeyCode.UpArrow)) {
					walkit ();
				}
				// The character goes idle only when there is neither the key nor any touch.
				if (!Input.GetKey (KeyCode.UpArrow) && Input.touchCount == 0 && anim.GetCurrentAnimatorStateInfo(0).IsName("walk")) {
					donothing ();
					
				}
				if (Input.GetKey (KeyCode.RightArrow)) {
					// Each arrow key turns the character 2 degrees per physics step.
					transform.Rotate (0.0f, 2.0f, 0.0f);
				}
				if (Input.GetKey (KeyCode.LeftArrow)) {
					transform.Rotate (0.0f, -2.0f, 0.0f);
				}

				//touch
				for (int i = 0; i < Input.touchCount; ++i) {

					// Each touch is handled on its own, so two held touches move the character
					// twice as far per step.
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						walkit ();
					}
					
					if (Input.GetTouch (i).phase == TouchPhase.Stationary || Input.GetTouch (i).phase == TouchPhase.Moved) {


						transform.Translate (0.0f, 0.0f, speed * Time.deltaTime);
						Vector3 p = transform.position;
						p.y = 0f;
						transform.position = p;
						if(!anim.GetCurrentAnimatorStateInfo(0).IsName("walk"))
						{
						    walkit();				
						}

					} else if (Input.GetTouch (i).phase == TouchPhase.Ended) {
						donothing ();
					}
				}
				

				//accelerometer
				transform.Rotate (0.0f, Input.acceleration.x * rightLeftRotationFactor*Variables.AccelerometerValue, 0.0f);

			}

		}
		
		//public door spawner
	
		for(int i =0;i<QuettaData.maxppl;i++)
	{
		GameObject ng=null;
		// Within the radius, a point spawns its full figure once, guarded by created[i], and
		// queues it.
		if (Vector3.Distance(transform.position, QuettaData.locationz [i]) < QuettaData.dummydistance) {
			if (!QuettaData.created [i]) {	
					

				ng = (GameObject)Instantiate (Resources.Load (QuettaData.names [i], typeof(GameObject)), QuettaData.locationz [i], belvito2.transform.rotation);
				publicQueue.Enqueue (ng);
				QuettaData.created [i] = true;
				//delete old

				if (Vector3.Distance (((GameObject)publicQueue.Peek ()).transform.position, transform.position) > QuettaData.dummydistance) {
					GameObject oldest = (GameObject)publicQueue.Dequeue ();
					Destroy (oldest);

				}
					
			}
		} 
		
		else if (Vector3.Distance (transform.position, QuettaData.locationz [i]) < (60f) && !QuettaData.dummycreated [i]) {
			string se="dummies/"+QuettaData.names[i]+"x";
			ng = (GameObject)Instantiate (Resources.Load (se, typeof(GameObject)), QuettaData.locationz [i], belvito2.transform.rotation);
				ng.transform.Translate(0.0f, 1.0f, 0.0f);
				QuettaData.dummycreated [i] = true;
			}

			// A donation is attached only to a figure spawned this step, at point indices that are
			// multiples of ceil(maxppl/(totaldonations+1)). With 60 points that step is 10.
			// Donations stop once receipts reach 1.4 times the target, for example 35 when the
			// target is 25.
			if(ng!=null && (i%Mathf.Ceil(QuettaData.maxppl/(totaldonations+1))==0f) && donationsReceived<donationsTarget*1.4f)
		{
			GameObject dummyDonate=Instantiate(Resources.Load ("Donation", typeof(GameObject))  ,ng.transform.position,ng.transform.rotation) as GameObject;
		 // Integer Random.Range excludes its upper bound. With a target of 25, the label is 5 +
		 // Range(0,1), which is always "5 million". Dummies, loaded from paths ending in x, get a
		 // generic label instead.
		 if (!ng.name.EndsWith ("x(Clone)")) {
				dummyDonate.transform.FindChild ("LabelDad").transform.FindChild ("DonationLabel").GetComponent<TextMesh> ().text = "" + (donationsTarget / totaldonations + Random.Range (0, donationsTarget / totaldonations / 3)) + " million";
			} else {
				dummyDonate.transform.FindChild ("LabelDad").transform.FindChild ("DonationLabel").GetComponent<TextMesh> ().text = "Donation!";
				dummyDonate.transform.Translate(0.0f, -1.0f, 0.0f);
			}

		// Parenting makes the label move with its figure and be destroyed along with it.
		dummyDonate.transform.parent=ng.transform;
		dummyDonate.transform.localPosition=new Vector3(0.858f,0.0f,-0.261f);
	

		}
		}
		

	}

	/// <summary>
	/// Restarts the state from time zero, which is why the walking code checks the current state
	/// before calling it.
	/// </summary>
	void walkit()
	{
			anim.Play("walk",-1,0f);
	}
	void donothing()
	{
			anim.Play("donothing",-1,0f);
	}

	/// <summary>
	/// Only records the donor and the state; the next Update starts the receive sequence.
	/// </summary>
	public void receiveLeftState(GameObject cdonor)
	{
		currentDonor = cdonor;
		gamestate = GAME_STATE_RECEIVING_READY;

	}



	void OnCollisionEnter(Collision cc)
	{
		// The finish collider ends the level only during player control, so touching it while
		// receiving has no effect.
		if (cc.gameObject.name == "lastCollider" && gamestate == GAME_STATE_USERCONTROL)
				{
				gamestate = GAME_STATE_LEVELOVERSTART;
		}
	}
	
	public void OnApplicationPause (bool pauseStatus)
	{
		
		// Update reads this flag to pause the audio sources and later resume them.
		paused = pauseStatus;
	}
	void OnTriggerEnter(Collider other)
	{


		if(other.name=="IntroduceDonors")
		{
			
		  showMessageBox ("Collect donations from donors while you walk.");
		   // This destroys the collider component, not its GameObject, so the trigger cannot fire
		   // a second time.
		   Destroy (other);

		}
		
		
		
	}
	public void showMessageBox(string s)
	{
		BubbleMessageController.showMessage (s);

	}


}
