/*
 * Serializable list of colors that is picked from by index.
 */
using UnityEngine;

[System.Serializable]
public class ObjectMakerColorGroup {
	public Color[] colors;
}
