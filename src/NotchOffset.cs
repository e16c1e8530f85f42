/*
 * On screens that IsTallDevice reports as tall, lowers this object by topOffset local units, once
 * at Start.
 */
using UnityEngine;

public class NotchOffset : MonoBehaviour
{
    public float topOffset = 100.0f;

    private void Start()
    {
        if (CommonFunctions.Instance.IsTallDevice())
        {
            Vector3 loc = transform.localPosition;
            loc.y = loc.y - topOffset;
            transform.localPosition = loc;
        }
    }

    private void Update()
    {
        
    }
}
