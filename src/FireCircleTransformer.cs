/*
 * Switches a fire-ring obstacle between its ring form, a flame form and a shrinking ring by
 * chaining animator triggers over counted frames. The public methods start coroutines that show or
 * hide child objects, toggle the circle collider and fire triggers after fixed frame waits. Awake
 * must run first, because it caches the animators and collider those coroutines use.
 * resetToFireCircle restores the ring state after either sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireCircleTransformer : MonoBehaviour
{
    /*
     * 这是火环怪的逻辑、特效相关代码
     * 它有两个功能：
     * 1.表现为火环，收小并可以爆炸
     * 2.表现为火焰，触碰即死
     * 通过将不同的动画拼接起来实现，其拼接版图由逻辑代码编写，见FireCircleTransformer.transformToFlames();和FireCircleTransformer.transformToShrink();
     */
    [Header("障碍")]
    public GameObject FireCircle;
    public GameObject Flames;
    private Animator FireCircleAnimator;

    [Header("特效")]
    public GameObject huobao;
    public GameObject luohuo;
    public GameObject leishan;
    private Animator huobaoAnimator;
    private Animator luohuoAnimator;
    private Animator leishanAnimator;

    private CircleCollider2D circleCollider;

    void Awake()
    {
        //获取动画状态机
        FireCircleAnimator = FireCircle.GetComponent<Animator>();
        huobaoAnimator = huobao.GetComponent<Animator>();
        luohuoAnimator = luohuo.GetComponent<Animator>();
        leishanAnimator = leishan.GetComponent<Animator>();

        circleCollider = gameObject.GetComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Undoes both sequences: hides Flames, shows the ring again, sends it back with the Normal
    /// trigger and re-enables the collider.
    /// </summary>
    public void resetToFireCircle()
    {
        Flames.SetActive(false);
        FireCircle.SetActive(true);
        FireCircleAnimator.SetTrigger("Normal");
        circleCollider.enabled = true;
    }

    public void transformToFlames()
    {
        StartCoroutine(toFlames());
    }

    public void transformToShrink()
    {
        StartCoroutine(toShrink());
    }

    private IEnumerator toFlames()
    {
        //触发起火动画
        huobaoAnimator.SetTrigger("Explode");
        //演示两帧
        for (int i = 0; i < 2; ++i) yield return null;

        //隐藏火环
        FireCircle.SetActive(false);
        // The collider stays off until Flames is shown 23 frames later (3 plus 20).
        circleCollider.enabled = false;
        
        //三帧后触发“升达成火焰”动画
        for (int i = 0; i < 3; ++i) yield return null;
        luohuoAnimator.SetTrigger("Explode");

        //演示20帧后显示火焰图标
        for (int i = 0; i < 20; ++i) yield return null;
        Flames.SetActive(true);

    }

    private IEnumerator toShrink()
    {
        //隐藏火环
        FireCircle.SetActive(false);
        circleCollider.enabled = false;

        //显示闪电成型动画，提示
        leishanAnimator.SetTrigger("Electric");
        // The collider remains disabled after this sequence ends, so only resetToFireCircle turns
        // it back on.
        for (int i = 0; i < 14; ++i) yield return null;

        //触发收小动画
        FireCircle.SetActive(true);
        FireCircleAnimator.SetTrigger("Shrink");
    }
}
