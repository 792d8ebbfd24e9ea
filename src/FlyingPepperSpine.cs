/*
 * Plays the fly animation looping, or the land animation once, on track 0 of the attached Spine
 * skeleton. Init must run first to cache the animation state.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class FlyingPepperSpine : MonoBehaviour
{
    [SpineAnimation]
    public string fly;

    [SpineAnimation]
    public string land;

    protected AnimationState spineAnimState;

    public void Init()
    {
        spineAnimState = GetComponent<SkeletonAnimation>().AnimationState;
    }

    public void Fly()
    {
        spineAnimState.SetAnimation(0, fly, true);
    }

    public void Land()
    {
        spineAnimState.SetAnimation(0, land, false);
    }
}
