/*
 * Tints the attached UISprite through two entry points, each of which acts only when type matches.
 * Of the two calls, an object responds only to the one matching its setting, and SPRITE is the
 * default.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SpriteColorizer : MonoBehaviour
{
	public COLORIZE_TYPE type;

	public SpriteColorizer()
	{
		this.type = COLORIZE_TYPE.SPRITE;
	}

	public virtual void ColorizeSprite(Color c)
	{
		if (this.type == COLORIZE_TYPE.SPRITE)
		{
			(((this.GetComponent("UISprite") as UISprite) as UIWidget)).color = c;
		}
	}

	public virtual void ColorizeFlat(Color c)
	{
		if (this.type == COLORIZE_TYPE.FLAT)
		{
			(((this.GetComponent("UISprite") as UISprite) as UIWidget)).color = c;
		}
	}
}
