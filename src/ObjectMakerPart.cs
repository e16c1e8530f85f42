/*
 * Asset that describes one editable part: the sliders it uses, its button, its scale range,
 * sprites, pattern atlas and color options.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ObjectMaker/ObjectPart", order = 1)]
public class ObjectMakerPart : ScriptableObject {
	public bool[] partSliders;
	public GameObject partButton;
    public string partName = "Part Name";
    /// <summary>
    /// x,y apply at slider value 0 and z,w at slider value 1.
    /// </summary>
    public Vector4 scale;
    public Vector2  atlastTiles;
	public float scaleAlignment = 0;
	public Vector4 bodyRelativePosition;
	public Sprite[] typeSprites;
    public Sprite patternSprite;
    public Vector2[] patternAtlas;
    public ObjectMakerColorGroup colorGroup;
	public bool randomizeColorGroup = false;
	public bool limitRedToFirstColor = false;
	public bool ignoreFirstColor = false;
}
