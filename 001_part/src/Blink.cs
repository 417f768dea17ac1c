/*
 * Blends the renderer's material colour between color1 and color2 while the timer runs, and flips
 * the blend direction each time it expires. StartBlink begins the cycle; StopBlink ends it and
 * leaves the last colour set.
 */
using UnityEngine;

[System.Serializable]
public class Blink : MonoBehaviour
{
    private float timer;
    private bool state;
   
    public float durationOn;
    public float durationOff;

    private float maxTimer;
    private float maxDuration = 1;
   
    public Color color1;
    public Color color2;

    public virtual void Update ()
    {
        if(timer > 0)
        {
            timer -= TimeManager.deltaTime;

            if(state)
                renderer.material.color = Color.Lerp(color1, color2, timer / durationOff);
            else
                renderer.material.color =  Color.Lerp(color1, color2, 1 - timer / durationOff);

            if(timer < 0)
            {
                // Restarting from durationOn keeps it blinking until StopBlink.
                state = !state;
                timer = durationOn;
            }
       }
    }

    public virtual void StartBlink ()
    {
        timer = durationOn;
        maxTimer = maxDuration;
        state = true;
    }

    public virtual void StopBlink ()
    {
        timer = 0;
        state = false;
    }
}
