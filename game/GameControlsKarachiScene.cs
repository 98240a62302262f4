/*
 * Runs one driving level. Awake settles the level number and truck height from the scene name and
 * resets per-level stats. Start places billboard quads at the donor markers. Update runs the
 * countdown, refreshes the HUD and moves the truck while the accelerator is held. UI buttons call
 * the public methods, which set shared flags in Variables, pause or resume through the time scale,
 * go home or reload. Level number, clock, money, score and the fail flag live in static Variables,
 * which other scripts share and which LoadStats and SaveStats read and write.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameControlsKarachiScene : MonoBehaviour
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
    private float myFPS = 30;
    /// <summary>
    /// Far clip distance tuned in Update; it only shrinks while above 60 and only grows while below
    /// 500.
    /// </summary>
    private float myClippingDistance = 80;
    
    /// <summary>
    /// Holds Time.time when control was withheld, or 0 when no wait is being timed; Update adds the
    /// wait to LevelTimer so it does not use up the countdown.
    /// </summary>
    private float myPauseTimer;
    /// <summary>
    /// Only the level-one intro sequence reads this; Awake puts it in the starting state.
    /// </summary>
    private int gamestate;
    /// <summary>
    /// Camera whose far clip plane Update adjusts; every use is guarded against null.
    /// </summary>
    private Camera myOnlyCamera;
    private int mins;
    private int secs;
    /// <summary>
    /// Time.time when TimeUp ran; the reload waits three seconds past it.
    /// </summary>
    private float failTime;
    private bool started;
    /// <summary>
    /// Filled once in Awake, so StopAllAudio reaches only the audio sources that exist then.
    /// </summary>
    private AudioSource[] allAudioSources;
    private GameObject targetText;
    // Use this for initialization
    void Start()
    {

        if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
        {
            myOnlyCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
         
        // Requests 30 frames per second.
        Application.targetFrameRate = 30;
        // Each DonorsLeft marker gets two quads from Resources. They are turned 90 degrees to
        // either side so they face opposite ways, halved in size and lifted 0.7 units.
        GameObject[] donor = GameObject.FindGameObjectsWithTag("DonorsLeft");

        for (int i = 0; i < donor.Length; i++)
        {
            GameObject f = (GameObject)Instantiate(Resources.Load("drivescene/QuadFlipped", typeof(GameObject)), donor[i].transform.position, donor[i].transform.rotation);
            GameObject p = (GameObject)Instantiate(Resources.Load("drivescene/PublicQuad", typeof(GameObject)), donor[i].transform.position, donor[i].transform.rotation);

            Vector3 scalef = f.transform.localScale;
            Vector3 scalep = p.transform.localScale;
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

        // Right-side markers get the same placement. Lifting before scaling changes nothing,
        // because a turn about Y keeps the local up axis vertical and Translate ignores scale.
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
       myPauseTimer = 0;
    }

    /// <summary>
    /// Runs before any Start, so the level number and truck height are fixed before other scripts'
    /// Start or this Update reads them.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Variables.levelFailed = false;
        gamestate = GAME_STATE_STARTING;
        // Loads stats and then zeroes score, money and clock, so every reload of the scene begins
        // the level fresh.
        Variables.LoadStats();
        Variables.tempScore = 0;
        Variables.LevelMoney = 0;
        Variables.LevelTimer = 0;

        myPauseTimer = 0;
        started = true;
        // While PlayCount is 0, start at level 1 and bump the count so the branch is skipped
        // afterwards.
        if (Variables.PlayCount == 0)
        {
            Variables.CurrentLevel = 1;
            Variables.PlayCount++;
        }
 
        if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
        {
            Variables.CurrentLevel = 1;
        }
        // The scene name chooses the level number and truck height. Scenes not listed keep
        // whatever CurrentLevel and truckHeight were stored.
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
            // Levels 25 and 26 index the level tables at 24 and 25, so those tables need at least
            // 26 entries.
            Variables.CurrentLevel = 25;
        }
        else if (Application.loadedLevelName == "Phase2Scene2")
        {
            Variables.CurrentLevel = 26;
        }

        Variables.SaveStats();
        Variables.LevelOnTime = Time.time;
        // Intro messages depend on the level: the greeting on level 1, control hints on level 2
        // and a hurry prompt on level 7.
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
        // If no level number is set, the scene's build index stands in.
        if (Variables.CurrentLevel == 0)
        {
            Variables.CurrentLevel = Application.loadedLevel;
        }

        // Without player control, this notes when the wait began and returns early, so the clock,
        // HUD and truck are frozen.
        if(!Variables.giveControlsToPlayer)
        {
            if(myPauseTimer == 0)
            {
                myPauseTimer = Time.time;
            }
            return;
        }

        // The first controlled frame starts the level clock.
        if (Variables.LevelTimer == 0)
        {
            Variables.LevelTimer = Time.time;
            myPauseTimer = 0;
        }

        // The wait is added to the clock's start. Example: start 10 and a wait from 40 to 50 give
        // 20, so the time left is unchanged across the wait.
        if (myPauseTimer != 0)
        {
            float pauseTime = Time.time - myPauseTimer;
            Variables.LevelTimer += pauseTime;
            myPauseTimer = 0;
        }

        // Level-one intro: once control is given, the starting states advance within one frame,
        // the cameras and bodies swap over, and the walking state keeps this block from repeating.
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
            // Time left is the limit for this level minus the time elapsed, truncated toward zero.
            // Example: 61.9 left shows 01:01, and 0.9 left yields 0 and 0, which triggers time up.
            secs = (int)((Constants.LevelTime[Variables.CurrentLevel - 1] - (Time.time - Variables.LevelTimer)) % 60);
            mins = (int)((Constants.LevelTime[Variables.CurrentLevel - 1] - (Time.time - Variables.LevelTimer)) / 60);
            // Only levels above 1 have a time limit. The first zero frame calls TimeUp, which sets
            // levelFailed; after that the level reloads once three seconds have passed and control
            // is given.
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

            // Time is shown as mm:ss and money as whole millions.
            HUDTimeText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", mins, secs);
            HUDMoneyText.GetComponent<Text>().text = "Rs. " + (Variables.LevelMoney / 1000000) + " Million";
            HUDScoreText.GetComponent<Text>().text = Variables.tempScore.ToString();

            // AcceleratorOn and AcceleratorOff, called from UI events, set this flag.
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
            // The clip tuning below reads this smoothed rate every frame.
            myFPS = 1.0f / Time.smoothDeltaTime;

            if (Application.loadedLevelName == "DalvoLiaPeshawar_Phase1_Level1")
            {
                // Below 20 fps the plane comes in by 3, from 20 to under 30 fps by 1, and at 40
                // fps or more it goes out by 1 up to 500; between 30 and 40 fps it holds.
                if (myFPS < 20)
                {
                    if (myClippingDistance > 60 && myOnlyCamera != null)
                        myOnlyCamera.farClipPlane = myClippingDistance -= 3f;
                }
                else if (myFPS < 30)
                {
                    if (myOnlyCamera != null)
                    {
                        if (myClippingDistance > 60)
                            myOnlyCamera.farClipPlane = myClippingDistance -= 1f;
                    }
                }
                else if (myFPS >= 40 && myClippingDistance < 500 && myOnlyCamera != null)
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
    /// Moves the truck forward along its local z by a fixed step each time it is called, so its
    /// speed depends on the frame rate.
    /// </summary>
    public void Accelerate()
    {
            TRUCK.transform.Translate(0f, 0f, Constants.TruckTranslateZ);
    }


    /// <summary>
    /// UI events call these setters, and Update polls the flags.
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
    /// A time scale of 0 freezes Time.time, so the countdown halts; the pause menu replaces the HUD
    /// and shows the current money in millions.
    /// </summary>
    public void PauseButton()
    {
        Time.timeScale = 0;
        HUDCanvas.GetComponent<Canvas>().enabled = false;
        PauseMenuCanvas.GetComponent<Canvas>().enabled = true;
        GameObject.Find("StatsPanel").gameObject.transform.FindChild("MoneyText").gameObject.GetComponent<Text>().text = "Rs. " + (Variables.LevelMoney / 1000000) + " Million";
    }

    /// <summary>
    /// Restores the time scale and brings the HUD back in place of the pause menu.
    /// </summary>
    public void ResumeButton()
    {
        Time.timeScale = 1;
        HUDCanvas.GetComponent<Canvas>().enabled = true;
        PauseMenuCanvas.GetComponent<Canvas>().enabled = false;
    }

    public void HomeButton()
    {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Silences the audio sources cached in Awake, shows the out-of-time message and records
    /// failTime for the delayed reload.
    /// </summary>
    public void TimeUp()
    {
        StopAllAudio();
        BubbleMessageController.showMessage(" You are out of time. Please try again. ");
        Variables.levelFailed = true;
        failTime = Time.time;
    }

    /// <summary>
    /// Resets the fail flag, clock and money, saves, and reloads this scene, which runs Awake
    /// again.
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
