/*
 * Runs one driving level. Awake fixes the level number and truck height from the scene name and
 * resets per-level stats. Start places donor billboards and sets up the level-one camera and the
 * target text. Update then runs the countdown, refreshes the HUD, moves the truck while the
 * accelerator is held and turns it round when it heads back the way it came. UI buttons call the
 * public methods, which set shared flags in Variables, pause or resume through the time scale, go
 * home or reload the scene. Level number, clock, money, score and the fail flag live in static
 * Variables, so other scripts share them.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameControls : MonoBehaviour
{
    private const int GAME_STATE_STARTING=100;
    private const int GAME_STATE_STARTING2=102;
    private const int GAME_STATE_STARTED=103;
    private const int GAME_STATE_WALKING=104;
    private const int GAME_STATE_DRIVING=105;

    public GameObject HUDCanvas;
    public GameObject PauseMenuCanvas;
    public GameObject HUDMoneyText;
    public GameObject HUDTimeText;
    public GameObject HUDScoreText;
    public GameObject TRUCK;
    public GameObject BelvitoFrontCamera;
    public GameObject BelvitoBody;
    public GameObject StartCamera;
    public GameObject StartHost;
    /// <summary>
    /// Smoothed frame rate from the last Update, used to tune the camera's far clip distance.
    /// </summary>
    private float myFPS = 30;
    /// <summary>
    /// Far clip distance tuned on the level-one scene. It starts at 80 and stays roughly between 58
    /// and 500, because it only shrinks while above 60 and only grows while below 500.
    /// </summary>
    private float myClippingDistance = 80;
    
    /// <summary>
    /// Time.time when player control was last withheld, or 0 when no wait is being timed; Update
    /// adds the elapsed wait to LevelTimer so the wait does not use up the countdown.
    /// </summary>
    private float myPauseTimer;
    /// <summary>
    /// Only the level-one intro sequence reads this; Awake puts it in the starting state.
    /// </summary>
    private int gamestate;
    private Camera myOnlyCamera;
    /// <summary>
    /// Point that trails the truck, used to spot reversing: Update drags it toward the truck once
    /// they are more than 50 units apart and turns the truck round if they come within 10.
    /// </summary>
    private Vector3 origin;
    bool wrongway;
    private int mins;
    private int secs;
    /// <summary>
    /// Time.time when TimeUp ran; Update reloads the level only once three seconds have passed
    /// since then.
    /// </summary>
    private float failTime;
    private bool started;
    /// <summary>
    /// Captured once in Awake, so StopAllAudio reaches only the audio sources that exist at that
    /// moment.
    /// </summary>
    private AudioSource[] allAudioSources;
    private GameObject targetText;
    public GoogleAnalyticsV3 ga;
    // Use this for initialization
    void Start()
    {

        // Only the level-one scene gets the adaptive far clip plane; Update checks the same scene
        // name before it touches myOnlyCamera.
        if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
        {
            myOnlyCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            myOnlyCamera.farClipPlane = myClippingDistance;
        }
        // Reports the scene name to analytics as a screen view.
        ga.LogScreen(Application.loadedLevelName);
        // Starts origin 50 units behind the truck along world z, inside the 10 to 50 band where
        // Update neither drags it nor turns the truck.
        origin = GameObject.Find("pickup_truck").transform.position;
        origin.z -= 50;
        Application.targetFrameRate = 60;
        // Each marker tagged DonorsLeft gets two quads loaded from Resources at its position and
        // rotation.
        GameObject[] donor = GameObject.FindGameObjectsWithTag("DonorsLeft");

        for (int i = 0; i < donor.Length; i++)
        {
            GameObject f = (GameObject)Instantiate(Resources.Load("drivescene/QuadFlipped", typeof(GameObject)), donor[i].transform.position, donor[i].transform.rotation);
            GameObject p = (GameObject)Instantiate(Resources.Load("drivescene/PublicQuad", typeof(GameObject)), donor[i].transform.position, donor[i].transform.rotation);

            Vector3 scalef = f.transform.localScale;
            Vector3 scalep = p.transform.localScale;
            // The two quads are turned 90 degrees to either side of the marker so they face
            // opposite ways, then halved in size and lifted 0.7 units.
            f.transform.Rotate(0, 90, 0);
            p.transform.Rotate(0, -90, 0);
            scalef.x *= 0.5f;
            scalef.y *= 0.5f;
            scalef.z *= 0.5f;
            scalep.x *= 0.5f;
            scalep.y *= 0.5f;
            scalep.z *= 0.5f;
            f.transform.localScale = scalef;
            p.transform.localScale = scalep;
            f.transform.Translate(0, 0.7f, 0);
            p.transform.Translate(0, 0.7f, 0);
         }

        // Right-side markers get the same placement. Lifting before scaling gives the same result,
        // because a turn about Y keeps the local up axis vertical and Translate's distance ignores
        // scale.
        GameObject[] donor_right = GameObject.FindGameObjectsWithTag("DonorsRight");

        for (int i = 0; i < donor_right.Length; i++)
        {
            GameObject f = (GameObject)Instantiate(Resources.Load("drivescene/QuadFlipped", typeof(GameObject)), donor_right[i].transform.position, donor_right[i].transform.rotation);
            GameObject p = (GameObject)Instantiate(Resources.Load("drivescene/PublicQuad", typeof(GameObject)), donor_right[i].transform.position, donor_right[i].transform.rotation);

            f.transform.Rotate(0, 90, 0);
            p.transform.Rotate(0, -90, 0);
            f.transform.Translate(0, 0.7f, 0);
            p.transform.Translate(0, 0.7f, 0);
            
            Vector3 scalef = f.transform.localScale;
            Vector3 scalep = p.transform.localScale;
            scalef.x *= 0.5f;
            scalef.y *= 0.5f;
            scalef.z *= 0.5f;
            scalep.x *= 0.5f;
            scalep.y *= 0.5f;
            scalep.z *= 0.5f;
            f.transform.localScale= scalef;
            p.transform.localScale= scalep;
        }

        // The panel must be active first, because GameObject.Find only returns active objects and
        // could not locate TargetText otherwise.
        HUDCanvas.transform.FindChild("TargetPanel").gameObject.SetActive(true);
        targetText = GameObject.Find("TargetText");
        // Targets are indexed by level minus one and shown in millions; a target of 5,000,000
        // reads "Target: Rs.5 Million".
        targetText.GetComponent<Text>().text = "Target: Rs." + Constants.LevelTargetMoney[Variables.CurrentLevel - 1]/1000000 + " Million";
        myPauseTimer = 0;
    }

    /// <summary>
    /// Runs before any Start, so the level number and truck height are settled before Start or
    /// Update read them.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Variables.levelFailed = false;
        gamestate = GAME_STATE_STARTING;
        // Stats are loaded first and the per-level values are zeroed afterwards, so a reload
        // always begins with no money, score or clock.
        Variables.LoadStats();
        Variables.tempScore = 0;
        Variables.LevelMoney = 0;
        Variables.LevelTimer = 0;

        myPauseTimer = 0;
        started = true;
        // While PlayCount is 0, start at level 1 and count the play, so this branch is skipped
        // once PlayCount is nonzero.
        if (Variables.PlayCount == 0)
        {
            Variables.CurrentLevel = 1;
            Variables.PlayCount++;
        }
        if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
        {
            Variables.CurrentLevel = 1;
        }
        // The scene name sets the level number and truck height. The level-one scene sets only the
        // level, and unlisted scenes keep the stored CurrentLevel and truckHeight.
        if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level2")
        {
            Variables.CurrentLevel = 2;
            Variables.truckHeight = 0.5f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level3")
        {
            Variables.CurrentLevel = 3;
            Variables.truckHeight = 0.27f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level5")
        {
            Variables.CurrentLevel = 5;
            Variables.truckHeight = 0.27f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level7")
        {

            Variables.CurrentLevel = 7;
            Variables.truckHeight = 0.05f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level9")
        {
            Variables.CurrentLevel = 9;
            Variables.truckHeight = 0.05f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level10")
        {
            Variables.CurrentLevel = 10;
            Variables.truckHeight = 0.05f;
        }
        else if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level12")
        {
            Variables.CurrentLevel = 12;
            Variables.truckHeight = 0.05f;
        }
        else if (Application.loadedLevelName == "Phase2Scene1")
        {
            // Second-phase scenes map to levels 25 and 26, so every table indexed by level minus
            // one needs at least 26 entries.
            Variables.CurrentLevel = 25;
        }
        else if (Application.loadedLevelName == "Phase2Scene2")
        {
            Variables.CurrentLevel = 26;
        }

        Variables.SaveStats();
        Variables.LevelOnTime = Time.time;
        if (Variables.CurrentLevel == 1)
        {
            BubbleMessageController.showMessage("Hello " + Variables.playerName + "! I will guide you in the game.  Let's start!");
            BubbleMessageController.showMessage("Help Imran Belvito in his fundraising campaign to build Pakistan's second DalvoLia Memorial Cancer Hospital in Peshawar from the city of Karachi");
        }
        else if (Variables.CurrentLevel == 2)
        {
            BubbleMessageController.showMessage("Imran Belvito is on his fund-raising vehicle. ");
            BubbleMessageController.showMessage("Tilt your device right and left to turn. ");
            BubbleMessageController.showMessage("Touch anywhere on screen to speed up. ");
        }
        else if (Variables.CurrentLevel == 7)
        {
            BubbleMessageController.showMessage(" We are getting late for a fund raising gathering -- Hurry up! ");
        }
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

    }
    // Update is called once per frame
    void Update ()
    {
        // Reversing check. While the truck pulls away, origin follows 1 unit per frame and stays
        // about 50 behind; driving back toward it closes the gap. Example: origin at z 0 and truck
        // moving on to z 52 pulls origin to 1; if the truck then backs to z 10, the gap is 9 and
        // the truck is turned round.
        if(Vector3.Distance(origin, TRUCK.transform.position) > 50)
        {
            origin = Vector3.MoveTowards(origin, TRUCK.transform.position, 1);
        }
        else if (Vector3.Distance(origin, TRUCK.transform.position) < 10)
        {
            BubbleMessageController.showMessage("You were going wrong way! Your vehicle has been rotated.");
            // Turns the truck 180 degrees, sets origin 50 back along world z again and zeroes the
            // shared truck speed.
            TRUCK.transform.Rotate(0, 180, 0);
            origin = TRUCK.transform.position;
            origin.z -= 50;
            Variables.truckSpeed = 0;

        }

        // If no level number has been set, the scene's build index is used instead.
        if (Variables.CurrentLevel == 0)
        {
            Variables.CurrentLevel = Application.loadedLevel;
        }

        // While control is withheld, this records when the wait began and ends the frame early, so
        // the clock, HUD and driving all stand still.
        if(!Variables.giveControlsToPlayer)
        {
            if(myPauseTimer == 0)
            {
                myPauseTimer = Time.time;
            }
            return;
        }

        // The first frame with control starts the level clock.
        if (Variables.LevelTimer == 0)
        {
            Variables.LevelTimer = Time.time;
            myPauseTimer = 0;
        }

        // Moves the clock's start forward by the length of the wait. Example: clock started at 10
        // and control withheld from 40 to 50 gives a LevelTimer of 20, so the time left at 50
        // equals what was left at 40.
        if (myPauseTimer != 0)
        {
            float pauseTime = Time.time - myPauseTimer;
            Variables.LevelTimer += pauseTime;
            myPauseTimer = 0;
        }

        // Level-one intro. When control is given, the three starting states pass in a single
        // frame; then the start camera and host give way to the front camera and body, and the
        // walking state keeps this block from running again.
        if (Variables.CurrentLevel == 1)
        {
            if (gamestate == GAME_STATE_STARTING && Variables.giveControlsToPlayer)
            {
                gamestate = GAME_STATE_STARTING2;
            }
            if (gamestate == GAME_STATE_STARTING2 && Variables.giveControlsToPlayer)
            {
                gamestate = GAME_STATE_STARTED;
            }
            if (Variables.giveControlsToPlayer && gamestate == GAME_STATE_STARTED)
            {

                BelvitoFrontCamera.SetActive(true);
                StartCamera.SetActive(false);
                BelvitoBody.SetActive(true);
                Destroy(StartHost);
                Variables.LevelOnTime = Time.time;
                gamestate = GAME_STATE_WALKING;
            }
            else if (!Variables.giveControlsToPlayer)
            {
            }
        }
            // Time left is the level's limit minus the time elapsed, and the int casts truncate
            // toward zero. Example: 125.7 seconds left gives 2 minutes and 5 seconds, shown as
            // 02:05; 0.5 seconds left gives 0 and 0, which already counts as time up.
            secs = (int)((Constants.LevelTime[Variables.CurrentLevel - 1] - (Time.time - Variables.LevelTimer)) % 60);
            mins = (int)((Constants.LevelTime[Variables.CurrentLevel - 1] - (Time.time - Variables.LevelTimer)) / 60);
            // Level one has no time limit. On the first frame at zero, TimeUp runs and sets
            // levelFailed, so it is not called again; later frames reload the level once three
            // seconds have passed and control is given.
            if ((Variables.CurrentLevel > 1) && (secs <= 0) && (mins <= 0))
            {
                secs = 0;
                mins = 0;
                if (Variables.levelFailed)
                {
                    if (Variables.giveControlsToPlayer && Time.time > failTime + 3)
                    {
                        RestartLevel();
                    }

                }
                else
                {
                    TimeUp();
                }
            }

            // The HUD shows time as mm:ss and money in millions.
            HUDTimeText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", mins, secs);
            HUDMoneyText.GetComponent<Text>().text = "Rs. " + (Variables.LevelMoney / 1000000) + " Million";
            HUDScoreText.GetComponent<Text>().text = Variables.tempScore.ToString();

            // UI press and release events set and clear the accelerator flag through AcceleratorOn
            // and AcceleratorOff.
            if (Variables.AcceleratorClickCheck)
            {
                Accelerate();
            }
            else
            {

            }
            if (Variables.LeftClickCheck)
            {
            }
            if (Variables.RightClickCheck)
            {
            }
            // The far-plane changes below happen every frame, so a lasting slowdown keeps pulling
            // the plane in step by step.
            myFPS = 1.0f / Time.smoothDeltaTime;

            if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
            {
                // Below 20 fps the plane comes in by 3, below 25 fps by 1, and otherwise it goes
                // out by 1 up to 500; the camera gets the new value.
                if (myFPS < 20)
                {
                    if (myClippingDistance > 60)
                        myOnlyCamera.farClipPlane = myClippingDistance -= 3f;
                }
                else if (myFPS < 25)
                {
                    if (myClippingDistance > 60)
                        myOnlyCamera.farClipPlane = myClippingDistance -= 1f;
                }
                else if (myFPS >= 25 && myClippingDistance < 500)
                {
                    myOnlyCamera.farClipPlane = myClippingDistance += 1f;
                }
            }
    }

    public void LeftTurn()
    {
    }

    public void RightTurn()
    {
    }

    /// <summary>
    /// Moves the truck forward along its own z axis by a fixed step each time it is called, so the
    /// distance covered per second follows the frame rate.
    /// </summary>
    public void Accelerate()
    {
            TRUCK.transform.Translate(0f, 0f, Constants.TruckTranslateZ);
    }


    /// <summary>
    /// UI events call these setters, and Update reads the flags every frame.
    /// </summary>
    public void AcceleratorOff()
    {
        Variables.AcceleratorClickCheck = false;
    }

    public void AcceleratorOn()
    {
        Variables.AcceleratorClickCheck = true;
    }


    public void LeftOff()
    {
        Variables.LeftClickCheck = false;
    }

    public void LeftOn()
    {
        Variables.LeftClickCheck = true;
    }


    public void RightOff()
    {
        Variables.RightClickCheck = false;
    }

    public void RightOn()
    {
        Variables.RightClickCheck = true;
    }

    /// <summary>
    /// A time scale of 0 stops Time.time, so the countdown in Update stands still. The HUD is
    /// swapped for the pause menu, whose money text is refreshed; the camera's audio is paused and
    /// the truck's audio sources are disabled.
    /// </summary>
    public void PauseButton()
    {
        Time.timeScale = 0;
        HUDCanvas.GetComponent<Canvas>().enabled = false;
        PauseMenuCanvas.GetComponent<Canvas>().enabled = true;
        GameObject.Find("StatsPanel").gameObject.transform.FindChild("MoneyText").gameObject.GetComponent<Text>().text = "Rs. " + (Variables.LevelMoney / 1000000) + " Million";
        GameObject.Find("Main Camera").GetComponent<AudioSource>().Pause();
        AudioSource[] truckAudios = GameObject.Find("pickup_truck").GetComponents<AudioSource>();
        for(int ca = 0; ca < truckAudios.Length; ca++)
        {
            truckAudios[ca].enabled = false;
        }
    }

    /// <summary>
    /// Reverses PauseButton: restores the time scale and the HUD, plays the camera's audio again
    /// and re-enables the truck's audio sources.
    /// </summary>
    public void ResumeButton()
    {
        Time.timeScale = 1;
        HUDCanvas.GetComponent<Canvas>().enabled = true;
        PauseMenuCanvas.GetComponent<Canvas>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
        AudioSource[] truckAudios = GameObject.Find("pickup_truck").GetComponents<AudioSource>();
        for (int ca = 0; ca < truckAudios.Length; ca++)
        {
            truckAudios[ca].enabled = true;
        }

    }

    public void HomeButton()
    {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Stops every audio source cached in Awake, shows the out-of-time message and records failTime
    /// for the delayed reload in Update.
    /// </summary>
    public void TimeUp()
    {
        StopAllAudio();
        BubbleMessageController.showMessage(" You are out of time. Please try again. ");
        Variables.levelFailed = true;
        failTime = Time.time;
    }

    /// <summary>
    /// Clears the fail flag, the clock and the money, saves, and reloads the current scene; Awake
    /// then resets the remaining per-level values.
    /// </summary>
    public void RestartLevel()
    {
        Variables.levelFailed = false;
        Variables.LevelTimer = 0;
        Variables.LevelMoney = 0;
        Variables.SaveStats();
        Application.LoadLevel(Application.loadedLevel);
    }

    void StopAllAudio()
    {
        foreach (AudioSource audio in allAudioSources)
        {
            audio.Stop();
        }
    }
}
