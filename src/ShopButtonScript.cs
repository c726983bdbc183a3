/*
 * Runs one shop entry, selling the item whose name matches this GameObject's name. Start caches
 * the item panel, the player's controller and the price. Update then tints the border by whether
 * the player's money covers that price. BuyItem spends money only after a check: a plain item goes
 * into the first free inventory slot, while an item that has an ingredient in slots 1 to 8 goes
 * through the combination path instead. Hovering refreshes the price and shows the item's info.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopButtonScript : ItemDetailScript
{
    private ItemPanelScript IPS;
    private GameObject ItemPanel;
    private GameObject player;
    public RawImage border;
    public RawImage gradiant;
    /// <summary>
    /// Player controller whose money is read by Update and BuyItem and lowered by each successful
    /// purchase.
    /// </summary>
    private OcerlordController OC;
    /// <summary>
    /// itemValue is the price last fetched through getItemValue, and itemNumber is the index passed
    /// to showItemInfo.
    /// </summary>
    private int itemValue, itemNumber;
    /// <summary>
    /// Holds 1 to 8 for the first free slot, or 0 when all eight are full.
    /// </summary>
    private int emptySlot;
    private Color colorOr;
    private Color colorDefault;

    /// <summary>
    /// Set by BuySpec for Item9, Item21 and Item22 and handed to the panel only by a successful
    /// combination purchase, which then resets it to 0.
    /// </summary>
    private int healthBonusDiff = 0;

    // Use this for initialization
    void Start()
    {
        ItemPanel = GameObject.FindWithTag("ItemPanel");
        IPS = ItemPanel.GetComponent<ItemPanelScript>();
        player = GameObject.FindWithTag("Player");
        OC = player.GetComponent<OcerlordController>();
        colorOr = colorDefault = new Color();
        // #DAA520 is goldenrod, used by Update when the item is affordable, and #7F7F7F is the
        // grey used otherwise.
        ColorUtility.TryParseHtmlString("#DAA520", out colorOr);
        ColorUtility.TryParseHtmlString("#7F7F7F", out colorDefault);
        if (gradiant)
        {
            gradiant.enabled = false;
        }
        // The price is fetched here and again in mEnter, so the border colour in Update follows
        // the most recent of these two reads.
        itemValue = getItemValue(name, true, IPS.getSlotTexture());
        itemNumber = getItemNumber(name);
    }

    void Update()
    {
        if (border)
        {
            // Each branch also checks the current colour, so the colour is assigned only when
            // affordability changes and not on every frame.
            if (OC.money >= itemValue && border.color != colorOr)
            {
                border.color = colorOr;
            }
            else if (OC.money < itemValue && border.color != colorDefault)
            {
                border.color = colorDefault;
            }
        }
    }

    public void BuyItem()
    {
        // Money is checked only here, so the combination path in BuySpec relies on this check
        // having passed.
        if (OC && OC.money >= itemValue)
        {
            emptySlot = findEmptySlot();
            if (emptySlot > 0)
            {
                // If a slot holds an ingredient of this item, the purchase goes through the
                // combination path even when a slot is free.
                if (verifyCombinaison())
                {
                    BuySpec();
                }
                else
                {
                    IPS.addItemInSlot(emptySlot, name, true);
                    OC.money -= itemValue;
                    recalculateItemValue();
                }
            }
            else
            {
                // With all eight slots full, only a combination purchase can succeed; a plain item
                // is not bought.
                BuySpec();
            }
        }
    }

    /// <summary>
    /// Returns true when any of slots 1 to 8 holds an ingredient texture listed for this item's
    /// name, and false for names without a case. For example, buying Item8 while some slot holds
    /// item7 returns true.
    /// </summary>
    private bool verifyCombinaison()
    {
        bool ok = false;
        for (int i = 1; i < 9; i++)
        {
            switch (name)
            {
                case "Item7":
                    if (IPS.getSlotTextureById(i) == IPS.item2)
                    {
                        ok = true;
                    }
                    break;
                case "Item8":
                    if (IPS.getSlotTextureById(i) == IPS.item3 || IPS.getSlotTextureById(i) == IPS.item7)
                    {
                        ok = true;
                    }
                    break;
                case "Item9":
                    if (IPS.getSlotTextureById(i) == IPS.item4)
                    {
                        ok = true;
                    }
                    break;
                case "Item15":
                    if (IPS.getSlotTextureById(i) == IPS.item10)
                    {
                        ok = true;
                    }
                    break;
                case "Item16":
                    if (IPS.getSlotTextureById(i) == IPS.item12)
                    {
                        ok = true;
                    }
                    break;
                case "Item17":
                    if (IPS.getSlotTextureById(i) == IPS.item13)
                    {
                        ok = true;
                    }
                    break;
                case "Item20":
                    if (IPS.getSlotTextureById(i) == IPS.item16 || IPS.getSlotTextureById(i) == IPS.item17)
                    {
                        ok = true;
                    }
                    break;
                case "Item21":
                    if (IPS.getSlotTextureById(i) == IPS.item18)
                    {
                        ok = true;
                    }
                    break;
                case "Item22":
                    if (IPS.getSlotTextureById(i) == IPS.item21 || IPS.getSlotTextureById(i) == IPS.item19)
                    {
                        ok = true;
                    }
                    break;
                default:
                    break;
            }
        }
        return ok;
    }

    private void BuySpec()
    {
        // The slot textures are read once here, and BuyItemWithCombinaison scans this array.
        Texture[] texture = IPS.getSlotTexture();
        switch (name)
        {
            case "Item7":
                BuyItemWithCombinaison(name, IPS.item2, IPS.emptySlotTexture, texture);
                break;
            case "Item8":
                BuyItemWithCombinaison(name, IPS.item3, IPS.item7, texture);
                break;
            case "Item9":
                // The last two arguments pick which entry of each bonus array is compared, for
                // example index 0 here and index 1 for Item21 and Item22.
                healthBonusDiff = calculateItemHealthBonusDifference(name, "Item4", 0, 0);
                BuyItemWithCombinaison(name, IPS.item4, IPS.emptySlotTexture, texture);
                break;
            case "Item15":
                BuyItemWithCombinaison(name, IPS.item10, IPS.emptySlotTexture, texture);
                break;
            case "Item16":
                BuyItemWithCombinaison(name, IPS.item12, IPS.emptySlotTexture, texture);
                break;
            case "Item17":
                BuyItemWithCombinaison(name, IPS.item13, IPS.emptySlotTexture, texture);
                break;
            case "Item20":
                BuyItemWithCombinaison(name, IPS.item16, IPS.item17, texture);
                break;
            case "Item21":
                healthBonusDiff = calculateItemHealthBonusDifference(name, "Item18", 1, 1);
                BuyItemWithCombinaison(name, IPS.item18, IPS.emptySlotTexture, texture);
                break;
            case "Item22":
                healthBonusDiff = calculateItemHealthBonusDifference(name, "Item21", 1, 1);
                BuyItemWithCombinaison(name, IPS.item21, IPS.item19, texture);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// A space is appended to both names before getBonus is called. Each value is truncated to int
    /// before subtracting, so bonuses of 150.7 and 100.2 give 150 − 100 = 50.
    /// </summary>
    private int calculateItemHealthBonusDifference(string itemA, string itemB, int numA, int numB)
    {
        itemA = itemA + " ";
        itemB = itemB + " ";
        float[] bonusItemA = getBonus(itemA);
        float[] bonusItemB = getBonus(itemB);
        return (int)bonusItemA[numA] - (int)bonusItemB[numB];
    }

    private void BuyItemWithCombinaison(string name, Texture neededTextureA, Texture neededTextureB, Texture[] texture)
    {
        bool ok = false;
        // Only indices 1 to 8 are scanned, so the texture array must hold at least nine entries.
        for (int i = 1; i < 9; i++)
        {
            if (texture[i] == neededTextureA || (texture[i] == neededTextureB && neededTextureB != IPS.emptySlotTexture))
            {
                ok = true;
            }
        }
        if (ok)
        {
            // A zero or negative difference is not handed to the panel, and the field keeps its
            // value.
            if (healthBonusDiff > 0)
            {
                IPS.healthBonusDifference = healthBonusDiff;
                healthBonusDiff = 0;
            }
            // Combination purchases always pass slot 0 to addItemInSlot, while plain purchases
            // pass the free slot found by findEmptySlot.
            IPS.addItemInSlot(0, name, true);
            OC.money -= itemValue;
            recalculateItemValue();
        }
    }

    /// <summary>
    /// Calls getItemValue for Item1 through Item22 against the current slots. The results are
    /// discarded, so this button's own itemValue only changes again in mEnter.
    /// </summary>
    private void recalculateItemValue()
    {
        for (int i = 1; i < 23; i++)
        {
            getItemValue("Item" + i, true, IPS.getSlotTexture());
        }
    }

    /// <summary>
    /// Returns the first slot whose IPS flag is false, scanning in order from 1 to 8. Setting i to
    /// 9 ends the loop at the first match.
    /// </summary>
    private int findEmptySlot()
    {
        int slot = 0;
        for (int i = 1; i < 9; i++)
        {
            switch (i)
            {
                case 1:
                    if (!IPS.slot1)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 2:
                    if (!IPS.slot2)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 3:
                    if (!IPS.slot3)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 4:
                    if (!IPS.slot4)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 5:
                    if (!IPS.slot5)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 6:
                    if (!IPS.slot6)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 7:
                    if (!IPS.slot7)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
                case 8:
                    if (!IPS.slot8)
                    {
                        slot = i;
                        i = 9;
                    }
                    break;
            }
        }
        return slot;
    }

    public void mEnter()
    {
        // The price is fetched again before the info is shown, so the info reflects the current
        // slot contents.
        if (IPS)
        {
            itemValue = getItemValue(name, true, IPS.getSlotTexture());
            IPS.showItemInfo(itemNumber, "item", itemValue);
        }
        if (gradiant)
        {
            gradiant.enabled = true;
        }
    }

    public void mExit()
    {
        if (IPS)
        {
            IPS.hideItemInfo();
        }
        if (gradiant)
        {
            gradiant.enabled = false;
        }
    }
}
