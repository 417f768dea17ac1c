using UnityEngine;

/// <summary>
/// Serialized data for one attack: movement, timing, damage and activation conditions.
/// </summary>
[System.Serializable]
public class AttackDescriptor
{
    public string stateName;           // Name of its accompanying state
    public string skillName;
    public float attackPosX;           // Forward displacement of object when attacking
    public POSITION_TYPE attackPosType;
    public float attackModifier;       // For whatever
    public float attackDelay;          // Wait x seconds before each consecutive attack
    public float attackSpeed;          // Speed of attack displacement
    public float attackDuration;       // How long to hit advance before return
    public float retreatSpeed;         // Speed of retreat displacement
    /// <summary>
    /// A fraction of attackDuration: 0.5 on a 1 s attack hits at 0.5 s.
    /// </summary>
    public float hitTiming;            // TAKING BY PERCENTAGE of attack duration

    public Projectile projectile;
    public EASING_TYPE attackEasing;
    public EASING_TYPE retreatEasing;

    // Damage Configuration
    public DamageDescriptor[] damageEffects;

    // Attack Conditions
    public float conditionRandom;     // Based on chance (1-100)
    public float conditionHpBelow;    // Activate when HP goes BELOW this percentage
    public float conditionHpAbove;    // Activate when HP goes ABOVE this percentage
    public float conditionParam;

    // Attack Special Conditions
    public CONDITION_FLAGS[] conditionFlags;   // Multiple condition flags you can use to activate this attack

    /// <summary>
    /// The defaults give full damage, linear easing, a 100% chance and an HP-below limit of 100, so
    /// the attack is always available unless these are changed.
    /// </summary>
    public AttackDescriptor ()
    {
        attackModifier = 1f;

        attackEasing = EASING_TYPE.LINEAR;
        retreatEasing = EASING_TYPE.LINEAR;

        conditionRandom = 100f;
        conditionHpBelow = 100f;
    }
}
