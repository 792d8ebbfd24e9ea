using System;
using UnityEngine;

public class MapFragmentSpawn : MonoBehaviour
{
	public MapFragmentSpawn()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		bool flag = collision.gameObject.layer == LayerMask.NameToLayer("Fragment");
		if (flag)
		{
			bool flag2 = collision.gameObject.CompareTag("Avatar");
			if (flag2)
			{
				GameObject gameObject = collision.gameObject;
				string name = gameObject.name;
				Vector3 position = gameObject.transform.position;
				MapKeeper.instance.SummonFragment(position);
				UnityEngine.Object.Destroy(collision.gameObject);
			}
		}
	}
}
