/*
 * Runs a timed floor-building level. Start queues message 16, which takes control from the player.
 * From the second Update on, each frame with control counts the clock down from phase2LevelTime[7]
 * and shows it; at 00:00 it plays the timeout sound and queues the out-of-time message, and once
 * that message is dismissed, loadLevel(0) opens LevelFail. The build button's buildFloor switches
 * cameras and shows floor6. When floor6's animation ends, its parts are reshaped and
 * finishedFloor6 is shown; when that one ends, the level counters advance and loadLevel(1) adds
 * the time bonus, keeps the best score in scoreBLevels[10] and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//Floor3_2_3
//Master Class
public class GameControllerP2S8_3: MonoBehaviour
{

    //UI Elements
    public GameObject buildCanvas;
    public GameObject hudCanvas;
    public Text time;
	public Text money;
    public Text score;

    //floor plane to be Built
    public GameObject floor6;
    public GameObject finishedFloor6;

    public GameObject mainCam; //Main Camera
    public GameObject secCam; //Second Camera

    public GameObject cubeTransform; //Transforms the Unfinishedfloor at the end of the assembly animation
    public GameObject columnsTransform;
    public GameObject finsihedFloorTransform;
    public GameObject[] removableObjects;
    private bool destroyedExtraVehices;
    private float playTime;
    private bool levelRestart;
    private float pauseTime;
    private float mins;
    private float secs;
    private float previousSecs;
    private int scoreGiven;
    private bool messageShown;
    private AudioSource[] aud;
    private bool levelUp;
    private int slowFRCount;
    void Start()
    {
        Application.targetFrameRate = 30;
        //VARIABLE CURRENTLEVEL HERE
        Variables.CurrentLevel = Application.loadedLevel;
        //VARIABLE Phase 1 Over...SET TOTRUE WHEN PHASE 1 IS OVER SINCE IN PHASE 1 GAMECONTROLLER IS NOT USED AND THIS VARIABLE IS 
        Variables.phase1Over = true;

        Variables.tempScore = 0;
        hudCanvas.SetActive(true);
        // hudCanvas is switched on only for these lookups, because GameObject.Find returns active
        // objects only; the clock and score texts must carry exactly these names.
        time = UnityEngine.GameObject.Find("ClockText").GetComponent<Text>();

        score = UnityEngine.GameObject.Find("ScoreText").GetComponent<Text>();
        hudCanvas.SetActive(false);
        // aud[0] plays on completion and aud[1] on time out, so this object needs at least two
        // AudioSource components.
        aud = gameObject.GetComponents<AudioSource>();
		BubbleMessageController.showMessage (Constants.messages [16]);

    }

    void Update()
    {
        // 1 / smoothDeltaTime is the smoothed frames per second. More than SlowFRCountThreshold
        // frames in a row under 20 fps, counted only while the player has control, destroy every
        // removableObjects entry once. Any frame at 20 fps or more resets the count.
        if (Variables.giveControlsToPlayer && !destroyedExtraVehices)
        {
            if ((1.0f / Time.smoothDeltaTime) < 20)
            {
                slowFRCount++;
                if (slowFRCount > Constants.SlowFRCountThreshold)
                {
                    foreach (GameObject toDestroy in removableObjects)
                    {
                        Destroy(toDestroy);
                    }
                    destroyedExtraVehices = true;
                }
            }
            else
            {
                slowFRCount = 0;
            }
        }
        // messageShown is set at the end of every Update, so this block first runs on the second
        // frame. levelUp freezes the clock, which leaves mins and secs at the values loadLevel(1)
        // scores.
        if (Variables.giveControlsToPlayer && messageShown && !levelUp)
        {
            hudCanvas.SetActive(true);
            if (playTime == 0)
            {
                playTime = Time.time;
            }

            if (pauseTime != 0)
            {
                float reducedTime = Time.time - pauseTime;
                playTime += reducedTime;
                pauseTime = 0;
                hudCanvas.SetActive(false);
            }
				
			// Remaining time is 300 minus the time elapsed. With 10.4 s elapsed, 289.6 remains:
			// secs = floor(289.6 % 60) = 49 and mins = floor(4.83) = 4, shown as 04:49. Below zero
			// both values floor to −1, and mins is then clamped to 0.
			secs = Mathf.Floor ((Constants.phase2LevelTime [7] - (Time.time - playTime)) % 60);
			mins = Mathf.Floor ((Constants.phase2LevelTime [7] - (Time.time - playTime)) / 60);
			if (mins < 0) {
				mins = 0;
			}
            if (previousSecs == 0)
            {
                previousSecs = secs;
            }
            // Each change of the shown seconds after the first reading adds baseScorePhase2, at
            // most five times.
            if (previousSecs != secs && scoreGiven < 5)
            {
                Variables.tempScore += Constants.baseScorePhase2;
                previousSecs = secs;
                scoreGiven++;
            }
            time.text = string.Format("{0:00}:{1:00}", mins, secs);
			Variables.tempTime = string.Format ("{0:00}:{1:00}", mins, secs);
            // This becomes true as soon as less than one second remains, when the clock shows
            // 00:00.
            if (mins <= 0 && secs <= 0 && hudCanvas.activeSelf)
            {
                if (!aud[1].isPlaying)
                {
                    aud[1].Play();
                }
                levelRestart = true;
                playTime = 0;
				BubbleMessageController.showMessage (Constants.messages [8]);
                Variables.giveControlsToPlayer = false;
            }
        }
            
            messageShown = true;

        // Runs on the frame the player dismisses the out-of-time message and control returns.
        // Taking control away again here keeps the countdown block idle during loadLevel's
        // three-second wait.
        if (levelRestart && Variables.giveControlsToPlayer)
        {
            Variables.giveControlsToPlayer = false;
            WaitScript.showWait();
            StartCoroutine(loadLevel(0));
        }

        //Disable floor6's (unfinished floor) animator after the animation has ended and change its transform to match the combined column volume
        if (floor6.activeSelf)
        {
            // Once floor6's animator is in AnimationOver, the animator is switched off. Children
            // named Cube take cubeTransform's local position and scale, and the first child named
            // Columns takes columnsTransform's. The loop stops at that Columns child, so only Cube
            // children that come before it in GetComponentsInChildren's order are moved.
            if (floor6.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver"))
            {
                Transform[] allChildren = floor6.GetComponentsInChildren<Transform>(true);
                //Disable animator
                floor6.GetComponent<Animator>().enabled = false;
                //Change transforms
                foreach (Transform child in allChildren)
                {
                    if (child.gameObject.name == "Cube")
                    {
                        child.gameObject.transform.localPosition = cubeTransform.transform.localPosition;
                        child.gameObject.transform.localScale = cubeTransform.transform.localScale;
                    }
                    else if (child.gameObject.name == "Columns")
                    {
                        child.gameObject.SetActive(true);
                        child.gameObject.transform.localPosition = columnsTransform.transform.localPosition;
                        child.gameObject.transform.localScale = columnsTransform.transform.localScale;
                        break;
                    }
                }

                finishedFloor6.SetActive(true);
            }
        }

        //change scene on animation finish
        if (!levelUp)
        {
            if (finishedFloor6.activeSelf)
            {
                if (finishedFloor6.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimationOver"))
                {
                    // levelUp makes this run once. CurrentLevel advances here, and
                    // Total_Levels_Played is raised to it if lower, before loadLevel's
                    // three-second wait.
                    levelUp = true;
                    finishedFloor6.gameObject.transform.localScale = finsihedFloorTransform.transform.localScale;

                    if (!aud[0].isPlaying)
                    {
                        aud[0].Play();
                    }

                    WaitScript.showWait();

                    Variables.CurrentLevel++;
                    if (Variables.CurrentLevel > Variables.Total_Levels_Played)
                    {
                        Variables.Total_Levels_Played = Variables.CurrentLevel;
                    }

                    StartCoroutine(loadLevel(1));
                }
            }
        }
        score.text = Variables.tempScore.ToString();

    }

    //Button Events


    //Call this function to build the Floor Plane and animations
    public void buildFloor()
    {
        //Disable the previous layout and enable the floor plane and change the camera variables
        hudCanvas.SetActive(false);
        buildCanvas.SetActive(false);
        floor6.SetActive(true);
        mainCam.SetActive(false);
        secCam.SetActive(true);
    }


    //Loads the next scene after the animation has ended, or the fail scene
    IEnumerator loadLevel(int level)
    {
        yield return new WaitForSeconds(3.0f);
        if (level == 1)
        {
            // The time bonus comes from the last clock shown: 20 per minute and 10 per second
            // left, so 02:15 gives 40 + 150 = 190. The new total replaces scoreBLevels[10] only if
            // it is higher, and CheckHighScore then saves.
            Variables.tempScore += (int)mins * 20 + (int)secs * 10;
            Debug.Log(Variables.tempScore);
            if (Variables.tempScore > Variables.scoreBLevels[10])
            {
                Variables.scoreBLevels[10] = Variables.tempScore;
            }
            Variables.CheckHighScore();
            Application.LoadLevel(Application.loadedLevel + 1);
        }

        else
        {
            Application.LoadLevel("LevelFail");
        }
    }
}
