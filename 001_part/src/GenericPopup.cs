/*
 * Holds the title and message labels and the left and right buttons of a popup; Start and Update
 * do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GenericPopup : MonoBehaviour
{
	public UILabel title;
	public UILabel message;
	
	public GenericButton leftButton;
	public GenericButton rightButton;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
