/*
 * Picks effect prefab names from serialized arrays and asks PrefabPool to spawn them at combat
 * positions taken from the Manager singleton's chara, enemy, spirit and friendSpirit. Most arrays
 * are indexed by an attribute's enum value minus 1, so attribute 1 selects element 0. AddEffectTo
 * returns an effect attached to a given transform, which the code usually reparents to gameRoot.
 * GetEffect returns an effect that the code then places in world space. LoadEffects has to run
 * first: it sets charaImpactPrefab through GetImpactPrefab, preloads the pooled effects, loads the
 * spirits' summon effects from bundles, and closes the loader package at the end.
 * Impact(EnemyController, int) relies on charaImpactPrefab being set by then.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class EffectManager : Singleton<EffectManager>
{
    /** properties **/
    public string[] genericEffects;
    public string[] swordEffects;
    public string[] hammerEffects;
    public string[] spearEffects;
    public string[] bowEffects;
    public string[] gunEffects;
    public string[] muzzleEffects;
    public string[] summonGenerics;
    public string summonEffect;
    public string summonHit;
    public string summonHitInverse;
    public string noAttributeEffect;
    public string lastAttackEffect;
    public bool attributeSuccess;
    public Camera cam;
    /// <summary>
    /// Set by LoadEffects from the character's attribute and weapon, and spawned on every
    /// Impact(EnemyController, int).
    /// </summary>
    string charaImpactPrefab = string.Empty;

    /** methods.following are want to dynamically instantiate **/
    public virtual void Impact (SpiritController from)
    {
        // The attribute enum value must be from 1 up to the length of genericEffects.
        var impactEffectPrefab = genericEffects[(int)from.attribute - 1];
        var impactEffect = Singleton<PrefabPool>.Instance.AddEffectTo (impactEffectPrefab,
        Singleton<Manager>.Instance.enemy.hitTarget);
        // Reparenting to gameRoot means the effect no longer follows later movement of the hit
        // target.
        impactEffect.parent = Singleton<Manager>.Instance.gameRoot;
        // Spirit hits on the enemy are shown at half scale; enemy hits on the character below use
        // 0.3.
        impactEffect.localScale = impactEffect.localScale * 0.5f;
    }

    public virtual void Impact (EnemyController from)
    {
        string impactEffectPrefab = genericEffects [(int)from.attribute - 1];
        Transform impactEffect = Singleton<PrefabPool>.Instance.AddEffectTo (impactEffectPrefab, 
        Singleton<Manager>.Instance.chara.hitTarget);
        impactEffect.parent = Singleton<Manager>.Instance.gameRoot;
        impactEffect.localScale = impactEffect.localScale * 0.3f;
    }

    public virtual void Generic (EnemyController to, int attr)
    {
        if (to == null)
            return;

        Transform impactEffect = null;
        // Attribute 0 uses the separate no-attribute prefab; attr n selects genericEffects[n-1].
        if (attr == 0) {
            impactEffect = Singleton<PrefabPool>.Instance.AddEffectTo (noAttributeEffect, to.hitTarget);
        } else {
            impactEffect = Singleton<PrefabPool>.Instance.AddEffectTo (genericEffects [attr - 1], to.hitTarget);
        }
        impactEffect.parent = Singleton<Manager>.Instance.gameRoot;
    }

    public virtual void Impact (EnemyController target, int param)
    {
        // A CompareAttribute result of -1 halves the effect's scale below.
        int attributeFrom = Utils.CompareAttribute (Singleton<Manager>.Instance.chara.attribute, target.attribute);
        attributeSuccess = true;
        Colorizer.Uncolorize (new Color (0.4f, 0.4f, 0.4f), 1.0f);

        Transform effect = Singleton<PrefabPool>.Instance.AddEffectTo (charaImpactPrefab, target.hitTarget);
        effect.parent = Singleton<Manager>.Instance.gameRoot;

        if (attributeFrom == -1) {
            effect.localScale = effect.localScale * 0.5f;
        }

        // Sword, hammer, spear and bow return with the effect as spawned. Gun scales it by a
        // further 0.75, giving 0.375 when combined with the -1 case, and replays every particle
        // system under the weapon.
        switch (Singleton<Manager>.Instance.chara.weaponType) {
        case WEAPON_TYPE.SWORD:
            return;
        case WEAPON_TYPE.HAMMER:
            return;
        case WEAPON_TYPE.SPEAR:
            return;
        case WEAPON_TYPE.BOW:
            return;
        case WEAPON_TYPE.GUN:
            effect.localScale = effect.localScale * 0.75f;
            foreach (ParticleSystem p in Singleton<Manager>.Instance.chara.weapon
                .GetComponentsInChildren(typeof(ParticleSystem))) {
                p.Play ();
            }		
            break;
        case WEAPON_TYPE.UNARMED:
        default:

            break;
        }
    }

    public virtual void SummonGeneric (bool friend)
    {
        // friend chooses between friendSpirit and spirit for both the prefab attribute and the
        // spawn position.
        Transform effect = Singleton<PrefabPool>.Instance.GetEffect (
                               summonGenerics [(int)(friend ? Singleton<Manager>.Instance.friendSpirit.attribute :
			Singleton<Manager>.Instance.spirit.attribute) - 1]);
        effect.position = friend ? Singleton<Manager>.Instance.friendSpirit.centerOfMass.position :
		Singleton<Manager>.Instance.spirit.centerOfMass.position;
    }

    public virtual void SummonEnemy (EnemyController e)
    {
        Transform effect = Singleton<PrefabPool>.Instance.GetEffect (summonGenerics [(int)e.attribute - 1]);
        // Halves the start size of the effect's legacy particleSystem so enemy summons look
        // smaller.
        effect.particleSystem.startSize = effect.particleSystem.startSize / 2;
        effect.position = e.centerOfMass.position;
    }

    public virtual Transform SummonEffect (Transform button)
    {
        Transform effect = Singleton<PrefabPool>.Instance.GetEffect (summonEffect);
        // The spawn point is converted from the HUD button position, offset by (0, 40), into world
        // space with cam. The transform is returned so the caller can keep controlling it.
        effect.position = Utils.HUDToWorld (button, cam, new Vector2 (0, 40));
        return effect;
    }

    public virtual void SummonHit (bool friend)
    {
        Transform effect = Singleton<PrefabPool>.Instance.GetEffect (summonHit);
        // The x position is fixed at 3.1 for the friend spirit and 2.1 otherwise, with y at -0.55,
        // and both are scaled by Utils.DESIGN_RATIO.
        effect.position = new Vector3 (friend ? 3.1f : 2.1f, -0.55f, 0) * Utils.DESIGN_RATIO ();
    }

    public virtual void BeforeLastAttack ()
    {
        Colorizer.Uncolorize (new Color (0.4f, 0.4f, 0.4f), 1.0f);
        Transform effect = Singleton<PrefabPool>.Instance.GetEffect (summonHitInverse);
        effect.position = Singleton<Manager>.Instance.chara.centerOfMass.position;
    }

    public virtual IEnumerator LastAttack (int count)
    {
        Colorizer.Uncolorize (new Color (0.4f, 0.4f, 0.4f), 1.0f);

        // Each round spawns the effect at the enemy's x on the ground line and waits 0.1 s. From
        // the second round on it triggers chara.Impact, then waits another 0.1 s. Example: count 3
        // gives 3 effects, 2 impacts and about 0.6 s in all. A count of 0 or less does nothing.
        for (int i = 0; i < count; i++) {
            Transform fx = Singleton<PrefabPool>.Instance.GetEffect (lastAttackEffect);
            fx.position = new Vector3 (Singleton<Manager>.Instance.enemy.hitTarget.position.x, 0, 0);
            yield return new WaitForSeconds (0.1f);
            if (i > 0)
                Singleton<Manager>.Instance.chara.Impact ();
            yield return new WaitForSeconds (0.1f);
        }
    }

    public virtual void Summon (EFFECT_POSITION_TYPE pos, string effect)
    {
        Transform target = null;
        bool isPlayer = false;
        switch (pos) {
        case EFFECT_POSITION_TYPE.SPIRIT:
            target = Singleton<Manager>.Instance.spirit.summonAvatar;
            break;
        case EFFECT_POSITION_TYPE.PLAYER:
            // PLAYER and ENEMY set isPlayer, which flattens the world y to 0 after spawning. The
            // _COM variants stay at the center of mass.
            isPlayer = true;
            target = Singleton<Manager>.Instance.chara.centerOfMass;
            break;
        case EFFECT_POSITION_TYPE.PLAYER_COM:
            target = Singleton<Manager>.Instance.chara.centerOfMass;
            break;
        case EFFECT_POSITION_TYPE.ENEMY:
            isPlayer = true;
            target = Singleton<Manager>.Instance.enemy.centerOfMass;
            break;
        case EFFECT_POSITION_TYPE.ENEMY_COM:
            target = Singleton<Manager>.Instance.enemy.centerOfMass;
            break;
        default:

            break;
        }
        var sf = Singleton<PrefabPool>.Instance.AddEffectTo (effect, target);
        // Zeroing localPosition puts the effect at the target's origin before any y flattening.
        sf.localPosition = Vector3.zero;
        if (isPlayer) {
            var pos2 = sf.position;
            int newY;
            newY = 0;
            pos2.y = newY;
            sf.position = pos2;
        }
    }

    public virtual IEnumerator LoadEffects ()
    {
        // Prepare Muzzle & Impact 
        this.charaImpactPrefab = this.GetImpactPrefab (Singleton<Manager>.Instance.chara.attribute
			, Singleton<Manager>.Instance.chara.weaponType);
        Singleton<PrefabPool>.Instance.LoadEffect (this.charaImpactPrefab);

        if (Singleton<Manager>.Instance.chara.weaponType == WEAPON_TYPE.GUN) {
            // Only gun users get a muzzle effect. It is attached to the weapon's hit target and
            // turned -90 degrees about y.
            Singleton<PrefabPool>.Instance.LoadEffect (this.muzzleEffects [(int)Singleton<Manager>.Instance.chara.attribute - 1]);
            var muz = Singleton<PrefabPool>.Instance.AddEffectTo (muzzleEffects[(int)Singleton<Manager>.Instance.chara.attribute - 1],
					Singleton<Manager>.Instance.chara.GetWeaponHitTarget ());
            Quaternion muzRotation = muz.localRotation;
            muzRotation.eulerAngles = new Vector3 (0, -90, 0);
            muz.localRotation = muzRotation;
        }

        for (int i = 0; i < this.summonGenerics.Length; i++) {
            Singleton<PrefabPool>.Instance.LoadEffect (this.summonGenerics [i]);
        }
        Singleton<PrefabPool>.Instance.LoadEffect (this.summonEffect);
        Singleton<PrefabPool>.Instance.LoadEffect (this.summonHit);
        // Spirits with no summon effect name are skipped. Otherwise the bundle loads are yielded
        // one after the other, so each finishes before the later preloads and ClosePackage.
        if (Singleton<Manager>.Instance.spirit.summonEffect != string.Empty) {
            yield return StartCoroutine (Singleton<PrefabPool>.Instance.LoadEffectFromBundle
			                             (Singleton<Manager>.Instance.spirit.summonEffect));
        }
        if (Singleton<Manager>.Instance.friendSpirit.summonEffect != string.Empty) {
            yield return StartCoroutine (Singleton<PrefabPool>.Instance.LoadEffectFromBundle
			                             (Singleton<Manager>.Instance.friendSpirit.summonEffect));
        }
        for (int i = 0; i < this.genericEffects.Length; i++) {
            Singleton<PrefabPool>.Instance.LoadEffect (this.genericEffects [i]);
        }
        Singleton<PrefabPool>.Instance.LoadEffect (this.summonHitInverse);
        Singleton<PrefabPool>.Instance.LoadEffect (this.noAttributeEffect);
        Singleton<PrefabPool>.Instance.LoadEffect (this.lastAttackEffect);

        Singleton<LoadingManager>.Instance.loader.ClosePackage();
    }

    public virtual string GetImpactPrefab (ATTRIBUTE_TYPE attribute, WEAPON_TYPE weapon)
    {
        // Attribute 1 maps to index 0 in whichever weapon array is chosen.
        int index = (int)attribute - 1;
        string str = string.Empty;
        switch (weapon) {
        case WEAPON_TYPE.SWORD:
            str = this.swordEffects [index];
            break;
        case WEAPON_TYPE.HAMMER:
            str = this.hammerEffects [index];
            break;
        case WEAPON_TYPE.SPEAR:
            str = this.spearEffects [index];
            break;
        case WEAPON_TYPE.BOW:
            str = this.bowEffects [index];
            break;
        case WEAPON_TYPE.GUN:
            str = this.gunEffects [index];
            break;
        // UNARMED uses the generic per-attribute effects; any unlisted weapon type returns an
        // empty name.
        case WEAPON_TYPE.UNARMED:
            // fall down to generic
            str = this.genericEffects [index];
            break;
        default:
            break;
        }
        return str;
    }
}
