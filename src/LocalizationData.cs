/*
 * Serializable records for localized UI: text entries with value, color, font kind, size and
 * offset; button entries naming a sprite family and color block; image entries. A ScriptableObject
 * asset holds the fonts, the entries and one sprite array per button family.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/* 
 * LocalizationData data is what's useful when changing game language 
 */

[System.Serializable]
public class LocalizationTextData
{
    public string key;
    public string value;
    public Color color = new Color(1.0f, 0.0f, 1.0f, 1.0f);
    public enum FontType { FontNormal, FontAwesome };
    public FontType fontType;
	/// <summary>
	/// LocalizeText keeps the Text's existing size when this is 0, and keeps its existing string
	/// when value is empty.
	/// </summary>
	public int fontSize;
	public Vector3 offset;
    
	public LocalizationTextData (string newKey, string newValue)
	{
		key = newKey;
		value = newValue;
	}
}

[System.Serializable]
public class LocalizationButtonData
{
    public string key;
    public enum ButtonType { Special, Square, Round, Empty };
    public ButtonType buttonType;
    public ColorBlock colorBlock;

    public LocalizationButtonData(string newKey)
    {
        key = newKey;
    }
}

[Serializable]
public class LocalizationImageData {
	public string key;
	public Sprite image;
	public Vector3 offset;
	public Color color = new Color(1f, 1f, 1f, 1f);

    public LocalizationImageData(string newKey){
        key = newKey;
    }
}

[CreateAssetMenu(fileName = "Data", menuName = "Common/Localization Data", order = 1)]
public class LocalizationData : ScriptableObject{
    public Font commonFont;
    public Font fontAwesome;
    public LocalizationTextData[] textData;
    /// <summary>
    /// LocalizationManager picks one of these arrays by an entry's buttonType and indexes it with
    /// the requested slot. LocalizeButton asks for slot 0 for the button and slot 1 for overlays.
    /// </summary>
    public Sprite[] specialButton;
    public Sprite[] squareButton;
    public Sprite[] roundButton;
    public Sprite[] emptyButton;
    public LocalizationButtonData[] buttonData;
    public LocalizationImageData[] imageData;
}
