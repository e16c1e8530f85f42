using System.Collections.Generic;

/// <summary>
/// One part's slider values, 0..1 each, indexed by ObjectMaker.SliderType.
/// </summary>
[System.Serializable]
public struct ObjectSliderValues {
	public List<float> sliderValues;
}
