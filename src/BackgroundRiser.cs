/*
 * Slides a newly spawned background up from riseOffset below to y 0 at the manager's riseBgSpeed.
 * If BackgroundManager reports it as the first background, it snaps straight to y 0 instead.
 */
using UnityEngine;
using System.Collections;

public class BackgroundRiser : MonoBehaviour {

	private float m_RiseSpeed;

	public float riseOffset = -7f;

    private IEnumerator Start () 
    {
		if(m_RiseSpeed <= 0)
			m_RiseSpeed = BackgroundManager.instance.riseBgSpeed;

		if(BackgroundManager.instance.isFirstBG)
		{
            transform.localPosition = new Vector3(transform.localPosition.x , 0f , 0f);
			yield break;
		}

        transform.localPosition += new Vector3(0, riseOffset, 0f);
        while(transform.localPosition.y < 0f)
        {
            Vector3 end = new Vector3(transform.localPosition.x , 0f , 0f);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition , end , m_RiseSpeed * Time.deltaTime);
            yield return null;
        }
	}
}
