/*
 * Looks up localized text, button and image entries by key, first in the language data and then,
 * when the key is missing there, in the common data. Each getter pairs with a linear search over
 * one array that returns the first entry whose key matches, so a later duplicate key is never
 * reached. Getters log an error and return null when no searched set holds the key. Only
 * GetTextData checks localizationData for null, so it must be assigned before the other getters
 * run.
 */
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    [HideInInspector]
    public LocalizationData localizationData;

    public CommonLocalizationData commonLocalizationData;

    public LocalizationTextData GetTextData(string key)
    {
        // Unlike the other getters, this one tolerates an unassigned localizationData and then
        // searches only the common data.
        LocalizationTextData textData = null;
        if (localizationData != null)
        {
            textData = GetTextDataFromDataObject(key, localizationData.textData);
        }

        if (textData == null && commonLocalizationData != null)
        {
            textData = GetTextDataFromDataObject(key, commonLocalizationData.textData);
        }

        if (textData == null)
        {
            Debug.LogErrorFormat("LocalizationManager LocalizationTextData key {0} not found", key);
        }

        return textData;
    }
    public LocalizationTextData GetTextDataFromDataObject(string key, LocalizationTextData[] textData)
    {
        // The array must not be null; an empty array yields null.
        for (int i = 0; i < textData.Length; i++)
        {
            if (textData[i].key == key)
            {
                return textData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The font comes from whichever data set holds the entry, so an entry found only in the common
    /// data takes the common data's fonts.
    /// </summary>
    public Font GetFontForTextDataKey (string key)
    {
        LocalizationTextData textData = GetTextDataFromDataObject(key, localizationData.textData);
        if (textData == null && commonLocalizationData != null)
        {
            textData = GetTextDataFromDataObject(key, commonLocalizationData.textData);
            // Reached only when the key was missing from the language data; a key missing from the
            // common data too takes the normal font.
            if (textData == null || textData.fontType == LocalizationTextData.FontType.FontNormal)
            {
                return commonLocalizationData.commonFont;
            }
            else
            {
                return commonLocalizationData.fontAwesome;
            }
        }
        else
        {
            // When the key is missing and the common data is absent, textData is null here and the
            // normal font is used.
            if (textData == null || textData.fontType == LocalizationTextData.FontType.FontNormal)
            {
                return localizationData.commonFont;
            }
            else
            {
                return localizationData.fontAwesome; 
            }
        }
    }
    public LocalizationButtonData GetButtonData(string key)
    {
        LocalizationButtonData buttonData = GetButtonDataFromDataObject(key, localizationData.buttonData);
        if (buttonData == null && commonLocalizationData != null)
        {
            buttonData = GetButtonDataFromDataObject(key, commonLocalizationData.buttonData);
        }

        // A null result here means the key is absent from both sets, or from the language set when
        // no common data is assigned.
        if (buttonData == null)
        {
            Debug.LogErrorFormat("LocalizationManager LocalizationButtonData key {0} not found", key);
        }

        return buttonData;
    }
    public LocalizationButtonData GetButtonDataFromDataObject(string key, LocalizationButtonData[] buttonData)
    {
        for (int i = 0; i < buttonData.Length; i++)
        {
            if (buttonData[i].key == key)
            {
                return buttonData[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Only the key's presence in the language data decides which set is searched for the sprite; a
    /// key found in neither set gives null. which must be a valid index into the chosen family's
    /// array.
    /// </summary>
    public Sprite GetButtonSprite(string key,int which)
    {
        LocalizationButtonData buttonData = GetButtonDataFromDataObject(key, localizationData.buttonData);

        if (buttonData == null && commonLocalizationData != null)
        {
            return GetButtonSpriteFromDataObject(key, commonLocalizationData, which);
        }
        else
        {
            return GetButtonSpriteFromDataObject(key, localizationData, which);
        }
    }
    /// <summary>
    /// Returns slot which of the sprite family named by the entry's buttonType; for example, a
    /// Round entry with which 1 gives roundButton[1]. The break after the switch stops at the first
    /// matching key, and null comes back when no key matches.
    /// </summary>
    public Sprite GetButtonSpriteFromDataObject(string key, LocalizationData dataObject, int which)
    {
        Sprite returnSprite = null;
        for (int i = 0; i < dataObject.buttonData.Length; i++)
        {
            if (dataObject.buttonData[i].key == key)
            {
                switch (dataObject.buttonData[i].buttonType)
                {
                    case LocalizationButtonData.ButtonType.Special:
                        returnSprite = dataObject.specialButton[which];
                        break;
                    case LocalizationButtonData.ButtonType.Square:
                        returnSprite = dataObject.squareButton[which];
                        break;
                    case LocalizationButtonData.ButtonType.Round:
                        returnSprite = dataObject.roundButton[which];
                        break;
                    case LocalizationButtonData.ButtonType.Empty:
                        returnSprite = dataObject.emptyButton[which];
                        break;
                }
                break;
            }
        }
        return returnSprite;
    }
    public LocalizationImageData GetImageData(string key)
    {
        LocalizationImageData imageData = GetImageDataFromDataObject(key, localizationData.imageData);

        if (imageData == null && commonLocalizationData != null)
        {
            imageData = GetImageDataFromDataObject(key, commonLocalizationData.imageData);
        }

        if (imageData == null)
        {
            Debug.LogErrorFormat("LocalizationManager LocalizationImageData key {0} not found", key);
        }

        return imageData;
    }
    public LocalizationImageData GetImageDataFromDataObject(string key, LocalizationImageData[] imageData)
    {
		for (int i=0; i < imageData.Length; i++)
		{
			if (imageData[i].key == key)
			{
				return imageData[i];
			}
		}
		return null;
	}
}
