/*
 * Mirrors this object's scale on each axis where the reference transform's scale no longer equals
 * its value at Start, and restores the scale when that value returns.
 */
using UnityEngine;

public class FilpSprite : MonoBehaviour
{
    [Tooltip("the sprite origin scale.")]
    [SerializeField]
    private Vector3 originScale;
    private Vector3 relativeScale;
    [Tooltip("This sprite relative whitch obj's scale.")]
    [SerializeField]
    private Transform relativeToWhitchObj;
    private Vector3 changeValue = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        originScale = transform.localScale;
        relativeScale = relativeToWhitchObj.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        changeValue = originScale;
        // The serialized originScale is overwritten in Start. Any change counts, not only a change
        // of sign: a reference x going from 1 to 2 also negates x.
        if(relativeToWhitchObj.localScale.x != relativeScale.x)
        {
            changeValue.x = -originScale.x;
            
        }
        if(relativeToWhitchObj.localScale.y != relativeScale.y)
        {
            changeValue.y = -originScale.y;
        }
        if(relativeToWhitchObj.localScale.z != relativeScale.z)
        {
            changeValue.z = -originScale.z;
        }
        transform.localScale = changeValue;
    }
}
