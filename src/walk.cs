/*
 * Moves this rig along the horizontal forward of leader. VRMode in PlayerPrefs picks automatic
 * walking (0) or walking on the Vertical axis (1). start_stop, sent by gaze in camera_cast,
 * toggles halted and swaps mat's texture. Escape toggles the isgp pause overlay, which sets
 * timeScale to 0 and drives the ads object via SendMessage.
 */
using UnityEngine;

public class walk : MonoBehaviour
{
    public Texture green;
    public Texture red;
    public Material mat;
    public float speed;
    private bool halted;
    private bool can_call;
    public GameObject leader;
    private GameObject ads;
    private bool isgp;
    private float native_width = 1280;
    private float native_height = 800;
    public Texture gp_tex;
    public Texture kala;
    public Texture gpTxt;
    public Texture title;
    public GUIStyle resume;
    public GUIStyle menu_btn;

    public virtual void Awake()
    {
        Time.timeScale = 1;
        // Keeps the display awake while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Red marks walking and green marks halted.
        mat.mainTexture = red;
    }

    public virtual void Start()
    {
        // Turns off vertical sync for the rest of the run.
        QualitySettings.vSyncCount = 0;
    }

    /// <summary>
    /// Debounced toggle. can_call blocks further calls until can_call_false runs two scaled seconds
    /// later. A gaze held for 3 seconds toggles at 0.5 s and again at 2.5 s. While timeScale is 0
    /// the Invoke does not advance.
    /// </summary>
    public virtual void start_stop()
    {
        if (can_call == false)
        {
            can_call = true;
            if (halted)
            {
                mat.mainTexture = red;
                halted = false;
            }
            else
            {
                mat.mainTexture = green;
                halted = true;
            }
            Invoke("can_call_false", 2);
        }
    }

    public virtual void can_call_false()
    {
        can_call = false;
    }

    public virtual void Update()
    {
        // Retries the tagged lookup each frame until it succeeds, hiding the banner once in play.
        if ((ads == null))
        {
            ads = GameObject.FindGameObjectWithTag("ishtehaar");
            if ((ads != null))
            {
                ads.SendMessage("HideAdmobbanner");
            }
        }
        // The first Escape pauses, requests an interstitial and shows the native ad. The next one
        // hides the native ad and resumes.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (isgp)
            {
                if ((ads != null))
                {
                    ads.SendMessage("hideNativeAd");
                }
                Time.timeScale = 1;
                isgp = false;
            }
            else
            {
                if ((ads != null))
                {
                    ads.SendMessage("InterstitialAD");
                    ads.SendMessage("showNativeAd");
                }
                // With timeScale 0, Time.deltaTime is 0 too, and isgp also skips movement below.
                Time.timeScale = 0;
                isgp = true;
            }
        }
        if (!halted)
        {
            if ((isgp == false))
            {
                // GetInt returns 0 for a missing key, so automatic walking is the default. Values
                // other than 0 or 1 leave the rig still.
                if ((PlayerPrefs.GetInt("VRMode") == 0))
                {
                    // y is dropped from leader's forward, so looking down shortens the step. At 60
                    // degrees down the horizontal part is cos 60 = 0.5, so speed is halved.
                    transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.forward).x, 0, leader.transform.TransformDirection(Vector3.forward).z) * speed) * Time.deltaTime));
                }
                else if ((PlayerPrefs.GetInt("VRMode") == 1))
                {
                    float senv = Input.GetAxis("Vertical");
                    if ((senv > 0))
                    {
                        // speed is overwritten with 5 and keeps that value for later frames.
                        speed = 5;
                        transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.forward).x, 0, leader.transform.TransformDirection(Vector3.forward).z) * speed) * Time.deltaTime));
                    }
                    if ((senv < 0))
                    {
                        speed = 5;
                        // The backward direction is flattened the same way.
                        transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.back).x, 0, leader.transform.TransformDirection(Vector3.back).z) * speed) * Time.deltaTime));
                    }
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        float rx = (Screen.width / native_width);
        float ry = (Screen.height / native_height);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));
        // The pause overlay is drawn in design units, like the menu scene.
        if (isgp)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), kala);
            GUI.DrawTexture(new Rect(648, 88, 625, 625), gp_tex);
            GUI.DrawTexture(new Rect(689, 150, 543, 74), gpTxt);
            GUI.DrawTexture(new Rect(15, 200, 608, 383), title);
            if (GUI.Button(new Rect(800, 460, 90, 80), string.Empty, menu_btn))
            {
                // Loads main_menu with timeScale still 0. menu.Start sets it back to 1.
                Application.LoadLevel("main_menu");
            }
            // Resume matches a second Escape press.
            if (GUI.Button(new Rect(1040, 460, 90, 80), string.Empty, resume))
            {
                if ((ads != null))
                {
                    ads.SendMessage("hideNativeAd");
                }
                Time.timeScale = 1;
                isgp = false;
            }
        }
    }
}
