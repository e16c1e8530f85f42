/*
 * Builds an editor UI with one button per configured part and a shared column of sliders, and
 * keeps for each part its own list of 0–1 slider values. Selecting a part loads its stored values
 * into the sliders. Each frame, Update copies any changed slider position back and reapplies that
 * part's sprite, scale, colors and pattern as shader properties on its SpriteRenderer. Randomize,
 * the color-group helpers and the string loader write the stored values directly, then reapply
 * them. Init must run before Update or any value method, because they index the lists it fills.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ObjectMaker : MonoBehaviour {

	public enum ObjectType {
		Body
	}

	public enum SliderType {
		Width,
		Height,
		Type,
		ColorGroup,
		Color1,
		Color2,
		Color3,
		Pattern
	}

    /// <summary>
    /// Index-aligned with objectSprites and objectValues: part i is drawn by sprite i and edited
    /// through value list i.
    /// </summary>
    public ObjectMakerPart[] objectPart;
	public GameObject buttonArea;
	public GameObject sliderObject;
	public GameObject sliderArea;

	/// <summary>
	/// Sprite 0 is the body; when there is more than one sprite, Update repositions sprites 1 and
	/// up against the body's width and height.
	/// </summary>
	public GameObject[] objectSprites;

	/// <summary>
	/// One slider is made per name, and slider j edits value j. Because values are read by
	/// SliderType position, this needs at least as many names as SliderType has members.
	/// </summary>
	public string[] sliderNames;

	public GameObject objectContainer;

	public ObjectMakerColorGroups colorGroups;

    /// <summary>
    /// Replaced by sliderNames.Length in Init, before it is used to size value lists or lay out
    /// sliders.
    /// </summary>
    protected int maxSliders = 6;

    protected List<GameObject> sliders = new List<GameObject>();
	protected List<GameObject> buttons = new List<GameObject>();

    /// <summary>
    /// One entry per part, in objectPart order; each holds one 0–1 value per slider.
    /// </summary>
    public List<ObjectSliderValues> objectValues = new List<ObjectSliderValues>();

    /// <summary>
    /// Scratch vector refilled in full on each ApplyObjectPartValues call before it is sent to the
    /// material.
    /// </summary>
    Vector4 partScale;
    /// <summary>
    /// -1 means no part is selected, which hides every slider and stops Update from reading them.
    /// </summary>
    protected int selectedButton;

    protected virtual void Awake() {
    }

    protected virtual void Start() {
		// Reverse ObjectContainer scale to compensate for GameArea scale
		Vector3 containerScale = transform.localScale;
		containerScale.x = 1f / containerScale.x;
		containerScale.y = 1f / containerScale.y;
		containerScale.z = 1f / containerScale.z;

		objectContainer.transform.localScale = containerScale;
	}

    public void Init() {
        // Set first because PositionButtons sizes each value list with it and PositionSliders lays
        // out the column with it. Calling Init again would add a second set of buttons, sliders
        // and values.
        maxSliders = sliderNames.Length;

        PositionButtons();
        PositionSliders();

        SelectButton(0);
        ApplyObjectValues();
    }

    void PositionButtons() {
		// Button creation
		float maxWidth = 0.25f;
		// Buttons share the width evenly but are capped at a quarter each. With 3 parts, 1/3 is
		// capped to 0.25, so the anchors run 0–0.25, 0.25–0.5 and 0.5–0.75. With 5 parts each
		// button gets 0.2.
		float buttonWidth = 1f / objectPart.Length;
		
		if(buttonWidth > maxWidth) {
			buttonWidth = maxWidth;
		}

		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectMakerPart part = objectPart[i];
            ObjectSliderValues value = default(ObjectSliderValues);

            // reset all default settings so side effects don't accumulate
            value.sliderValues = new List<float>();

			// Create temp default values
			for(int j = 0; j < maxSliders; ++j) {
				// Every value starts at 1, so each slider begins at its maximum and each indexed
				// choice begins at its last entry.
				value.sliderValues.Add(1f);
			}

			objectValues.Add (value);

			// Create button
			RectTransform buttonRectTransform = part.partButton.GetComponent<RectTransform>();
			GameObject button = Instantiate(part.partButton, buttonRectTransform.position, Quaternion.identity);

			button.transform.SetParent(buttonArea.transform);

			Vector2 anchorMin = new Vector2(buttonWidth * i, buttonRectTransform.anchorMin.y);
			Vector2 anchorMax = new Vector2(buttonWidth * (i + 1), buttonRectTransform.anchorMax.y);

			button.GetComponent<RectTransform>().anchorMin = anchorMin;
			button.GetComponent<RectTransform>().anchorMax = anchorMax;
			button.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1);

			ResetObjectTransform(button);

			// Copies the index for each pass, because the lambda would otherwise capture the loop
			// variable and see its final value.
			int buttonIndex = i;
			button.GetComponentInChildren<Button>().onClick.AddListener(() => SelectButton(buttonIndex));

			// Set button name
			button.GetComponentInChildren<Text>().text = part.partName;

			buttons.Add(button);
		}
	}

	void ResetObjectTransform(GameObject gameObject) {
		// Zeroing the offsets makes the rectangle fill exactly the anchor band set above.
		gameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		gameObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
	}

	void PositionSliders() {
		// Slider creation
		float sizeToPositionMultiplier = 1f / maxSliders;

		for(int j = 0; j < sliderNames.Length; j++) {
			RectTransform sliderRectTransform = sliderObject.GetComponent<RectTransform>();

			// Create slider
			GameObject slider = Instantiate(sliderObject, sliderRectTransform.position, Quaternion.identity);
			slider.transform.SetParent(sliderArea.transform);

			// Sliders stack from the top. With 4 sliders, slider 0 spans 0.75–1 of the area's
			// height and slider 3 spans 0–0.25.
			Vector2 anchorMin = new Vector2(sliderRectTransform.anchorMin.x, sizeToPositionMultiplier * (maxSliders - j - 1));
			Vector2 anchorMax = new Vector2(sliderRectTransform.anchorMax.x, sizeToPositionMultiplier * (maxSliders - j));

			slider.GetComponent<RectTransform>().anchorMin = anchorMin;
			slider.GetComponent<RectTransform>().anchorMax = anchorMax;
			ResetObjectTransform(slider);
			slider.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

			// Set slider name
			slider.GetComponentInChildren<Text>().text = sliderNames[j];

			sliders.Add(slider);
		}
	}

    void SelectButton(int which) {
        selectedButton = which;

        ShowSlidersForSelectedButton();
	}

	void ShowSlidersForSelectedButton() {
		// partSliders must have an entry for each slider. Writing the stored value into the UI
		// lets Update see no difference, so switching parts does not rewrite anything.
		if(selectedButton > -1) {
			ObjectMakerPart part = objectPart[selectedButton];
			ObjectSliderValues value = objectValues[selectedButton];

			for(int i = 0; i < sliders.Count; ++i) {
				sliders[i].SetActive(part.partSliders[i]);
				
				// Set value from object settings
				sliders[i].GetComponentInChildren<Slider>().value = value.sliderValues[i];
			}
		} else {
			for(int i = 0; i < sliders.Count; ++i) {
				sliders[i].SetActive(false);
			}
		}
	}

	protected virtual void Update() {
		// Only the enabled sliders of the selected part are polled. Re-selecting the button every
		// frame keeps it highlighted after clicks elsewhere.
		if(selectedButton > -1) {
			ObjectMakerPart part = objectPart[selectedButton];

			for(int j = 0; j < part.partSliders.Length; j++) {
				if(part.partSliders[j]) {
					PerformObjectMakerSliderAction(j);
				}
			}

			var button = buttons[selectedButton].GetComponentInChildren<Button>();

            button.Select();
            button.OnSelect(null);
		}

		if(objectSprites.Length > 1) {
			// Move fins
			float width = objectValues[0].sliderValues[0];
			float height = objectValues[0].sliderValues[1];

			for(int i = 1; i < objectValues.Count; ++i) {
                GameObject sprite = objectSprites[i];
				Vector3 pos = sprite.GetComponent<Transform>().localPosition;

                ObjectMakerPart part = objectPart[i];

				// Each offset is interpolated between the x,y position at slider 0 and the z,w
				// position at slider 1. For example, with x = -1, z = 1 and width 0.5, pos.x = 2 *
				// 0.5 - 1 = 0.
				pos.x = (part.bodyRelativePosition.z - part.bodyRelativePosition.x) * width + part.bodyRelativePosition.x;
				pos.y = (part.bodyRelativePosition.w - part.bodyRelativePosition.y) * height + part.bodyRelativePosition.y;
				
				sprite.GetComponent<Transform>().localPosition = pos;
			}
		}
	}

	void PerformObjectMakerSliderAction(int sliderIndex) {
		if(selectedButton > -1){
			Slider slider = sliders[sliderIndex].GetComponentInChildren<Slider>();

			ObjectSliderValues value = objectValues[selectedButton];

			float sliderValue = slider.value;

			// The Approximately check means the part is reapplied only on a real change, not every
			// frame. The value is then written back into the list so the change is kept.
			if(!Mathf.Approximately(sliderValue, objectValues[selectedButton].sliderValues[sliderIndex])) {
				value.sliderValues[sliderIndex] = sliderValue;
				objectValues[selectedButton] = value;

				ApplyObjectPartValues(selectedButton);
			}
		}
	}

	void ApplyObjectValues() {
        for (int i = 0; i < objectPart.Length; ++i) {
            ApplyObjectPartValues(i);
        }
	}

	/// <summary>
	/// Turns one part's 0–1 values into renderer state. Each scale axis interpolates between a
	/// minimum in part.scale x,y and a maximum in z,w, and each indexed choice comes from
	/// floor(min(count - 1, value * count)). Renderer.material gives this renderer its own material
	/// copy, so the shader values set here belong to this part alone.
	/// </summary>
	void ApplyObjectPartValues(int partIndex) {
		ObjectMakerPart part = objectPart[partIndex];
		ObjectSliderValues value = objectValues[partIndex];
		SpriteRenderer renderer = objectSprites[partIndex].GetComponent<SpriteRenderer>();

		if (part.patternSprite != null && part.patternSprite.texture) {
			renderer.material.SetTexture ("_PatternTex", part.patternSprite.texture);
		}

		partScale.x = GetValueFromSlider(value.sliderValues[(int)SliderType.Width], part.scale.x, part.scale.z);
		partScale.y = GetValueFromSlider(value.sliderValues[(int)SliderType.Height], part.scale.y, part.scale.w);
		partScale.z = part.atlastTiles.x;
		partScale.w = part.atlastTiles.y;

		// Only used in the branch where the part has no colors of its own, so there it is always
		// the shared group count.
		int maxColorGroupValue = (part.colorGroup != null && part.colorGroup.colors.Length > 0) ? 1 : colorGroups.colorGroups.Length;

		if(part.partSliders[(int)SliderType.Width] || part.partSliders[(int)SliderType.Height]) {
			renderer.material.SetVector("_Scaling", partScale);

			renderer.material.SetFloat("_Align", part.scaleAlignment);
		}

		// For example, with 4 sprites, 0.6 gives floor(2.4) = 2. A value of 1 gives 4, which is
		// capped to index 3.
		int typeValue = (int)Mathf.Floor(
            GetValueFromSliderWithLimit(
                value.sliderValues[(int)SliderType.Type],
                0,
                part.typeSprites.Length,
                part.typeSprites.Length - 1
            )
        );

		// Type selection
		if(part.partSliders[(int)SliderType.Type]) {
			renderer.sprite = part.typeSprites[typeValue];
		}

		Color colorRed, colorGreen, colorBlue;

		// Colors
		if(part.colorGroup != null && part.colorGroup.colors.Length > 0) {
			// Override colors
			colorRed = part.colorGroup.colors[(0 % part.colorGroup.colors.Length)];
			colorGreen = part.colorGroup.colors[(1 % part.colorGroup.colors.Length)];
			colorBlue = part.colorGroup.colors[(2 % part.colorGroup.colors.Length)];
		} else {
            int colorGroupValue = (int)Mathf.Floor(
                GetValueFromSliderWithLimit(
                    value.sliderValues[(int)SliderType.ColorGroup],
                    0,
                    maxColorGroupValue,
                    maxColorGroupValue - 1
                )
            );

			// Picks a shared group with the same floor-and-cap rule, then takes up to three
			// entries from it, one per color slider.
			ObjectMakerColorGroup colorGroup = colorGroups.colorGroups[colorGroupValue];

            int redValue = (int)Mathf.Floor(
                GetValueFromSliderWithLimit(
                    value.sliderValues[(int)SliderType.Color1],
                    0,
                    colorGroup.colors.Length,
                    colorGroup.colors.Length - 1
                )
            );
            int greenValue = (int)Mathf.Floor(
                GetValueFromSliderWithLimit(
                    value.sliderValues[(int)SliderType.Color2],
                    0,
                    colorGroup.colors.Length,
                    colorGroup.colors.Length - 1
                )
            );
            int blueValue = (int)Mathf.Floor(
                GetValueFromSliderWithLimit(
                    value.sliderValues[(int)SliderType.Color3],
                    0,
                    colorGroup.colors.Length,
                    colorGroup.colors.Length - 1
                )
            );

			colorRed = colorGroup.colors[redValue];
			colorGreen = colorGroup.colors[greenValue];
			colorBlue = colorGroup.colors[blueValue];
		}

		ApplyColor(partIndex, colorRed, colorGreen, colorBlue);

		int patternValue = (int)Mathf.Floor(GetValueFromSliderWithLimit(
			value.sliderValues[(int)SliderType.Pattern],
			0,
			part.patternAtlas.Length,
			part.patternAtlas.Length - 1
			));

		// Pattern selection
		if(part.partSliders[(int)SliderType.Pattern]) {
			// Scaling is sent again here, so the pattern gets the atlas tiles even when the width
			// and height sliders are off.
			renderer.material.SetVector("_Scaling", partScale);
			renderer.material.SetVector("_PatternAtlasTiles", part.patternAtlas[patternValue]);
		}
	}

	public void ApplyColor(int partIndex, Color redColor, Color greenColor, Color blueColor) {
		ObjectMakerPart part = objectPart[partIndex];
		SpriteRenderer renderer = objectSprites[partIndex].GetComponent<SpriteRenderer>();

		// Tints are written only when the part enables the ColorGroup slider and the matching
		// color slider.
		if(part.partSliders[(int)SliderType.ColorGroup]) {

			if(part.partSliders[(int)SliderType.Color1]) {
				renderer.material.SetColor("_ColorRedTint", redColor);
			}

			if(part.partSliders[(int)SliderType.Color2]) {
				renderer.material.SetColor("_ColorGreenTint", greenColor);
			}

			if(part.partSliders[(int)SliderType.Color3]) {
				renderer.material.SetColor("_ColorBlueTint", blueColor);
			}
		}
	}

	float GetValueFromSlider(float sliderValue, float minValue, float maxValue) {
		// Linear mapping: 0 gives minValue and 1 gives maxValue. For example, 0.25 between 2 and 6
		// gives 3.
		return ((sliderValue * (maxValue - minValue)) + minValue);
	}

	float GetValueFromSliderWithLimit(float sliderValue, float minValue, float maxValue, float limitValue) {
		// Caps the result so that an input of 1 cannot produce an index one past the end.
		return Mathf.Min(limitValue, GetValueFromSlider (sliderValue, minValue, maxValue));
	}

	public void Randomize() {
		// Deselect all
		SelectButton (-1);

		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectSliderValues value = objectValues[i];

			for(int j = 0; j < value.sliderValues.Count; ++j) {
                // Unity's Random.value lies in 0–1 inclusive, the same range the sliders produce.
                value.sliderValues[j] = Random.value;
			}

			objectValues[i] = value;

			ObjectMakerPart part = objectPart[i];
			bool randomizeColorGroup = part.randomizeColorGroup;
			part.randomizeColorGroup = false;
			ApplyObjectPartValues(i);
			part.randomizeColorGroup = randomizeColorGroup;
		}
	}

	/// <summary>
	/// Parts with their own colors are skipped so that their override colors stay.
	/// </summary>
	public void SetColorToAllParts(Color redColor, Color greenColor, Color blueColor) {
		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectMakerPart part = objectPart[i];

			if(part.colorGroup == null || part.colorGroup.colors.Length == 0) {
				ApplyColor(i, redColor, greenColor, blueColor);
			}
		}
	}

	public void SetRandomColorsFromColorGroupToAllParts(float colorGroupSliderValue) {
		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectMakerPart part = objectPart[i];
			ObjectSliderValues value = objectValues[i];

			value.sliderValues[(int)SliderType.ColorGroup] = colorGroupSliderValue;

            // Uses the same floor-and-cap rule as the sliders. For example, 0.5 with 3 groups
            // gives group index 1.
            int colorGroupIndex = (int)Mathf.Floor(colorGroupSliderValue * colorGroups.colorGroups.Length);
            colorGroupIndex = Mathf.Min(colorGroupIndex, colorGroups.colorGroups.Length - 1);
			Color[] colors = colorGroups.colorGroups[colorGroupIndex].colors;

			// The new slider values are stored for every part, but colors are applied only to
			// parts without their own colors.
			value.sliderValues[(int)SliderType.Color1] = part.limitRedToFirstColor ? 0f : Random.value;
			value.sliderValues[(int)SliderType.Color2] = Random.value;
			value.sliderValues[(int)SliderType.Color3] = Random.value;

			// Re-roll until the color is not the first color
			// Meant for hair color
			if(part.ignoreFirstColor && colors.Length > 1) {
                for (int j = (int)SliderType.Color1; j <= (int)SliderType.Color3; ++j) {
                    // A value below 1/count maps to index 0. With 4 colors, any roll below 0.25 is
                    // redrawn. When limitRedToFirstColor is also set, this loop replaces its zero.
                    while(value.sliderValues[j] < 1f / colors.Length) {
                        value.sliderValues[j] = Random.value;
                    }
                }
			}

			// Random.value can return 1, so the index is capped the way the sliders' are.
			Color colorRed = colors[(int)Mathf.Floor(GetValueFromSliderWithLimit(value.sliderValues[(int)SliderType.Color1], 0, colors.Length, colors.Length - 1))];
			Color colorGreen = colors[(int)Mathf.Floor(GetValueFromSliderWithLimit(value.sliderValues[(int)SliderType.Color2], 0, colors.Length, colors.Length - 1))];
			Color colorBlue = colors[(int)Mathf.Floor(GetValueFromSliderWithLimit(value.sliderValues[(int)SliderType.Color3], 0, colors.Length, colors.Length - 1))];

			if(part.colorGroup == null || part.colorGroup.colors.Length == 0) {
				ApplyColor(i, colorRed, colorGreen, colorBlue);
			}
		}

		// Pushes the new values into the shown sliders so the next Update keeps them.
		ShowSlidersForSelectedButton();
	}

	public void GetSliderValues(List<float> sliderValues) {
		// The list is cleared first, then filled with every part's values in part order, one after
		// another.
		sliderValues.Clear();

		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectSliderValues value = objectValues[i];

            for (int j = 0; j < value.sliderValues.Count; ++j) {
                sliderValues.Add(value.sliderValues[j]);
            }
		}
	}

	public string GetSliderValuesString() {
		string s = "";

		for(int i = 0; i < objectPart.Length; ++i) {
			ObjectSliderValues value = objectValues[i];

            for (int j = 0; j < value.sliderValues.Count; ++j) {
                // Invariant culture always writes '.' as the decimal mark, which keeps ',' free as
                // the separator. For example, two parts with two values each give "0.5,1|0,0.25".
                s += value.sliderValues[j].ToString(CultureInfo.InvariantCulture) + ((j < value.sliderValues.Count - 1) ? "," : "");
            }

            s += (i < objectPart.Length - 1) ? "|" : "";
		}

		return s;
	}

	public void SetSliderValuesFromString(string sliderValuesString) {
		// An empty string changes nothing. Otherwise there must be at least one '|' segment per
		// part. Each segment overwrites values from index 0 onward, and float.Parse throws on text
		// it cannot read.
		if(sliderValuesString.Length > 0) {
			string[] objectValuesArray = sliderValuesString.Split(new[] {'|'});

			for(int i = 0; i < objectPart.Length; ++i) {
				string[] sliderValuesArray = objectValuesArray[i].Split(new[] {','});
				ObjectSliderValues value = objectValues[i];

				for(int j = 0; j < sliderValuesArray.Length; ++j) {
					value.sliderValues[j] = float.Parse(sliderValuesArray[j], CultureInfo.InvariantCulture);
				}

				objectValues[i] = value;

				ApplyObjectPartValues(i);
			}

			// The shown sliders take the loaded values, so the next Update keeps them.
			ShowSlidersForSelectedButton();
		}
	}

	public void SetColorsFromSpecialColorGroup(Color[] colorGroup) {
		// The array needs at least one color. Colors wrap as in a part's own color override, then
		// go to every part without its own colors.
		Color colorRed = colorGroup[(0 % colorGroup.Length)];
		Color colorGreen = colorGroup[(1 % colorGroup.Length)];
		Color colorBlue = colorGroup[(2 % colorGroup.Length)];

		SetColorToAllParts(colorRed, colorGreen, colorBlue);
	}

	public void TestSliderStringValues() {
		// Round trip: the values are logged, parsed back and reapplied to every part.
		string sliderValuesString = GetSliderValuesString();

		Debug.Log(sliderValuesString);

		SetSliderValuesFromString(sliderValuesString);
	}
}
