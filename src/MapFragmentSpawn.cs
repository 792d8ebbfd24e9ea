/*
 * Fragment-layer objects tagged Avatar that enter this trigger are handed to MapKeeper at their
 * position, then destroyed.
 */
using System;
using UnityEngine;

public class MapFragmentSpawn : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.layer == LayerMask.NameToLayer("Fragment"))
		{
			if (collision.gameObject.CompareTag("Avatar"))
			{
				Vector3 position = collision.gameObject.transform.position;
				MapKeeper.instance.SummonFragment(position);
				UnityEngine.Object.Destroy(collision.gameObject);
			}
		}
	}
}
