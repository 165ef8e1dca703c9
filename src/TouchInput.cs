/*
 * Drags touchTransform with the first touch, keeping it on a plane at the screen depth measured
 * once in Awake from the main camera. Only the Moved phase moves the object. Because holdOffset
 * stays zero, the object's centre snaps under the finger.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour 
{
    public GameObject touchTransform;
       
    Vector3 objectsScreenPosition = Vector3.zero;
    Vector3 holdOffset = Vector3.zero;
     
    void Awake () {
        objectsScreenPosition = Camera.main.WorldToScreenPoint( touchTransform.transform.position );
    }
     
    void Update() 
    {
        Touch();
    }
     
    void Touch()
    {
        if(Input.touchCount > 0)
        {   
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                Vector3 objectsCurrentScreenPos = new Vector3( Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, objectsScreenPosition.z );
                Vector3 newWorldPos = Camera.main.ScreenToWorldPoint( objectsCurrentScreenPos ) + holdOffset;
                touchTransform.transform.position = newWorldPos;
            }
        }
	}
}
