/*
 * Turns touch taps into OnMouseDown messages on iOS and Android. Each touch that begins this frame
 * is raycast from the camera into 3D physics, and the object hit receives OnMouseDown if it
 * handles it.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour
{
    public Camera cameraPrincipal;

    void Start()
    {
        // Falls back to the camera tagged MainCamera when none is assigned.
        if (cameraPrincipal == null)
        {
            cameraPrincipal = Camera.main;
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
                Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        RaycastHit hit = new RaycastHit();
                        Ray ray = cameraPrincipal.ScreenPointToRay(Input.GetTouch(i).position);
                
                        if (Physics.Raycast(ray, out hit))
                        {
                            // DontRequireReceiver avoids an error when the hit object has no
                            // OnMouseDown handler.
                            hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                        }                    
                    }
                }
            }
        }
    }
}
