/*
 * Every fourth frame, once this placeholder is between x 7 and 8, asks MapKeeper for a real coin
 * there and hides itself.
 */
using UnityEngine;

public class CoinAvatar : MonoBehaviour
{
	private void Update()
    {
		if(Time.frameCount % 4 != 0)
			return;

		float cx = transform.position.x;

		if(cx > 7f && cx < 8f)
		{
			MapKeeper.instance.SummonCoin(transform.position);
			gameObject.SetActive(false);
		}
	}
}
