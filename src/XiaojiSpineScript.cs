/*
 * Mirrors the Runner's Xiaoji state onto the Spine animation. Update polls Runner.instance every
 * frame and replays only when the state changes, unless freeze is set. Jump plays once, while fly
 * and idle loop.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 小吉的spine动画，跟随Runner里小吉的状态
/// </summary>
public class XiaojiSpineScript : MonoBehaviour
{
    [SpineAnimation]
    public string idle = "idle";
    [SpineAnimation]
    public string jump = "jump";
    [SpineAnimation]
    public string fly = "fly";

    public bool freeze;     // 冻结时不跟随 Runner 的状态

    private Spine.AnimationState m_spineAnimState;
    private XiaojiState m_previousState;

    void Start()
    {
        m_spineAnimState = GetComponent<SkeletonAnimation>().AnimationState;
        PlaySpineAnimation(XiaojiState.idle);
    }

    void Update()
    {
        XiaojiState newState = Runner.instance.GetXiaojiState();
        // While frozen, the new state is not recorded, so unfreezing replays the current state if
        // it differs from the last one played.
        if (freeze || newState == m_previousState)
            return;

        PlaySpineAnimation(newState);
    }

    public void PlaySpineAnimation(XiaojiState newState)
    {
        if (newState == XiaojiState.jump)
            m_spineAnimState.SetAnimation(0, jump, false);
        else if (newState == XiaojiState.fly)
            m_spineAnimState.SetAnimation(0, fly, true);
        else
            m_spineAnimState.SetAnimation(0, idle, true);

        m_previousState = newState;
    }

    // 飞行时小吉在阿烈后面
    public void setXiaojiBehideAlie()
    {
        // Order −1 draws it behind renderers at 0 or above in the same sorting layer, and order 1
        // draws it in front.
        GetComponent<MeshRenderer>().sortingOrder = -1;
    }

    public void setXiaojiBeforeAlie()
    {
        GetComponent<MeshRenderer>().sortingOrder = 1;
    }
}
