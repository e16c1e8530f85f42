using System;
using UnityEngine;

[Serializable]
public class LocalizationImageData {
	public string key;
	public Sprite image;
	public Vector3 offset;
	public Color color = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Only the key is set here, so color keeps its opaque white default and offset stays zero
    /// until edited.
    /// </summary>
    public LocalizationImageData(string newKey){
        key = newKey;
    }
}

/// <summary>
/// One asset per menu entry; fonts, button sprites, texts and images for a language live together
/// in it.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Common/Localization Data", order = 1)]
public class LocalizationData : ScriptableObject{
    public Font commonFont;
    public Font fontAwesome;
    public LocalizationTextData[] textData;
    public Sprite[] specialButton;
    public Sprite[] squareButton;
    public Sprite[] roundButton;
    public Sprite[] emptyButton;
    public LocalizationButtonData[] buttonData;
    public LocalizationImageData[] imageData;
}
