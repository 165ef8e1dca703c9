/*
 * Lets the first touch drag any collider it hits within touchDistance. On Began it stores the hit
 * object, the object's screen depth, and the offset from the finger's world point, so the object
 * keeps its grab point instead of jumping. On Moved it projects the finger at that same depth and
 * adds the offset, which keeps the object on a plane facing the camera. Only Ended clears the
 * grabbed object.
 */
using UnityEngine;
 
public class ObjectMove3D : MonoBehaviour 
{
	private GameObject _collidedObject;
    public int touchDistance = 20;
    Vector3 objectsScreenPosition;
    Vector3 holdOffset;
     
    void Update()
    {
        TouchInput();
    }
     
    void TouchInput()
    {
        if(Input.touchCount > 0)
        {   
			RaycastHit hit;
			Ray  ray = Camera.main.ScreenPointToRay( Input.GetTouch(0).position );
		
			// The raycast only runs in the Began phase, so sliding a finger onto an object does
			// not pick it up.
			if(Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit, touchDistance))
			{
				_collidedObject = hit.collider.gameObject;
                 
				objectsScreenPosition = Camera.main.WorldToScreenPoint( _collidedObject.transform.position );
                holdOffset = _collidedObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, objectsScreenPosition.z));
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved && _collidedObject != null)
            {

                Vector3 objectsCurrentScreenPos = new Vector3( Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, objectsScreenPosition.z );
				
                Vector3 newWorldPos = Camera.main.ScreenToWorldPoint( objectsCurrentScreenPos ) + holdOffset;
				
				
				_collidedObject.transform.position = newWorldPos;
            }
			
			
			if( Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				_collidedObject = null;
			}
        }
	}
}
