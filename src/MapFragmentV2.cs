/*
 * Counts collected fragments as an index into a sprite list. Init shows the sprite for the current
 * count, and a Character touch adds one, notifies MapKeeper and moves the fragment off to x = -10.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapFragmentV2 : MonoBehaviour
{
	public int process
	{
		get
		{
			return this.m_Index;
		}
	}

	public bool IsCollectAll()
	{
		return this.m_Index >= this.sprites.Count;
	}

	public void ResetCollect()
	{
		this.m_Index = 0;
	}

	public void AddCollection()
	{
		this.m_Index++;
	}

	public void Init()
	{
		// Wraps back to the first sprite once every one is collected.
		if (this.m_Index >= this.sprites.Count)
		{
			this.m_Index = 0;
		}
		this.fragmentSprite.sprite = this.sprites[this.m_Index];
		this.m_IsTrigger = false;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (!this.m_IsTrigger)
		{
			if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
			{
				// Set before counting, so further overlaps do nothing until Init runs again.
				this.m_IsTrigger = true;
				this.AddCollection();
				MapKeeper.instance.FetchOneFragment(base.transform.position);
				base.transform.position = new Vector3(-10f, base.transform.position.y, 0f);
			}
		}
	}

	public List<Sprite> sprites;

	public SpriteRenderer fragmentSprite;

	private int m_Index;

	private bool m_IsTrigger;
}
