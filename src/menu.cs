/*
 * Main menu drawn with immediate-mode GUI in a 1280x800 design space scaled to the screen. It
 * shows a splash until soff runs two seconds after Start. After that it shows the menu with Play
 * and iii buttons, an Escape-toggled quit overlay, or a pp canvas. Pressing Play sets loading,
 * which later leads to scene index 1. An object tagged ishtehaar, found lazily, is driven only by
 * SendMessage with method-name strings.
 */
using UnityEngine;

public class menu : MonoBehaviour
{
    /// <summary>
    /// Design resolution. Every Rect in OnGUI is written in these units.
    /// </summary>
    private float native_width = 1280;
    private float native_height = 800;
    public Texture patti;
    private float loading_time;
    private bool loading = false;
    public Texture splash;
    /// <summary>
    /// Static, so it stays true when this scene is loaded again in the same run. Start then shows
    /// the banner at once and the splash is skipped.
    /// </summary>
    private static bool splash_done = false;
    public Texture quit_bg;
    public GUIStyle yes;
    public GUIStyle no;
    public GUIStyle loading_;
    public GUIStyle play_btn;
    public GUIStyle mgames;
    public GUIStyle ls;
    private bool pp = false;
    public GameObject ppCanvas;
    public GUIStyle iii;
    private GameObject ads;
    private GameObject in_app_purchases;
    public GameObject remove_ad_btn;
    private bool isquit = false;
    public Texture kala;
    public Texture quitTxt;
    public GameObject load;

    public virtual void Start()
    {
        Time.timeScale = 1;
        // The ads object may appear later than this scene. Update keeps retrying the lookup until
        // it is found.
        if ((ads == null))
        {
            ads = GameObject.FindGameObjectWithTag("ishtehaar");
            if ((ads != null))
            {
                Debug.Log(("istehaar " + ads.name));
            }
        }
        if ((ads != null))
        {
            ads.SendMessage("hideNativeAd");
            if (splash_done)
            {
                ads.SendMessage("showAdmobBanner");
            }
        }
        remove_ad_btn.SetActive(false);
        // Ends the splash after two scaled seconds. Start has just set timeScale to 1, which
        // matters if the previous scene left the game paused.
        Invoke("soff", 2);
    }

    public virtual void soff()
    {
        splash_done = true;
        if ((ads != null))
        {
            ads.SendMessage("showAdmobBanner");
        }
    }

    public virtual void Update()
    {
        if ((ads == null))
        {
            ads = GameObject.FindGameObjectWithTag("ishtehaar");
            if ((ads != null))
            {
                ads.SendMessage("hideNativeAd");
            }
        }
        if ((in_app_purchases == null))
        {
            in_app_purchases = GameObject.Find("PurchaseHandler");
        }
        // Escape is ignored while the splash is showing. Otherwise each press toggles the quit
        // overlay and swaps banner and native ad.
        if ((Input.GetKeyUp(KeyCode.Escape) && splash_done))
        {
            if (isquit)
            {
                isquit = false;
                if ((ads != null))
                {
                    ads.SendMessage("showAdmobBanner");
                    ads.SendMessage("hideNativeAd");
                }
            }
            else
            {
                isquit = true;
                if ((ads != null))
                {
                    ads.SendMessage("HideAdmobbanner");
                    ads.SendMessage("showNativeAd");
                }
            }
        }
    }

