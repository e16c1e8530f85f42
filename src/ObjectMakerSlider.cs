/*
 * Asset that holds a list of part type sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ObjectMaker/Slider", order = 1)]
public class ObjectMakerSlider : ScriptableObject {
	public Sprite[] partTypeSprites;
}
