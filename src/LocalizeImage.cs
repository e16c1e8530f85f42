/*
 * On Start, replaces the Image's sprite and color with the localized entry for key and shifts its
 * local position by the entry's offset once; an empty key skips all of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour {

	public string key = "";

	// Use this for initialization
	void Start () {
		if (key.Length > 0)
		{
			LocalizationImageData imageData = LocalizationManager.Instance.GetImageData(key);

			Image img = GetComponent<Image>();

			img.sprite = imageData.image;
			img.color = imageData.color;

			Vector3 newPosition = img.transform.localPosition;
			newPosition += imageData.offset;
			img.transform.localPosition = newPosition;
		}
	}
}
