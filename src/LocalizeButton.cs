/*
 * On Start, applies the localized button entry for key: the slot 0 sprite goes to the button's own
 * Image, the slot 1 sprite to every Image tagged Overlay, and the entry's color block to the
 * button. An empty key leaves the button untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeButton : MonoBehaviour
{
	public string key = "";
    
    private void Start()
    {
        if (key.Length > 0)
        {
            LocalizationButtonData buttonData = LocalizationManager.Instance.GetButtonData(key);
            Button button = GetComponent<Button>();
            button.GetComponent<Image>().sprite = LocalizationManager.Instance.GetButtonSprite(key, 0);
            Image[] imgs = GetComponentsInChildren<Image>();
            foreach (var image in imgs)
            {
                if(image.tag == "Overlay")
                {
                    image.sprite = LocalizationManager.Instance.GetButtonSprite(key, 1);
                }
            }
            button.colors = buttonData.colorBlock;
        }
    }
}
