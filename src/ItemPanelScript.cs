/*
 * Runs an eight-slot equipment inventory whose contents exist only as the textures on eight
 * buttons' child RawImages, and turns those contents into stat bonuses on the player's
 * OcerlordController. Items arrive by name through addItemInSlot, which maps the name to a texture
 * and writes it to a slot; an item sent to slot 0 instead upgrades a matching ingredient already
 * held. swapSlotItem moves items after a drag. After an add or a swap, the slot flags are re-read
 * from the buttons and updateAttribute rebuilds the player's slot bonuses through findBonus and
 * takeBonus. slotHistory records the order of additions, and showItemInfo and hideItemInfo drive a
 * details panel with buy and sell prices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ItemPanelScript : ItemDetailScript{
	/// <summary>
	/// Resolved in Start from the object tagged Player; every bonus change is written to it.
	/// </summary>
	private OcerlordController OC;
	private GameObject player;
	/// <summary>
	/// True while the matching button shows a texture other than emptySlotTexture; set by
	/// updateSlotBool, initSlot and cleanSlot.
	/// </summary>
	public bool slot1 = false;
	public bool slot2 = false;
	public bool slot3 = false;
	public bool slot4 = false;
	public bool slot5 = false;
	public bool slot6 = false;
	public bool slot7 = false;
	public bool slot8 = false;
	/// <summary>
	/// Every emptiness check compares a button's texture with this exact object, so a slot counts
	/// as free only when it holds this reference.
	/// </summary>
	public Texture emptySlotTexture; //Slot Empty
	public Button slot1Button; //Slot1 button
	public Button slot2Button; // Slot2 button
	public Button slot3Button; //Slot3 button
	public Button slot4Button; // Slot4 button
	public Button slot5Button; //Slot5 button
	public Button slot6Button; // Slot6 button
	public Button slot7Button; //Slot7 button
	public Button slot8Button; // Slot8 button
	/// <summary>
	/// Nine counters indexed by slot number, 0 included. Additions and upgrades stamp a slot with
	/// one more than the current maximum, so larger values mean more recent additions. Swaps and
	/// cleanSlot leave it unchanged.
	/// </summary>
	public int[] slotHistory; // Historique d'ajout des slots


	[Header("Item")]
	public Texture item1;
	public Texture item2;
	public Texture item3;
	public Texture item4;
	public Texture item5;
	public Texture item6;
	public Texture item7;
	public Texture item8;
	public Texture item9;
	public Texture item10;
	public Texture item11;
	public Texture item12;
	public Texture item13;
	public Texture item14;
	public Texture item15;
	public Texture item16;
	public Texture item17;
	public Texture item18;
	public Texture item19;
	public Texture item20;
	public Texture item21;
	public Texture item22;

	[Header ("Info")]
	public GameObject itemInfoPanel;
	public Text itemTitle; // Titre
	public Text itemDescription; // Description
	public Text itemSell; // Valeur à la vente
	public Text itemBuy; // Valeur à l'achat

	//Others
	[Header ("Other / pas besoin de remplir")]
	public Texture[] slotTexture; //slot on ItemPanel
	/// <summary>
	/// Expected as slot numbers 1 to 8, read by swapSlotItem together with SlotDrop.
	/// </summary>
	public int SlotDrag; // Slot to drag
	public bool isDrag; // Drag
	public int SlotDrop; // Slot to drop
	/// <summary>
	/// When positive, the next bought health bonus adds this amount to healthPoint instead of the
	/// item's own value; takeBonus then resets it to 0.
	/// </summary>
	public int healthBonusDifference; //difference of health

	/// <summary>
	/// Order matters: OC must be found before updateAttribute writes bonuses, and initSlot must
	/// empty the buttons first so that this first updateAttribute sees no items and leaves every
	/// slot bonus at 0.
	/// </summary>
	void Start(){
		player = GameObject.FindWithTag ("Player");
		OC = player.GetComponent<OcerlordController> ();

		initSlot ();
		updateAttribute (false, 0);
		hideItemInfo ();
		// Allocated after the first updateAttribute, which never reads it; the ninth entry lets
		// indices match slot numbers, with 0 for the upgrade slot.
		slotHistory = new int[9];
		for (int i = 0; i < 9; i++) {
			slotHistory[i] = 0;
		}
		healthBonusDifference = 0;
	}

	/// <summary>
	/// Resets both the button images and the flags to empty; a button left unassigned is skipped
	/// here.
	/// </summary>
	void initSlot(){
		slotTexture = new Texture[9]; 
		slotTexture [0] = slotTexture [1] = slotTexture [2] = slotTexture [3] = slotTexture [4] = slotTexture [5] = slotTexture [6] = slotTexture [7] = slotTexture [8] = emptySlotTexture;
		slot1 = slot2 = slot3 = slot4 = slot5 = slot6 = slot7 = slot8 = false;
		if (slot1Button) {
			slot1Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot2Button) {
			slot2Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot3Button) {
			slot3Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot4Button) {
			slot4Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot5Button) {
			slot5Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot6Button) {
			slot6Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot7Button) {
			slot7Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
		if (slot8Button) {
			slot8Button.GetComponentInChildren<RawImage>().texture = emptySlotTexture;
		}
	}

	//Echanger les slot
	public void swapSlotItem(){
		// Ends the drag and exchanges the textures of SlotDrag and SlotDrop. Both lookups fall
		// back to emptySlotTexture, so moving an item onto a free slot is a swap with the empty
		// texture. The null check stops the swap only when an image has no texture at all.
		// slotHistory is not exchanged.
		isDrag = false;
		Texture drag = emptySlotTexture;
		Texture drop = emptySlotTexture;

		drag = getSlotTextureById (SlotDrag);
		drop = getSlotTextureById (SlotDrop);

		//Echanger les textures
		if (drop && drag) {
			changeSlotTexture(SlotDrag, drop);
			changeSlotTexture(SlotDrop, drag);
		}
		updateSlotBool ();
		// Recomputed with buying false, so rearranging equipment never adds current health again.
		updateAttribute (false, 0);
	}

	//Trouver la texture correspondante au nom de l'objet
	private Texture findItemTextureByName(string item){ 
		// Unknown names fall through to emptySlotTexture, which then marks the target slot as
		// empty; a known name whose field is unassigned yields null.
		Texture s = emptySlotTexture;
		switch (item) {
		case "Item1" :
			s = item1;
			break;
		case "Item2" :
			s = item2;
			break;
		case "Item3" :
			s = item3;
			break;
		case "Item4" :
			s = item4;
			break;
		case "Item5" :
			s = item5;
			break;
		case "Item6" :
			s = item6;
			break;
		case "Item7" :
			s = item7;
			break;
		case "Item8" :
			s = item8;
			break;
		case "Item9" :
			s = item9;
			break;
		case "Item10" :
			s = item10;
			break;
		case "Item11" :
			s = item11;
			break;
		case "Item12" :
			s = item12;
			break;
		case "Item13" :
			s = item13;
			break;
		case "Item14" :
			s = item14;
			break;
		case "Item15" :
			s = item15;
			break;
		case "Item16" :
			s = item16;
			break;
		case "Item17" :
			s = item17;
			break;
		case "Item18" :
			s = item18;
			break;
		case "Item19" :
			s = item19;
			break;
		case "Item20" :
			s = item20;
			break;
			case "Item21" :
			s = item21;
			break;
			case "Item22" :
			s = item22;
			break;
		}
		return s;
	}

	//Ajouter un objet dans l'inventaire
	public void addItemInSlot(int slot, string item, bool buying){
		// Slots 1 to 8 receive the texture directly. Slot 0 has no button, so changeSlotTexture
		// ignores it and the item upgrades a held ingredient instead: item8, for example, turns
		// the first item3 or item7 found into item8. The slot the upgrade lands in then becomes
		// the target of the buying flag. If no ingredient is held, the target stays 0 and no slot
		// is treated as bought.
		Texture s = emptySlotTexture; // empty
		//Trouver l'historique le plus eleve
		int maxHistory = 0;
		// Scans all nine entries, slot 0 included, so the new stamp exceeds every existing one.
		for (int i = 0; i < 9; i++) {
			if(slotHistory[i] > maxHistory){
				maxHistory = slotHistory[i];
			}
		}
		//ajout d'historique
		slotHistory [slot] = maxHistory + 1;
		//Changement de slot
		s = findItemTextureByName (item);
		changeSlotTexture (slot, s);
		//verification de combinaison
		if (slot == 0) {
			if(s == item7) { //Bottine Simple
				slot = itemCombinaisonSimple(item7, item2, maxHistory);
			} else if(s == item8){ // Bottine Double
				slot = itemCombinaisonDouble(item8, item3, item7, maxHistory);
			} else if(s == item9){ //Gant rapide
				slot = itemCombinaisonSimple(item9, item4, maxHistory);
			} else if(s == item15){ //Casque Faible
				slot = itemCombinaisonSimple(item15, item10, maxHistory);
			} else if(s == item16){//Amulette Simple
				slot = itemCombinaisonSimple(item16, item12, maxHistory);
			} else if(s == item17) { //Echarpe Simple
				slot = itemCombinaisonSimple(item17, item13, maxHistory);
			} else if(s == item20){ //Amulette Double
				slot = itemCombinaisonDouble(item20, item16, item17, maxHistory);
			} else if(s == item21){ // Ceinture de vie
				slot = itemCombinaisonSimple(item21, item18, maxHistory);
			} else if(s == item22){ // Ceinture amelio
				slot = itemCombinaisonDouble(item22, item21, item19, maxHistory);
			}
		}
		//Update
		updateSlotBool ();
		// buying affects only the slot passed here, where a health bonus also raises current
		// healthPoint.
		updateAttribute(buying, slot);
	}

	//Combinaison de 2 objets pour former un objet evolue
	//Renvoie la position de l'objet forme (ie : le slot a mettre a jour)
	private int itemCombinaisonSimple(Texture resultTexture, Texture neededTexture, int max){
		// Replaces the first slot from 1 to 8 that holds neededTexture with resultTexture and
		// stamps it max + 1, so the upgraded item counts as the newest addition. Returns that
		// slot, or 0 with nothing changed when no slot holds the ingredient.
		int result = 0;
		for (int i = 1; i < 9; i++) {
			Texture s = getSlotTextureById(i);
			if(s == neededTexture){ //Si le slot contient l'objet recherché, on le transforme
				changeSlotTexture(i, resultTexture);
				slotHistory[i] = max + 1;
				result = i;
				// Setting i to 9 ends the loop after the first match, so a second copy of the
				// ingredient stays as it is.
				i = 9; //On saute la boucle
			}
		}
		return result;
	}
	//Combinaison de 3 objets pour former un objet evolue
	//Renvoie la position de l'objet forme (ie : le slot a mettre a jour)
	private int itemCombinaisonDouble(Texture resultTexture, Texture neededTextureA, Texture neededTextureB, int max){
		// Only the first slot holding each ingredient is remembered. With both present, the lower
		// slot becomes the result and the higher one is emptied, with its history zeroed: A in
		// slot 5 and B in slot 2 puts the result in slot 2 and frees slot 5. With only one
		// present, it is upgraded in place. With neither present, 0 is returned.
		int result = 0;
		bool hasA = false;
		int positionA = 0;
		bool hasB = false;
		int positionB = 0;
		for (int i = 1; i < 9; i++) {
			Texture s = getSlotTextureById(i);
			if(s == neededTextureA && !hasA){
				hasA = true;
				positionA = i;
			}
			if(s == neededTextureB && !hasB){
				hasB = true;
				positionB = i;
			}
		}
		if(hasA && hasB){ //Si on a les deux, on evolue le premier et on supprime l'autre
			int firstpos = Mathf.Min(positionA, positionB);
			int secondpos = Mathf.Max(positionA, positionB);
			changeSlotTexture(firstpos, resultTexture);
			changeSlotTexture(secondpos, emptySlotTexture);
			slotHistory[firstpos] = max + 1;
			result = firstpos;
			slotHistory[secondpos] = 0;
		} else if(hasA){ //Si on a seulement le premier, on le transforme
			changeSlotTexture(positionA, resultTexture);
			slotHistory[positionA] = max + 1;
			result = positionA;
		} else if(hasB){ // Si on a le deuxieme, le transforme
			changeSlotTexture(positionB, resultTexture);
			slotHistory[positionB] = max + 1;
			result = positionB;
		} 
		return result;
	}

	//Changement de texture du slot
	public void changeSlotTexture(int slot, Texture s){
		// Numbers outside 1 to 8, including the upgrade slot 0, match no case and change nothing.
		switch (slot) {
		case 1 :
			slot1Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 2 :
			slot2Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 3 :
			slot3Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 4 :
			slot4Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 5 :
			slot5Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 6 :
			slot6Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 7 :
			slot7Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		case 8 :
			slot8Button.GetComponentInChildren<RawImage> ().texture = s;
			break;
		}
	}

	//MaJ des booleans des slot de l'inventaire
	void updateSlotBool(){
		// Re-derives each flag from the button image, so the flags follow whatever
		// changeSlotTexture or a swap left there.
		for (int i = 1; i < 9; i++) {
			switch (i) {
			case 1:
				if (slot1Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot1 = true;
				} else {
					slot1 = false;
				}
				break;
			case 2:
				if (slot2Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot2 = true;
				} else {
					slot2 = false;
				}
				break;
			case 3:
				if (slot3Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot3 = true;
				} else {
					slot3 = false;
				}
				break;
			case 4:
				if (slot4Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot4 = true;
				} else {
					slot4 = false;
				}
				break;
			case 5:
				if (slot5Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot5 = true;
				} else {
					slot5 = false;
				}
				break;
			case 6:
				if (slot6Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot6 = true;
				} else {
					slot6 = false;
				}
				break;
			case 7:
				if (slot7Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot7 = true;
				} else {
					slot7 = false;
				}
				break;
			case 8:
				if (slot8Button.GetComponentInChildren<RawImage> ().texture != emptySlotTexture) {
					slot8 = true;
				} else {
					slot8 = false;
				}
				break;
			}
		}
	}

	//Ajout des effets sur le joueur
	void updateAttribute(bool buying, int slot){
		// Rebuilds the player's slot bonuses from scratch: all seven totals are zeroed, then each
		// non-empty slot adds its bonus, so repeated calls do not stack. healthPoint is not reset,
		// which is why buying is passed only for the slot just filled. For every other slot, the
		// health case raises only slotVitalityBonus.
		if(OC){
		OC.slotArmorBonus=OC.slotAttackBonus=OC.slotCritBonus=OC.slotCritchanceBonus=0;
		OC.slotRegenBonus=OC.slotSpeedBonus=OC.slotVitalityBonus=0;}
		Texture s = slot1Button.GetComponentInChildren<RawImage>().texture;
		if (s != emptySlotTexture) {
			if(slot == 1){
				findBonus(s, false, buying);
			} else {
			findBonus (s, false, false);}
		}
		Texture s2 = slot2Button.GetComponentInChildren<RawImage>().texture;
		if (s2 != emptySlotTexture) {
			if(slot == 2){
				findBonus(s2, false, buying);
			} else {
			findBonus (s2, false, false);}
		}
		Texture s3 = slot3Button.GetComponentInChildren<RawImage>().texture;
		if (s3 != emptySlotTexture) {
			if(slot == 3){
				findBonus(s3, false, buying);
			} else {
			findBonus (s3, false, false);}
		}
		Texture s4 = slot4Button.GetComponentInChildren<RawImage>().texture;
		if (s4 != emptySlotTexture) {
			if(slot == 4){
				findBonus(s4, false, buying);
			} else {
			findBonus (s4, false, false);}
		}
		Texture s5 = slot5Button.GetComponentInChildren<RawImage>().texture;
		if (s5 != emptySlotTexture) {
			if(slot == 5){
				findBonus(s5, false, buying);
			} else {
			findBonus (s5, false, false);}
		}
		Texture s6 = slot6Button.GetComponentInChildren<RawImage>().texture;
		if (s6 != emptySlotTexture) {
			if(slot == 6){
				findBonus(s6, false, buying);
			} else {
			findBonus (s6, false, false);}
		}
		Texture s7 = slot7Button.GetComponentInChildren<RawImage>().texture;
		if (s7 != emptySlotTexture) {
			if(slot == 7){
				findBonus(s7, false, buying);
			} else {
			findBonus (s7, false, false);}
		}
		Texture s8 = slot8Button.GetComponentInChildren<RawImage>().texture;
		if (s8 != emptySlotTexture) {
			if(slot == 8){
				findBonus(s8, false, buying);
			} else {
			findBonus (s8, false, false);}
		}
	}

	//Trouver le bonus a ajouter sur le joueur
	//remove pour retire le bonus
	public void findBonus(Texture s, bool remove, bool buying){
		// Bonus types and values come from the base class, keyed on the texture's ToString text.
		// When a second or third type exists, the item goes through the name switch below. When
		// only the first type exists, it is applied directly. When there is no first type, nothing
		// is added.
		string[] bon_type = getBonusType(s.ToString());
		float[] bon_value = getBonus(s.ToString());
		if (bon_type [0] != null && (bon_type [1] != null || bon_type [2] != null)) {
				string sbis = s.ToString();
				char clef = sbis.First();
				// Turns Unity's "name (Type)" text into a key. For a texture named item8, the text
				// is "item8 (UnityEngine.Texture2D)" and LastIndexOf(' ') is 5. Substring(1, 5)
				// gives "tem8 ", the capital first letter makes "Item8 ", and removing spaces
				// leaves "Item8".
				sbis = clef.ToString().ToUpper() + sbis.Substring (1, sbis.LastIndexOf (' '));
				sbis = sbis.Replace (" ", string.Empty);
				// Each takeBonus reads the value at a fixed index of bon_value, so the index order
				// here pairs each type with its value; keys outside these five add nothing.
				switch (sbis) {
				case "Item8":
					takeBonus("armor", bon_value, 0, remove, buying);
					takeBonus("attack", bon_value, 1, remove, buying);
					break;
				case "Item18":
					takeBonus("health regeneration", bon_value, 0, remove, buying);
					takeBonus("health", bon_value, 1, remove, buying);
					break;
				case "Item20":
					takeBonus("armor", bon_value, 0, remove, buying);
					takeBonus("attack", bon_value, 1, remove, buying);
					break;
				case "Item21":
					takeBonus("health regeneration", bon_value, 0, remove, buying);
					takeBonus("health", bon_value, 1, remove, buying);
					break;
				case "Item22":
					takeBonus("health regeneration", bon_value, 0, remove, buying);
					takeBonus("health", bon_value, 1, remove, buying);
					takeBonus("critical hit chance", bon_value, 2, remove, buying);
					break;
				}
		} else if (bon_type [0] != null && bon_type [1] == null && bon_type [2] == null) {
			takeBonus(bon_type[0], bon_value, 0, remove, buying);
		}
	}

	//Ajout du bonus sur le joueur
	private void takeBonus(string bon_type, float[] bon_value, int num, bool remove, bool buying){
		// Values are truncated to int for health, attack, critical hit and critical hit chance, so
		// 2.9 adds 2; armor, speed and regeneration keep fractions. An unrecognised type changes
		// nothing, but changeAttributeBonus still runs.
		switch (bon_type) {
		case "health" : // Atribut pour le nombre maximum de vie
				if(remove){ 
				OC.slotVitalityBonus -= (int)bon_value [num];
				OC.healthPoint -= (int)bon_value [num];
				}else{
				OC.slotVitalityBonus += (int)bon_value [num];
					// Only a bought item raises current health; re-applying bonuses during a
					// rebuild raises just the maximum.
					if(buying){
						//Appliquer la différence de bonus de vie de l'equipement
						if(healthBonusDifference > 0){
							OC.healthPoint += healthBonusDifference;
						}else{
							OC.healthPoint += (int)bon_value [num];
						}
						// Cleared on every bought health bonus, so a pending difference is applied
						// once.
						healthBonusDifference = 0;
					}
				}
				break;
		case "armor" : // Attribut pour l'armure du joueur
				if(remove){
				OC.slotArmorBonus -= bon_value [num];
				}else{
					OC.slotArmorBonus += bon_value [num];
				}
				break;
		case "attack" : // Modifie l'attaque du joueur
				if(remove){
				OC.slotAttackBonus -= (int)bon_value [num];
				}else{
					OC.slotAttackBonus += (int)bon_value [num];
				}
				break;
		case "critical hit" : // Critique damage
				if(remove){
				OC.slotCritBonus -= (int)bon_value [num];
				}else{
					OC.slotCritBonus += (int)bon_value [num];
				}
				break;
		case "speed" : // Modifie la vitesse de deplacement
				if(remove){
				OC.slotSpeedBonus -= bon_value [num];
				}else{
					OC.slotSpeedBonus += bon_value [num];
				}
				break;
		case "health regeneration" : // Modifie la vitesse de regeneration de la vie
				if(remove){
				OC.slotRegenBonus -= bon_value [num];
				}else{
					OC.slotRegenBonus += bon_value [num];
				}
				break;
		case "critical hit chance" : // Modifie la chance de coup critique
				if(remove){
				OC.slotCritchanceBonus -= (int)bon_value [num];
				}else{
					OC.slotCritchanceBonus += (int)bon_value [num];
				}
				break;
		}
		// Runs after every single bonus, so an item with three bonuses triggers it three times.
		OC.changeAttributeBonus ();
	}

	//Montrer l'info de l'objet selectionne
	public void showItemInfo(int x, string type, int val){ // type : slot, item   
		// For "slot", x is a slot number and val is replaced by getItemValue over the current slot
		// contents. For "item", x selects item1 to item22 and val is the shop price as given. Any
		// other type shows the empty texture's text and leaves both price lines as they were.
		Texture s = emptySlotTexture; // empty 
		if (type == "slot") {
			s = getSlotTextureById (x);
			val = getItemValue (s.ToString (), false, getSlotTexture());
		} else if (type == "item") {
			switch (x) {
			case 1:
				s = item1;
				break;
			case 2:
				s = item2;
				break;
			case 3:
				s = item3;
				break;
			case 4:
				s = item4;
				break;
			case 5:
				s = item5;
				break;
			case 6:
				s = item6;
				break;
			case 7:
				s = item7;
				break;
			case 8:
				s = item8;
				break;
			case 9:
				s = item9;
				break;
			case 10:
				s = item10;
				break;
			case 11:
				s = item11;
				break;
			case 12:
				s = item12;
				break;
			case 13:
				s = item13;
				break;
			case 14:
				s = item14;
				break;
			case 15:
				s = item15;
				break;
			case 16:
				s = item16;
				break;
			case 17:
				s = item17;
				break;
			case 18:
				s = item18;
				break;
			case 19:
				s = item19;
				break;
			case 20:
				s = item20;
				break;
			case 21:
				s = item21;
				break;		
			case 22:
				s = item22;
				break;			
			}
		}
		itemTitle.text = getItemName (s.ToString ());
		itemDescription.text = getItemDescription (s.ToString ());
		if (type == "slot") {
			itemSell.enabled = true;
			// The sale price is half the value with integer division, so a value of 75 sells for
			// 37.
			itemSell.text = "Sell: <Color=#ffff00ff>" + (val / 2) + " Or</color> <size=8>(Right Click)</size>";
			itemBuy.enabled = false;
 		} else if (type == "item") {
			itemBuy.enabled = true;
			itemBuy.text = "<size=8>(Left Click)</size> Buy: <Color=#ffff00ff>" + val + " Or</color>";
		itemSell.enabled = false; }
		// The panel is shown and hidden by scaling it between 1 and 0 rather than by deactivating
		// it.
		itemInfoPanel.transform.localScale = new Vector3 (1, 1, 1);
	}

	//Cacher l'info d'un objet
	public void hideItemInfo(){
		itemInfoPanel.transform.localScale = Vector3.zero;
	}

	//Renvoie la texture du slot
	public Texture getSlotTextureById(int slot){
		// Slot numbers outside 1 to 8 return emptySlotTexture, so slot 0 always reads as free.
		Texture texture = emptySlotTexture;
		switch (slot) {
		case 1 :
			texture = slot1Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 2 :
			texture = slot2Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 3 :
			texture = slot3Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 4 :
			texture = slot4Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 5 :
			texture = slot5Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 6 :
			texture = slot6Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 7 :
			texture = slot7Button.GetComponentInChildren<RawImage> ().texture;
			break;
		case 8 :
			texture = slot8Button.GetComponentInChildren<RawImage> ().texture;
			break;
		}
		return texture;
	}

	//Renvoie les textures des slots
	public Texture[] getSlotTexture(){
		// Replaces the slotTexture field with a fresh array on each call; index 0 holds
		// emptySlotTexture so that indices line up with slot numbers.
		slotTexture = new Texture[9];
		slotTexture [0] = emptySlotTexture;
		slotTexture [1] = slot1Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [2] = slot2Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [3] = slot3Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [4] = slot4Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [5] = slot5Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [6] = slot6Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [7] = slot7Button.GetComponentInChildren<RawImage> ().texture;
		slotTexture [8] = slot8Button.GetComponentInChildren<RawImage> ().texture;
		return slotTexture;
	}

	//Vider un slot
	public void cleanSlot(int slot){
		// Empties one slot and its flag only; slotHistory and the player's bonuses keep their old
		// values until updateAttribute next runs.
		switch (slot) {
		case 1: 
			slot1Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot1 = false;
			break;
		case 2: 
			slot2Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot2 = false;
			break;
		case 3: 
			slot3Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot3 = false;
			break;
		case 4: 
			slot4Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot4 = false;
			break;
		case 5: 
			slot5Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot5 = false;
			break;
		case 6: 
			slot6Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot6 = false;
			break;
		case 7: 
			slot7Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot7 = false;
			break;
		case 8: 
			slot8Button.GetComponentInChildren<RawImage> ().texture = emptySlotTexture;
			slot8 = false;
			break;
		}
	}
}
