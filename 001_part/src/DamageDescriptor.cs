using UnityEngine;

/// <summary>
/// Serialized data for one damage effect of an attack: its type and two parameters, read by
/// EnemyController as the type needs them (a percentage, a turn count, a divisor).
/// </summary>
[System.Serializable]
public class DamageDescriptor
{
    public DAMAGE_TYPE damageType;
    public float damageParam1;
    public float damageParam2;
}
