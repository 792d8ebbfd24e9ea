/*
 * Plays a two-stage effect: lightening starts a coroutine that fires the Thunder trigger on
 * UpCircle's animator, waits two frames, then fires it on Thunder's animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrickySpriteController : MonoBehaviour
{
    public GameObject UpCircle;
    public GameObject Thunder;
    private Animator UpCircleAnimator;
    private Animator ThunderAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // These animators are looked up here, so lightening must not run before Start.
        UpCircleAnimator = UpCircle.GetComponent<Animator>();
        ThunderAnimator = Thunder.GetComponent<Animator>();
    }

    public void lightening()
    {
        StartCoroutine(toLightening());
    }

    private IEnumerator toLightening()
    {
        UpCircleAnimator.SetTrigger("Thunder");
        for(int i = 0; i < 2; i++)
        {
            yield return null;
        }
        ThunderAnimator.SetTrigger("Thunder");
    }
}
