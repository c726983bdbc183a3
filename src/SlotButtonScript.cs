/*
 * Handles one inventory slot button. It derives its slot number from its name and forwards its
 * hover, drag, drop and right-click events to the parent ItemPanelScript. A right press while the
 * pointer is over the slot invokes onRightDown, which can call SellItem to refund half the item's
 * base price. During a drag, slotImageDrag follows the mouse. Each fixed step also shows the
 * slot's shortkey text only for consumable items.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[AddComponentMenu("Event/RightButtonEvent")]
public class SlotButtonScript : ItemDetailScript, IPointerEnterHandler, IPointerExitHandler
{
    [System.Serializable]
    public class RightButton : UnityEvent { }
    public RightButton onRightDown;
    public RightButton onRightUp;
    bool isOver;
    private ItemPanelScript IPS;
    /// <summary>
    /// Stays 0 if the GameObject's name is not Slot1 to Slot8.
    /// </summary>
    private int slotNumber;
    public RawImage slotImageDrag, emptyImageIllusion;
    public Text shortkey;
    private bool drag;
    private GameObject player;
    private OcerlordController OC;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        OC = player.GetComponent<OcerlordController>();
        IPS = GetComponentInParent<ItemPanelScript>();
        switch (name) { 
            case "Slot1":
                slotNumber = 1;
                break;
            case "Slot2":
                slotNumber = 2;
                break;
            case "Slot3":
                slotNumber = 3;
                break;
            case "Slot4":
                slotNumber = 4;
                break;
            case "Slot5":
                slotNumber = 5;
                break;
            case "Slot6":
                slotNumber = 6;
                break;
            case "Slot7":
                slotNumber = 7;
                break;
            case "Slot8":
                slotNumber = 8;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(1) && isOver)
        {
            onRightDown.Invoke();
        }
        // onRightUp fires on any right-button release, even when the pointer is not over this
        // slot.
        if (Input.GetMouseButtonUp(1))
        {
            onRightUp.Invoke();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isOver = false;
    }

    public void SellItem()
    {
        if (OC && isOver)
        {
            Texture slotTexture = IPS.getSlotTextureById(slotNumber);
            // Texture.ToString gives the texture's name followed by a space and its type in
            // brackets.
            string slotTextureString = IPS.getSlotTextureById(slotNumber).ToString();
            if (slotTextureString != null)
            {
                char first = slotTextureString.First();
                // Uppercases the first character and keeps the text up to and including the last
                // space. For example, "item7 (UnityEngine.Texture2D)" has its last space at index
                // 5, so Substring(1, 5) gives "tem7 ", which becomes "Item7 " and then "Item7"
                // after spaces are stripped.
                slotTextureString = first.ToString().ToUpper() + slotTextureString.Substring(1, slotTextureString.LastIndexOf(' '));
                slotTextureString = slotTextureString.Replace(" ", string.Empty);
                int itemNumber = getItemNumber(slotTextureString);
                if (itemNumber > 0)
                {
                    // Resets item_val to the base prices, so the refund uses the base price of the
                    // item.
                    defaultItemValue(); // donner les valeurs de base des prix
                    // Integer division rounds down, so a base price of 75 refunds 37. The sale
                    // happens only when the result is above zero.
                    int price = item_val[itemNumber] / 2;
                    if (price > 0)
                    {
                        OC.money += price;
                        IPS.cleanSlot(slotNumber);
                        // slotTexture was read before cleanSlot ran, so findBonus still receives
                        // the sold item's texture.
                        IPS.findBonus(slotTexture, true, false);
                    }
                }
            }
        }
    }

    public void mEnter()
    {
        if (IPS)
        {
            bool isFull = false;
            switch (slotNumber)
            {
                case 1:
                    isFull = IPS.slot1;
                    break;
                case 2:
                    isFull = IPS.slot2;
                    break;
                case 3:
                    isFull = IPS.slot3;
                    break;
                case 4:
                    isFull = IPS.slot4;
                    break;
                case 5:
                    isFull = IPS.slot5;
                    break;
                case 6:
                    isFull = IPS.slot6;
                    break;
                case 7:
                    isFull = IPS.slot7;
                    break;
                case 8:
                    isFull = IPS.slot8;
                    break;
            }
            // The info is shown only when the panel's flag for this slot is set.
            if(isFull)
            { 
                IPS.showItemInfo(slotNumber, "slot", 0);
            }
        }
    }

    public void mExit()
    {
        if (IPS)
        {
            IPS.hideItemInfo();
        }
    }

    public void mDrag()
    {
        if (IPS)
        {
            IPS.isDrag = true;
            // The source slot is recorded here, and mDrop on the target slot later sets SlotDrop
            // before asking the panel to swap.
            IPS.SlotDrag = slotNumber;
            // The drag image is shown only when the slot holds an item.
            if (IPS.getSlotTextureById(slotNumber) != IPS.emptySlotTexture && slotImageDrag)
            {
                slotImageDrag.enabled = true;
                slotImageDrag.texture = IPS.getSlotTextureById(slotNumber);
                if (emptyImageIllusion)
                {
                    emptyImageIllusion.enabled = true;
                }
            }
        }
    }

    public void mEndDrag()
    {
        if (IPS)
        {
            IPS.isDrag = false;
            if (slotImageDrag)
            {
                slotImageDrag.enabled = false;
                slotImageDrag.texture = IPS.emptySlotTexture;
                // Puts the drag image back at a fixed screen position once the drag ends.
                slotImageDrag.transform.position = new Vector3(-96.6f, 173, 0f);
            }
        }
    }

    public void mDrop()
    {
        if (IPS)
        {
            IPS.SlotDrop = slotNumber;
            IPS.swapSlotItem();
            if (emptyImageIllusion)
            {
                emptyImageIllusion.enabled = false;
            }
        }
    }

    void FixedUpdate()
    {
        if (slotImageDrag && slotImageDrag.enabled)
        {
            slotImageDrag.transform.position = Input.mousePosition;
        }
        // Hides the placeholder image once the panel reports that dragging has stopped.
        if (emptyImageIllusion && emptyImageIllusion.enabled && !IPS.isDrag)
        {
            emptyImageIllusion.enabled = false;
        }
        if (shortkey)
        {
            if (IPS.getSlotTextureById(slotNumber) == IPS.emptySlotTexture && shortkey.enabled)
            {
                shortkey.enabled = false;
            }
            if (IPS.getSlotTextureById(slotNumber) != IPS.emptySlotTexture)
            {
                string[] itemType = getBonusType(IPS.getSlotTextureById(slotNumber).ToString());
                bool isConsumable = false;
                // Only the first three bonus types are checked, and a match with "consume" on any
                // of them shows the shortkey.
                for (int i = 0; i < 3; i++)
                {
                    if (itemType[i] == "consume")
                    {
                        isConsumable = true;
                    }
                }
                if (isConsumable)
                {
                    shortkey.enabled = true;
                }
                else
                {
                    shortkey.enabled = false;
                }
            }
        }
    }

}
