/*
 * Asset that holds the shared color groups that parts choose from.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ObjectMaker/ColorGroups", order = 1)]
public class ObjectMakerColorGroups : ScriptableObject {
	public ObjectMakerColorGroup[] colorGroups;
}
