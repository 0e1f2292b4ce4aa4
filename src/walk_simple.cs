/*
 * Moves this rig relative to leader's horizontal facing while not paused. A held on-screen walk
 * button moves it forward; otherwise the Vertical and Horizontal axes move it forward, back or
 * sideways. start_stop swaps mat's texture with the same two-second debounce as walk. Escape
 * toggles the isgp pause overlay, with timeScale and ad messages as in walk.
 */
using UnityEngine;

public class walk_simple : MonoBehaviour
{
    public float speed;
    public Texture green;
    public Texture red;
    public Material mat;
    private bool halted;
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
    private bool can_call;
    /// <summary>
    /// Set and cleared only by PointerDownWalkButton and PointerUpWalkButton, so it stays true for
    /// as long as the button is held.
    /// </summary>
    public bool walk_press;

    public virtual void Awake()
    {
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Red marks walking and green marks halted.
        mat.mainTexture = red;
    }

    public virtual void Start()
    {

    }

    /// <summary>
    /// can_call blocks repeat calls, such as the per-frame messages from camera_cast, until
    /// can_call_false runs two scaled seconds later.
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
        // Retries the tagged lookup each frame until found, then hides the banner once.
        if ((ads == null))
        {
            ads = GameObject.FindGameObjectWithTag("ishtehaar");
            if ((ads != null))
            {
                ads.SendMessage("HideAdmobbanner");
            }
        }
        // The first Escape pauses with an interstitial and a native ad request. The next one hides
        // the native ad and restores timeScale 1.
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
                Time.timeScale = 0;
                isgp = true;
            }
        }
        if ((isgp == false))
        {
            // The walk button takes priority: while it is held the axes are not read at all.
            if (walk_press)
            {
                speed = 5;
                // leader's forward with y dropped. Looking steeply down shortens each step because
                // only the x and z parts remain.
                transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.forward).x, 0, leader.transform.TransformDirection(Vector3.forward).z) * speed) * Time.deltaTime));
            }
            else
            {
                // Each axis is tested on its own, so diagonal input applies two moves. With both
                // positive the rig goes 5 forward and 5 right per second, about 7.07 units per
                // second overall.
                float senh = Input.GetAxis("Horizontal");
                float senv = Input.GetAxis("Vertical");
                if ((senv > 0))
                {
                    speed = 5;
                    transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.forward).x, 0, leader.transform.TransformDirection(Vector3.forward).z) * speed) * Time.deltaTime));
                }
                if ((senv < 0))
                {
                    speed = 5;
                    // Backward uses leader's flattened back vector.
                    transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.back).x, 0, leader.transform.TransformDirection(Vector3.back).z) * speed) * Time.deltaTime));
                }
                if ((senh > 0))
                {
                    speed = 5;
                    // Sideways moves use leader's right and left vectors flattened the same way,
                    // so strafing follows the view direction.
                    transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.right).x, 0, leader.transform.TransformDirection(Vector3.right).z) * speed) * Time.deltaTime));
                }
                if ((senh < 0))
                {
                    speed = 5;
                    transform.position = (transform.position + ((new Vector3(leader.transform.TransformDirection(Vector3.left).x, 0, leader.transform.TransformDirection(Vector3.left).z) * speed) * Time.deltaTime));
                }
            }
        }
    }

    /// <summary>
    /// Likely wired to a UI pointer-down event. Movement continues until the matching up call
    /// clears the flag.
    /// </summary>
    public virtual void PointerDownWalkButton()
    {
        walk_press = true;
    }

    public virtual void PointerUpWalkButton()
    {
        walk_press = false;
    }

    public virtual void OnGUI()
    {
        float rx = (Screen.width / native_width);
        float ry = (Screen.height / native_height);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));
        // The overlay is drawn in 1280x800 design units scaled to the screen. The title texture is
        // placed and sized differently than in walk.
        if (isgp)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), kala);
            GUI.DrawTexture(new Rect(648, 88, 625, 625), gp_tex);
            GUI.DrawTexture(new Rect(689, 150, 543, 74), gpTxt);
            GUI.DrawTexture(new Rect(15, 250, 581, 290), title);
            if (GUI.Button(new Rect(800, 460, 90, 80), string.Empty, menu_btn))
            {
                // Leaves with timeScale 0. menu.Start sets it back to 1 in the main menu.
                Application.LoadLevel("main_menu");
            }
            // Resume does the same as a second Escape press.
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
