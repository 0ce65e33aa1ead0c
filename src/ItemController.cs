/// <summary>
/// Holds one item's record as public fields: identity, type, an int isUse flag, star count, current
/// stats, per-star and per-level stat values, upgrade level and two upgrade prices. Create fills it
/// by copying each argument into the field of the same name. Nothing here checks ranges or derives
/// one stat from another.
/// </summary>
public class ItemController
{
	/// <summary>
	/// Takes all 23 values by position, and many neighbouring parameters share a type, so a swapped
	/// argument still compiles. Values are stored unchecked, so the caller must keep typeOfItem at
	/// 0 to 4 and stars at 1 to 3 for the display components below.
	/// </summary>
	public static ItemController Create(int ItemID, int levelID, int typeOfItem, int isUse, int stars,
		float currentHP, int currentATK, int currentarmor, float currentCrit, int currentIAS, int currentICD, 
		float HPStar, int ATKStar, int armorStar, float CritStar, int IASStar, int ICDStar, 
		float HPlv, int ATKlv, int armorlv, int levelUpgrade, int priceCoinUPlv, int priceGemUPlv)
	{
		ItemController Item = new ItemController();
		Item.ItemID = ItemID;
		Item.levelID = levelID;
		Item.typeOfItem = typeOfItem;
		Item.isUse = isUse;
		Item.stars = stars;

		Item.currentHP = currentHP;
		Item.currentATK = currentATK;
		Item.currentarmor = currentarmor;
		Item.currentCrit = currentCrit;
		Item.currentIAS = currentIAS;
		Item.currentICD = currentICD;

		Item.HPStar = HPStar;
		Item.ATKStar = ATKStar;
		Item.armorStar = armorStar;
		Item.CritStar = CritStar;
		Item.IASStar = IASStar;
		Item.ICDStar = ICDStar;

		Item.HPlv = HPlv;
		Item.ATKlv = ATKlv;
		Item.armorlv = armorlv;
        Item.levelUpgrade = levelUpgrade;
        Item.priceCoinUPlv = priceCoinUPlv;
		Item.priceGemUPlv = priceGemUPlv;
        return Item;
    }

    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public int isUse;
    /// <summary>
    /// Star count; the displays below light one to three star objects for 1 to 3 and leave them
    /// unchanged for any other value.
    /// </summary>
    public int stars;

    public float currentHP;
    public int currentATK;
    public int currentarmor;
    public float currentCrit;
    public int currentIAS;
    public int currentICD;

    public float HPStar;
    public int ATKStar;
    public int armorStar;
    public float CritStar;
    public int IASStar;
    public int ICDStar;

    public float HPlv;
    public int ATKlv;
    public int armorlv;
    /// <summary>
    /// Shown as "+N" next to the item sprite when above zero, hidden otherwise.
    /// </summary>
    public int levelUpgrade;
    public int priceCoinUPlv;
    public int priceGemUPlv;
}
