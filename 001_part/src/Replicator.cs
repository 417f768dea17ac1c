/*
 * Fills a horizontal band with randomly picked copies of the source prefabs and then recycles them
 * as the layer moves. Start works out the band's edges from a camera's viewport and spawns copies
 * from left to right. For each copy it stores a sprite in objects and a matching flag in
 * groupFlags. Update calls CheckReplication, which either leapfrogs a fixed set of copies past
 * each other or wraps any copy beyond the right edge back to the left edge. ShowLayer switches the
 * same stored copies on or off.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Replicator : MonoBehaviour
{
	public bool debug;
	
	public Transform[] source;
	public float overlapMargin;
	public bool randomMargin = true;
	public int depth;
	public bool foreground;
	public bool gui;
	
	private float cameraScreenMaxX;
	private float cameraScreenMinX;
	
	public float sizeRatio;
	public float verticalNormalizedPosition;
	public bool hiddenInMenu;
	public bool useAnchorSwap;
	public bool useContinuousLink;
	/// <summary>
	/// Number of copies spawned in continuous mode; Start raises it from 2 to 3 when the first
	/// copy's collider is narrower than 640 times Utils.DESIGN_RATIO.
	/// </summary>
	private int continousCount = 2;
	/// <summary>
	/// How many widths the next recycled copy moves left; it grows by one per recycle until it
	/// equals continousCount.
	/// </summary>
	private int continousDecal = 1;
	public float offsideMargin;
	public float startOffset;
	public bool cloudControlled;
	
	/// <summary>
	/// Index into objects of the copy that CheckReplication watches in continuous mode.
	/// </summary>
	private int continuousPtr;
	private UnityScript.Lang.Array objects;
	/// <summary>
	/// Parallel to objects: entry i is true when objects[i] is the first child sprite of a group
	/// root, not a sprite on the root itself.
	/// </summary>
	private UnityScript.Lang.Array groupFlags;
	private int count;
	/// <summary>
	/// Scratch flag that every method reuses for the entry it is handling.
	/// </summary>
	private bool isParent;
	
	public virtual void Start ()
	{
		objects = new UnityScript.Lang.Array();
		groupFlags = new UnityScript.Lang.Array();
		
		UISprite next = null;
		Camera used = null;
		if (foreground)
		{
			used = (Camera)GameObject.Find("ForegroundCamera").GetComponent("Camera");
		}
		else if (gui)
		{
			used = (Camera)GameObject.Find("GUICamera").GetComponent("Camera");
		}
		else
		{
			used = (Camera)Camera.main;
		}
		
		// Depth of this object in front of the chosen camera, so both edge points are taken in the
		// layer's own plane.
		float z = used.WorldToViewportPoint(this.transform.position).z;
		
		cameraScreenMaxX = used.ViewportToWorldPoint(new Vector3(1, 0.5f, z)).x;
		// The left edge sits at offsideMargin of the viewport width; 0 gives the viewport's own
		// left edge.
		cameraScreenMinX = used.ViewportToWorldPoint(new Vector3(offsideMargin, 0.5f, z)).x;
		
		// Caps the spawn loop at 30 copies, whatever the other conditions say.
		int err = 30;
		
		float nextObjectStart = cameraScreenMinX + startOffset;
		Transform obj = null;
		// Start x of the current slot; this local hides the debug field inside Start.
		float debug = nextObjectStart;
		// Continuous mode spawns exactly continousCount copies; otherwise copies are laid out
		// until the next start reaches the right edge.
		for (int i = 0; (useContinuousLink && i < continousCount || !useContinuousLink && nextObjectStart < cameraScreenMaxX) && err > 0; err--, i++)
		{
			debug = nextObjectStart;
			
			// Random.Range with int bounds excludes the upper bound, so any index of source can
			// come out; source must hold at least one prefab.
			obj = (Transform)Instantiate(source[((int)Mathf.Floor(UnityEngine.Random.Range(0, source.Length)))]);
			obj.parent = this.transform;
			obj.localPosition = new Vector3(obj.localPosition.x, 0, obj.localPosition.z);
			obj.position = new Vector3(nextObjectStart, obj.position.y, obj.position.z);
			obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, 0);
			next = (UISprite)obj.GetComponent("UISprite");
			
			if (useContinuousLink && i == 0)
			{
				if ((((BoxCollider)obj.collider)).size.x < (640 * Utils.DESIGN_RATIO()))
				{
					continousCount = 3;
				}
			}
			
			if ((bool)next)
			{
				next.MakePixelPerfect();
				isParent = false;
				next.depth = depth;
				next.pivot = UIWidget.Pivot.BottomRight;
			}
			else
			{
				obj.localScale = Vector3.one;
				// With no UISprite on the root, the copy is a group whose sprite is its first
				// child; in continuous mode every group after the first starts hidden until
				// CheckReplication activates it.
				next = (UISprite)obj.GetChild(0).GetComponent("UISprite");
				isParent = true;
				if (useContinuousLink && i > 0)
				{
					obj.gameObject.SetActive(false);
				}
			}
			
			// Scales the copy's offset from its slot start by 1 minus the margin; with
			// randomMargin, a new margin between 0 and overlapMargin is drawn for each copy.
			if (!randomMargin)
			{
				obj.position = new Vector3((debug + (obj.position.x - debug) * (1 - overlapMargin)), obj.position.y, obj.position.z);
			}
			else
			{
				obj.position = new Vector3((debug + (obj.position.x - debug) * (1 - (UnityEngine.Random.Range(0, overlapMargin)))), obj.position.y, obj.position.z);
			}
			
			// Groups in continuous mode leave nextObjectStart unchanged, so those copies share one
			// start and CheckReplication spreads them out.
			if (!isParent)
			{ //THIS IS A SINGLE SPRITE
				nextObjectStart = obj.position.x;
				next.pivot = UIWidget.Pivot.BottomLeft;
			}
			else if (!useContinuousLink)
			{ //THIS IS A GROUP THAT USES ANCHORS
				nextObjectStart = obj.position.x + ((BoxCollider)obj.collider).bounds.size.x;
			}
			
			objects.Add(next);
			groupFlags.Add(isParent);
		}
		
		CheckReplication();
	}
	
	public virtual void  Update ()
	{
		// Unless cloudControlled is set, replication runs only while Parallax.moving is true and
		// CameraFocus.currentZoom is at least 1.
		if(!cloudControlled)
			if (!Parallax.moving || CameraFocus.currentZoom < 1) return;
		
            CheckReplication();
	}
	
	public virtual void CheckReplication ()
	{
		if (useContinuousLink)
		{
			UISprite current = (UISprite)RuntimeServices.Coerce(objects[continuousPtr], typeof(UISprite));
			
			// Once the watched copy is right of the left edge, the next copy (wrapping to 0) is
			// activated and shifted left by continousDecal widths. With 2 copies at one x, copy 1
			// moves one width left of copy 0, then copy 0 moves two widths left, one past copy 1.
			if (current.transform.position.x > cameraScreenMinX)
			{
				int newCurrent = 0;
				if (continuousPtr == continousCount - 1)
				{
					newCurrent = 0;
				}
				else
				{
					newCurrent = continuousPtr + 1;
				}
				
				UISprite obj = (UISprite)RuntimeServices.Coerce(objects[newCurrent], typeof(UISprite));
				isParent = RuntimeServices.UnboxBoolean(groupFlags[newCurrent]);
				
				if (isParent)
				{
					obj.transform.parent.gameObject.SetActive(true);
					// Groups are measured by the root's collider width, single sprites by their
					// local x scale.
					obj.transform.parent.localPosition = new Vector3(obj.transform.parent.localPosition.x - ((((BoxCollider)obj.transform.parent.collider)).size.x * continousDecal), obj.transform.parent.localPosition.y, obj.transform.parent.localPosition.z);
				}
				else
				{
					obj.gameObject.SetActive(true);
					obj.transform.localPosition = new Vector3(obj.transform.localPosition.x - (obj.transform.localScale.x * continousDecal), obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				
				if (continousDecal < continousCount)
				{
					continousDecal++;
				}
				continuousPtr = newCurrent;
			}
		}
		else
		{
			// count steps through groupFlags in step with the foreach over objects.
			count = 0;
			foreach (UISprite obj2 in objects)
			{
				isParent = RuntimeServices.UnboxBoolean(groupFlags[count]);
				if (isParent)
				{
					// A copy beyond the right edge is wrapped to the left edge; with useAnchorSwap
					// it moves one more width left.
					if (obj2.transform.parent.position.x > cameraScreenMaxX)
					{
						obj2.transform.parent.position = new Vector3(cameraScreenMinX, obj2.transform.parent.position.y, obj2.transform.parent.position.z);

						if (useAnchorSwap)
						{
							obj2.transform.parent.localPosition = new Vector3(obj2.transform.parent.localPosition.x - ((((BoxCollider)obj2.transform.parent.collider)).size.x), obj2.transform.parent.localPosition.y, obj2.transform.parent.localPosition.z);
						}
					}
				}
				else
				{
					if (obj2.transform.position.x > cameraScreenMaxX)
					{
						obj2.transform.position = new Vector3(cameraScreenMinX, obj2.transform.position.y, obj2.transform.position.z);

						if (useAnchorSwap)
						{
							obj2.transform.localPosition = new Vector3(obj2.transform.localPosition.x - (obj2.transform.localScale.x), obj2.transform.localPosition.y, obj2.transform.localPosition.z);
						}
					}
				}
				count++;
			}
		}
	}
	
	public virtual void ShowLayer (bool on)
	{
		// Only layers flagged hiddenInMenu respond; each copy's group root or sprite is set active
		// to on.
		if (hiddenInMenu)
		{
			count = 0;
			foreach (UISprite obj in objects)
			{
				isParent = RuntimeServices.UnboxBoolean(groupFlags[count]);
				if (isParent)
				{
					obj.transform.parent.gameObject.SetActive(on);
				}
				else
				{
					obj.transform.gameObject.SetActive(on);
				}
				count++;
			}
		}
	}
}
