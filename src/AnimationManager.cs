/*
 * Steps an Animator integer parameter named animer on targetModel by one; NextAnim and PrevAnim
 * each read it into currentAnim and write the adjusted value back, also kept in nextAnim.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public AnimationClip[] animationsList;
    public int currentAnim;
    public int nextAnim;
    public GameObject targetModel;

    public virtual void Start()
    {

    }

    public virtual void NextAnim()
    {
        // The value is read fresh from the Animator each call, so changes made elsewhere are
        // picked up before stepping.
        currentAnim = targetModel.GetComponent<Animator>().GetInteger("animer");
        nextAnim = (currentAnim + 1);
        targetModel.GetComponent<Animator>().SetInteger("animer", nextAnim);
    }

    public virtual void PrevAnim()
    {
        currentAnim = targetModel.GetComponent<Animator>().GetInteger("animer");
        nextAnim = (currentAnim - 1);
        targetModel.GetComponent<Animator>().SetInteger("animer", nextAnim);
    }
}
