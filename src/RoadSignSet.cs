using UnityEngine;

public class RoadSignSet : MonoBehaviour {

	// Use this for initialization
	void Start () {
        float number = (GetComponent<RoadSignSet>().transform.position.x / 12.8f) * 10;//取得位置坐标换算具体米数
        // At x = 25.6 the sign reads 20M; at x = 10 it reads 7.8125M.
        GetComponentInChildren<TextMesh>().text = number.ToString() + "M";
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
