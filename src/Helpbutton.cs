/*
 * Lays out four GUITexture objects, found by name, relative to the current screen size when the
 * scene starts. A click on the object carrying this script shows or hides the texture of the
 * animationList object.
 */
using UnityEngine;

public class Helpbutton : MonoBehaviour
{
    public bool raptor = true;

    public virtual void Start()
    {
        // Button sizes use Screen.width for both width and height, so the buttons stay square on
        // any aspect ratio.
        GameObject.Find("leftButton").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.05f, Screen.width * 0.05f);
        GameObject.Find("rightButton").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width * 0.8f, Screen.height * 0.1f, Screen.width * 0.05f, Screen.width * 0.05f);
        GameObject.Find("helpbutton").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width * 0.9f, Screen.height * 0.8f, Screen.width * 0.06f, Screen.width * 0.06f);
        // The list is half the screen height tall, with a 237:163 width-to-height ratio, and is
        // centred horizontally. At 1280x800 the height is 400, the width about 581.6 and x = 640 -
        // 290.8 ≈ 349.2.
        GameObject.Find("animationList").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - Screen.height * 0.5f * 237 / 163 / 2, Screen.height * 0.25f, Screen.height * 0.5f * 237 / 163, Screen.height * 0.5f);
    }

    public virtual void OnMouseDown()
    {
        if (!GameObject.Find("animationList").GetComponent<GUITexture>().enabled)
        {
            GameObject.Find("animationList").GetComponent<GUITexture>().enabled = true;
        }
        else
        {
            GameObject.Find("animationList").GetComponent<GUITexture>().enabled = false;
        }
    }
}
