using UnityEngine;

/// <summary>
/// Pillarboxes the camera when the screen's height/width ratio is below the target.
/// </summary>
[System.Serializable]
public class AspectRatioLimiter : MonoBehaviour
{
    public float targetAspectRatio = 1.5f; //Aspect ratio to be fixed

    public virtual void Start ()
    {
	    float screenAspectRatio = (1.0f*Screen.height)/(1.0f*Screen.width); 
	    // For a 600x600 screen, 1.0 / 1.5 gives 0.667: the rect is 0.667 wide, centred at x =
	    // 0.167.
	    float normalizedAspectRatio = screenAspectRatio / targetAspectRatio; 

        //Get camera component
        Camera camera = GetComponent("Camera") as Camera;

        //Resize camera rect
	    if(normalizedAspectRatio >= 1.0f) { return; }//If screen ratio is bigger than target then do nothing
        
        Rect rect = new Rect();
        rect = camera.rect;
        rect.width = normalizedAspectRatio;
        rect.height = 1.0f;
        rect.x = (1.0f - normalizedAspectRatio)/2;
        rect.y = 0;
        camera.rect = rect;
    }
}
