/*
 * Plays the ribbon-cutting ending. Start logs the screen to analytics and shows the message. Once
 * BelvitoSb's animator is in Idle, Update turns him 90° once and moves him on every frame. Meeting
 * RibbonCutCollider stops him, plays applause2 on him and on the DocNEng group, and plays
 * RibbonCutting on survivor. applause2 on BelvitoSb then brings the confetti and the ribbon swap,
 * and survivor's EndGame state resets CurrentLevel to 0 and loads DonatedYet.
 */
using UnityEngine;
using System.Collections;

//_Blade
public class GameControllerP3S3 : MonoBehaviour
{
    public GoogleAnalyticsV3 ga;
    public GameObject message;
    public GameObject BelvitoSb;
    public GameObject[] DocNEng;
    public GameObject[] confetti;
    public GameObject survivor;
    public GameObject ribbonCloth;
    public GameObject ribbonStill;

    private bool messageShown;
    private bool confettiShown;
    private bool Walk;
    private Animator anim;
    private Animator animSurvivor;
    private Animator[] animDocEng;
    private bool Rotated;
    private bool gameEnded;
    void Start()
    {

        ga.LogScreen("Phase 3 Complete");
        anim = BelvitoSb.GetComponent<Animator>();
        animSurvivor = survivor.GetComponent<Animator>();
        // One Animator per DocNEng entry, at the same index; every entry needs an Animator for the
        // loops in OnTriggerEnter.
        animDocEng = new Animator[DocNEng.Length];
        for (int i = 0; i < DocNEng.Length; i++)
        {
            animDocEng[i] = DocNEng[i].GetComponent<Animator>();
        }
        message.SetActive(true);
        messageShown = true;
        anim.SetBool("Walk", false);
    }

    // Update is called once per frame
    void Update()
    {
        if (messageShown)
        {
            // Walk keeps him moving after his animator leaves Idle. Each step is a fixed 0.05
            // forward and 0.005 sideways per frame, not scaled by Time.deltaTime, so his speed
            // follows the frame rate.
            if (BelvitoSb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle") || Walk)
            {
                anim.SetBool("Walk", true);
                message.SetActive(false);
                Walk = true;
                if (!Rotated)
                {
                    BelvitoSb.transform.Rotate(0.0f, 90f, 0.0f);
                    Rotated = true;
                }
                BelvitoSb.transform.Translate(-0.005f, 0.0f, 0.05f);
            }
        }
        if (!messageShown)
        {
            if (BelvitoSb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EndAnimation"))
            {
            }
        }

        if (!confettiShown)
        {
            // Reached through the Play("applause2") call in OnTriggerEnter; confettiShown makes
            // the confetti and the ribbon swap happen only once.
            if (BelvitoSb.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("applause2"))
            {
                confettiShown = true;
                StartCoroutine(EnableRibbon());
                foreach (GameObject confet in confetti)
                {
                    confet.SetActive(true);
                }
            }
        }

        // gameEnded stops a second EndGame coroutine from starting while survivor stays in
        // EndGame.
        if (!gameEnded && survivor.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EndGame"))
        {
            gameEnded = true;
            StartCoroutine(EndGame());
        }

    }

    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(1f);
        Variables.CurrentLevel = 0;
        Application.LoadLevel("DonatedYet");
    }

    public void BelvitoWalk()
    {
    }

    IEnumerator EnableRibbon()
    {
        // After 0.2 s the cloth ribbon appears and the still one is destroyed in the same step.
        yield return new WaitForSeconds(0.2f);
        ribbonCloth.SetActive(true);
        Destroy(ribbonStill);
    }

    void OnTriggerEnter(Collider col)
    {
        // Matched by object name. The −90° turn undoes the walking turn, and clearing Walk while
        // the animator moves to the non-Idle applause2 state stops the movement in Update.
        if (col.gameObject.name.Equals("RibbonCutCollider"))
        {
            Walk = false;
            BelvitoSb.transform.Rotate(0, -90f, 0);
            anim.SetBool("Walk", false);
            anim.StopPlayback();
            anim.Play("applause2", -1, 0.0f);
            BelvitoSb.GetComponent<BoxCollider>().enabled = false;

            animSurvivor.StopPlayback();
            for (int i = 0; i < DocNEng.Length; i++)
            {
                animDocEng[i].StopPlayback();
            }

            animSurvivor.Play("RibbonCutting", -1, 0.0f);

            for (int i = 0; i < DocNEng.Length; i++)
            {
                animDocEng[i].Play("applause2", -1, 0.0f);
            }

        }
    }

    void OnCollisionEnter(Collision col)
    {
    }
}
