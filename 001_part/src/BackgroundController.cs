/*
 * Slowly spins the background and cross-fades its color and all cloud sprites between day and
 * evening palettes. DayToEvening or EveningToDay sets the start and end colors and a countdown,
 * and Update blends toward the end colors until the countdown expires. The background may be a
 * sprite, a gradient quad, both or neither; each is updated only if found.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundController : MonoBehaviour
{
	public float rotateAngle;
	public Color backgroundColorDay;
	public Color backgroundColorEvening;
	public Color cloudColorDay;
	public Color cloudColorEvening;
	
	Color fromColorBG;
	Color fromColorCloud;
	Color toColorBG;
	Color toColorCloud;
	float timer;
	float timerMax;
	
	UISprite bg_spr;
	GradientQuad bg_grd;
	UISprite[] cloud_spr;
	
	public BackgroundController ()
	{
		rotateAngle = 2f;
	}
	
	public virtual void Start ()
	{
		bg_spr = (UISprite)GetComponent ("UISprite");
		bg_grd = (GradientQuad)GetComponent ("GradientQuad");
		
		if (bg_spr != null)
			bg_spr.color = backgroundColorDay;
		if (bg_grd != null) {
			bg_grd.Init ();
			bg_grd.SetColor (backgroundColorDay);
		}
		
		// Clouds are the children of a sibling named CloudParent; without it cloud_spr stays null
		// and only the background fades.
		Transform cloudParent = transform.parent.FindChild ("CloudParent");
		
		if (cloudParent != null) {
			
			cloud_spr = new UISprite[cloudParent.childCount];
			for (int i=0; i<cloudParent.childCount; i++) {
				cloud_spr [i] = (UISprite)cloudParent.GetChild (i).GetComponent ("UISprite");
			}
		}
	}
	
	public virtual void Update ()
	{
		// Spin speed is rotateAngle degrees per second scaled by the fever modifier, clockwise
		// about the view axis.
		transform.Rotate ((-Vector3.forward) * Time.deltaTime * rotateAngle * Manager.feverModifier);
		
		if (timer > 0) {
			timer -= Time.deltaTime;
			
			if (bg_spr != null)
				bg_spr.color = Color.Lerp (fromColorBG, toColorBG, Mathf.SmoothStep (1, 0, timer / timerMax));
			
			if (bg_grd != null)
				bg_grd.SetColor (Color.Lerp (fromColorBG, toColorBG, Mathf.SmoothStep (1, 0, timer / timerMax)));
			
			Color newCloudColor = Color.Lerp (fromColorCloud, toColorCloud, Mathf.SmoothStep (1, 0, timer / timerMax));
			if (cloud_spr != null) {
				foreach (UISprite cloud in cloud_spr) {
					cloud.color = newCloudColor;
				}
			}
			
			
			// The last frame can push timer below zero, so the end colors are set exactly here.
			if (timer <= 0) {
				timer = 0;
				
				if (bg_spr != null)
					bg_spr.color = toColorBG;
				if (bg_grd != null)
					bg_grd.SetColor (toColorBG);
				
				if (cloud_spr != null) {
					foreach (UISprite cloud in cloud_spr) {
						cloud.color = toColorCloud;
					}
				}
			} 
		}
	}
	
	public virtual void DayToEvening (float duration)
	{
		// A duration of zero or less starts no fade, since Update only blends while timer is above
		// zero.
		timer = duration;
		timerMax = timer;
		fromColorBG = backgroundColorDay;
		toColorBG = backgroundColorEvening;
		fromColorCloud = cloudColorDay;
		toColorCloud = cloudColorEvening;
	}
	
	public virtual void EveningToDay (float duration)
	{
		timer = duration;
		timerMax = timer;
		fromColorBG = backgroundColorEvening;
		toColorBG = backgroundColorDay;
		fromColorCloud = cloudColorEvening;
		toColorCloud = cloudColorDay;
	}
}
