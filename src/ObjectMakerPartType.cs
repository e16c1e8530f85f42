/*
 * Asset that holds a title, a description and a list of text strings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ObjectMaker/ObjectPartType", order = 1)]
public class ObjectMakerPartType : ScriptableObject {
	public string[] gameStrings;
	public string titleString;
	public string zone1Description;
}
