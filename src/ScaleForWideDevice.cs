/*
 * On screens that IsWideDevice reports as wide, runs once at Start: x and y scale are multiplied
 * by scale, so 1 becomes 0.85 by default, and the object is lowered by yOffset.
 */
using UnityEngine;

public class ScaleForWideDevice : MonoBehaviour {

    public float scale = 0.85f;
    public float yOffset;

	// Use this for initialization
	void Start () {

        if (CommonFunctions.Instance.IsWideDevice())
        {
            Vector3 curScale = transform.localScale;
            curScale.x *= scale;
            curScale.y *= scale;
            transform.localScale = curScale;

            Vector3 locPos = transform.localPosition;
            locPos.y = locPos.y - yOffset;
            transform.localPosition = locPos;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
