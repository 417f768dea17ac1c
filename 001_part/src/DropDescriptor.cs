using UnityEngine;

/// <summary>
/// Serialized data for one possible drop of an enemy: the item id and the rate (0 to 100) up to
/// which a roll gives it.
/// </summary>
[System.Serializable]
public class DropDescriptor
{
    public int id;
    public int rate;
}
