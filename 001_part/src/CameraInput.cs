/*
 * Saves the UICamera's event mask in Start, so LockInput can set it to zero and block all UI
 * events, and UnlockInput can restore it.
 */
using UnityEngine;

[System.Serializable]
public class CameraInput : MonoBehaviour
{
    private LayerMask eventLayer;
    private UICamera cam;

    public virtual void Start ()
    {
        cam = GetComponent("UICamera") as UICamera;
        eventLayer = cam.eventReceiverMask;
    }

    public virtual void LockInput ()
    {
        cam.eventReceiverMask = 0;
    }

    public virtual void UnlockInput ()
    {
        cam.eventReceiverMask = eventLayer;
    }
}
