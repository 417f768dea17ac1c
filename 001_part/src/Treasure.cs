/*
 * Represents a dropped treasure chest. Init stores its TreasureContent, picks silver or gold
 * sprites by the content's color and counts the chest in the HUD's waveTreasure. GetTreasure adds
 * any pending EnemyController.treasureMoneyAdd bonus to certain content types, records the drop in
 * the HUD, flies an orb icon from the chest to its slot on the top gauge and destroys the chest.
 * Start keeps the newest chest in the static latestTreasure.
 */
using UnityEngine;

[System.Serializable]
public class Treasure : MonoBehaviour
{
    public Sprite silverBase;
    public Sprite silverLid;
    public Sprite goldBase;
    public Sprite goldLid;
    public SpriteRenderer @base;
    public SpriteRenderer lid;
    public int type = 0;
    public TreasureContent content;

    [System.NonSerialized]
    public static Treasure latestTreasure;

    public virtual void Init(TreasureContent tc)
    {
        content = tc; type = content.color;

        // Colors other than 2 and 3 leave the sprites set on the prefab.
        switch (type)
        {
            case 2:			//silver treasure
                @base.sprite = silverBase;
                lid.sprite = silverLid;
                break;
            case 3:			//gold treasure
                @base.sprite = goldBase;
                lid.sprite = goldLid;
                break;
        }

        Singleton<HudManager>.Instance.waveTreasure++;
    }

    public virtual void Start()
    {
        latestTreasure = this;
    }

    public virtual void Update()
    {
    }

    public virtual void GetTreasure()
    {
        if (EnemyController.treasureMoneyAdd > 0)
        {
            if (content.type == 1 ||	//money
                content.type == 3 || //vp
                content.type == 6)	//rp, vp, flask/elixir
            {
                content.param = (int)(content.param + EnemyController.treasureMoneyAdd);
            }

            // The bonus is cleared even when the content type does not take it, so it reaches at
            // most one pickup; for example, param 50 plus a bonus of 20 becomes 70.
            EnemyController.treasureMoneyAdd = 0;
        }

        Singleton<HudManager>.Instance.drops.Add(content);
        // dropCount is indexed from type 1, so a silver chest (type 2) counts at index 1.
        Singleton<HudManager>.Instance.dropCount[type - 1]++;

        Orb orb = (Orb)Singleton<PrefabPool>.Instance.Instantiate("UnitOrb").GetComponent("Orb");
        orb.transform.parent = Singleton<HudManager>.Instance.hudParent;
        orb.transform.localScale = orb.transform.localScale * Utils.SCREEN_RATIO();
        // Each chest type's slot sits at an even child index under "Drops": type 2 uses child 2
        // and type 3 uses child 4.
        Transform dest = Singleton<HudManager>.Instance.topGauge.FindChild("Drops").GetChild((type - 1) * 2);
        // Converts the slot position into hudParent's local space, which matches the start point
        // from Utils.WorldToHUD.
        Vector2 end = Singleton<HudManager>.Instance.hudParent.transform.InverseTransformPoint(dest.position);
        orb.Init(Utils.WorldToHUD(transform), end, 0.8f, 10, new Color(1, 1, 1));
        UISprite button = (UISprite)orb.GetComponent("UISprite");
        button.spriteName = "treasure-box-" + type;
        Destroy(gameObject);
    }

    public virtual void CleanTreasure()
    {
        // Removes the chest without recording a drop or spawning an orb.
        Destroy(gameObject);
    }
}
