using UnityEngine;

/* 
 * CommonVersionData data is the min version of common code that we'll support on a device. This gets saved in playerprefs
 */

[CreateAssetMenu(fileName = "Data", menuName = "Common/Version Data", order = 1)]
public class CommonVersionData : ScriptableObject {

    //MAKE SURE THIS IS THE CORRESPONDING COMMON CODE VERSION TO USE ON THAT APP
    //OTHERWISE THEY WILL BE FORCED TO INTERACT WITH AN OLDER VERSION OF THE GAME
    public float version = 0.1f;

    //MAKE SURE THIS INCREMENT ALLOWS ROOM FOR THE NEXTEST PATCH
    public float increment = 0.01f;
}
