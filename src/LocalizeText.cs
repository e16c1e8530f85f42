using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour {

	public string key = "";

	public bool applied;
	private Text myText;
    public int test;

	// Use this for initialization
	void Awake () {
		// Cached in Awake because OnEnable, which uses it, runs before Start.
		myText = GetComponent<Text>();
	}

	/// <summary>
	/// The text is applied once in Start; later enables only reapply the colour.
	/// </summary>
	void Start()
	{
		SetData();
	}

    void SetData()
    {
		if (key.Length > 0)
		{
			LocalizationTextData textData = LocalizationManager.Instance.GetTextData(key);

			//this might cause issues with texts that store their value instead of computing it at runtime, since this is assigning it a value
			//its meant to store. so just fyi.
			myText.text = textData.value.Length > 0 ? textData.value : myText.text;
			myText.color = textData.color;
            // The font is resolved separately and expects the key in the language data.
            myText.font = LocalizationManager.Instance.GetFontForTextDataKey(key);

			//default font size is significantly large, so don't update if there's no value
			//side note: might want to reconsider the 'size-by-object' logic in the future
			myText.fontSize = textData.fontSize > 0 ? textData.fontSize : myText.fontSize;

			if(key.Equals("gameplay cost"))
			{
				Debug.LogFormat("localizeText {0} new color {1} font {2}", key, myText.color, myText.font);
			}

			// The offset is relative, so calling this again would move the text a second time.
			Vector3 newPosition = myText.transform.localPosition;
			newPosition += textData.offset;
			myText.transform.localPosition = newPosition;
		}
	}

	void SetColor()
	{
		LocalizationTextData textData = LocalizationManager.Instance.GetTextData(key);

		// Restores the data's colour each time the object is enabled, in case other code changed
		// it.
		if (textData != null && myText.color != textData.color)
		{
			if(key.Equals("gameplay cost"))
			{
				Debug.LogFormat("WRONG COLOR! test {3}, key {0} color {1} new color {2}", key, myText.color, textData.color, test);
			}

			myText.color = textData.color;
		}
	}

    private void OnEnable()
    {
		SetColor();
	}

    // Update is called once per frame
    void Update () {
		
	}
}
