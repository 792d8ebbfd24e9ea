/*
 * Builds a vertical list of copies of a prefab under this object. Start reads the prefab's height
 * and local position, then adds two copies. Each AddButton call places its copy one button height
 * below the last, using the running count.
 */
using UnityEngine;

public class ScrollViewContentController : MonoBehaviour {

	public GameObject StageButtonPrefab;

	private int CountStageButton;
	private float StageButtonHeight;
	private Vector3 StageButtonLocalPos;

	// Use this for initialization
	void Start () {
		StageButtonHeight = StageButtonPrefab.GetComponent<RectTransform> ().rect.height;
		StageButtonLocalPos = StageButtonPrefab.transform.localPosition;

		for (int i = 0; i < 2; i++) {
			AddButton ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddButton()
	{
		GameObject temp = Instantiate (StageButtonPrefab);
		temp.transform.SetParent (this.gameObject.transform);
		// The count gives the offset: the first copy sits at the prefab's own y, the second sits
		// one height lower, and so on. z is forced to 0.
		temp.transform.localPosition = new Vector3 (StageButtonLocalPos.x, StageButtonLocalPos.y - StageButtonHeight * (CountStageButton), 0);
		temp.transform.localScale = new Vector3 (1, 1, 1);

		// Incremented only after placing, so the next copy lands one slot lower.
		CountStageButton++;
	}
}
