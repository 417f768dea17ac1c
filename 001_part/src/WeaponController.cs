/*
 * Holds a weapon prefab's settings (type, hit target, effect, display offset and angle, sound,
 * attack list) and can move the object and all its descendants to a single layer.
 */
using UnityEngine;

using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class WeaponController : MonoBehaviour
{
	public WEAPON_TYPE type;

    public Transform hitTarget;
    public GameObject effect;
    public Vector2 displayOffset;
    public float displayAngle;
    public AudioClip sound;
    public AttackDescriptor[] attackList;
    public virtual void SetLayer(int newLayer)
    {
        SetLayerRecursively(gameObject, newLayer);
    }

    /// <summary>
    /// Walks the transform tree depth-first, setting each object's layer and skipping null objects
    /// or children.
    /// </summary>
    public virtual void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child || null == child.gameObject)
            {
                continue;
            }


            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