    public virtual void RemoveAds(string item)
    {
        if ((in_app_purchases != null))
        {
            // RequireReceiver makes Unity log an error if no component on PurchaseHandler has a
            // Purchase method. Nothing is sent before that object has been found.
            in_app_purchases.SendMessage("Purchase", item, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Shows the interstitial, hides the other ads, waits six seconds and then loads a scene by
    /// name.
    /// </summary>
    public virtual System.Collections.IEnumerator smode()
    {
        if ((ads != null))
        {
            ads.SendMessage("AdmobInterstital");
            ads.SendMessage("HideAdmobbanner");
            ads.SendMessage("hideNativeAd");
        }
        yield return new WaitForSeconds(6);
        Application.LoadLevel("Dino_Jungle_patch4");
    }

    public virtual System.Collections.IEnumerator vrmode()
    {
        // Loads build index 1 one scaled second after it starts.
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }

    public virtual void showPP(bool val)
    {
        // Opening the canvas hides the native ad. Closing it with false sends nothing to the ads
        // object.
        ppCanvas.SetActive(val);
        pp = val;
        if ((ads != null))
        {
            if (val)
            {
                ads.SendMessage("hideNativeAd");
            }
        }
    }

    public virtual void OnGUI()
    {
        // Screen size over design size gives the scale. At 1920x1200 both factors are 1.5, so the
        // Play button at (520, 550) lands at (780, 825).
        float rx = (Screen.width / native_width);
        float ry = (Screen.height / native_height);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));
        // After Play, the load object is shown. Once loading_time passes 5, vrmode loads scene index
        // 1 a second later.
        if (loading)
        {
            if ((load.activeInHierarchy == false))
            {
                load.SetActive(true);
            }
            loading_time += Time.deltaTime;
            if ((loading_time > 5))
            {
                StartCoroutine(vrmode());
            }
        }
        else if ((pp == false))
        {
            // The branches are exclusive in the order loading, pp, splash, quit overlay, menu. The
            // pp canvas replaces all of this GUI while it is open.
            if ((splash_done == false))
            {
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), splash);
                remove_ad_btn.SetActive(false);
            }
            else if (isquit)
            {
                remove_ad_btn.SetActive(false);
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), kala);
                GUI.DrawTexture(new Rect(648, 88, 625, 625), quit_bg);
                GUI.DrawTexture(new Rect(735, 150, 450, 76), quitTxt);
                GUI.DrawTexture(new Rect(15, 200, 608, 383), patti);
                // Yes quits the application. No closes the overlay and restores the banner just as
                // a second Escape would.
                if (GUI.Button(new Rect(800, 460, 80, 80), string.Empty, yes))
                {
                    Application.Quit();
                }
                if (GUI.Button(new Rect(1040, 460, 80, 80), string.Empty, no))
                {
                    isquit = false;
                    if ((ads != null))
                    {
                        ads.SendMessage("showAdmobBanner");
                        ads.SendMessage("hideNativeAd");
                    }
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(370, 120, 608, 383), patti);
                remove_ad_btn.SetActive(true);
                if (GUI.Button(new Rect(520, 550, 306, 98), string.Empty, play_btn))
                {
                    // Sends telterel_button with a label to the main camera's object. loading is
                    // set so the next OnGUI pass shows load and starts counting.
                    Camera.main.gameObject.SendMessage("telterel_button", "Main Menu Play Button");
                    loading = true;
                    if ((ads != null))
                    {
                        // With an ads object, the interstitial path waits six seconds before the
                        // spinner starts. Without one, the spinner starts at once.
                        StartCoroutine(showAd());
                    }
                    else
                    {
                        StartCoroutine(showLoadingLevels());
                    }
                }
                // The top-right corner button opens the pp canvas.
                if (GUI.Button(new Rect(1190, 5, 85, 85), string.Empty, iii))
                {
                    showPP(true);
                }
            }
        }
    }

    public virtual System.Collections.IEnumerator showAd()
    {
        ads.SendMessage("AdmobInterstital");
        ads.SendMessage("HideAdmobbanner");
        ads.SendMessage("hideNativeAd");
        yield return new WaitForSeconds(6);
        StartCoroutine(showLoadingLevels());
    }

    /// <summary>
    /// Shows the large Android activity indicator for six seconds. The scene change itself comes
    /// from vrmode via the loading branch of OnGUI.
    /// </summary>
    public virtual System.Collections.IEnumerator showLoadingLevels()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(6);
        Handheld.StopActivityIndicator();
    }
}
