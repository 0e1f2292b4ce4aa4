/*
 * Click handler for the left and right arrow textures. The object's own name picks the direction.
 * It steps the AnimationManager on target, then shows or hides the arrow textures according to the
 * new animer value.
 */
using UnityEngine;

public class SwitchAnim : MonoBehaviour
{
    public GameObject target;
    public int aniMax;
    public int aniMin;

    public virtual void OnMouseDown()
    {
        // Any object not named rightButton steps backwards.
        if ((this.name == "rightButton"))
        {
            target.GetComponent<AnimationManager>().NextAnim();
        }
        else
        {
            target.GetComponent<AnimationManager>().PrevAnim();
        }
        // At 0 the clicked texture is hidden, which is the left arrow when stepping down from 1.
        if ((target.GetComponent<Animator>().GetInteger("animer") == 0))
        {
            GetComponent<GUITexture>().enabled = false;
        }
        if ((target.GetComponent<Animator>().GetInteger("animer") > 0))
        {
            print(target.GetComponent<Animator>().GetInteger("animer"));
            GameObject.Find("leftButton").GetComponent<GUITexture>().enabled = true;
        }
        // For animer 7 both this test and the next one pass, and the later one wins, leaving
        // rightButton enabled. Only 8 or more leaves it disabled.
        if ((target.GetComponent<Animator>().GetInteger("animer") > 6))
        {
            GameObject.Find("rightButton").GetComponent<GUITexture>().enabled = false;
        }
        if ((target.GetComponent<Animator>().GetInteger("animer") < 8))
        {
            GameObject.Find("rightButton").GetComponent<GUITexture>().enabled = true;
        }
    }
}
