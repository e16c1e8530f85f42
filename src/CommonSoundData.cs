using UnityEngine;

/// <summary>
/// Sound effects shared by the games, handed to SoundManager.SetSoundData.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Common/Sound Data", order = 1)]
public class CommonSoundData : ScriptableObject {
	public SoundData[] sfx;
}
