/*
 * Maps item identifiers from Item1 to Item22 to a value, a number, a display name, bonus kinds,
 * bonus amounts and a rich-text description. Most methods first normalize their input text: they
 * uppercase its first character, drop whatever follows the last space and delete the spaces, so
 * "item7 x" becomes "Item7". getItemValue also normalizes the names of slots 1 to 8 of a texture
 * array. It lowers some items' values by the values of listed items found in those slots.
 * getItemDescription relies on getBonusType and getBonus filling the shared bonusType and bonus
 * fields before it formats them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Declares no Unity callbacks such as Start or Update, so all work happens inside the public
/// methods. Each single-value lookup stores its result in a field and returns that field, so an
/// identifier matching no case returns whatever the previous call left there.
/// </summary>
public class ItemDetailScript : MonoBehaviour {
    /// <summary>
    /// Result of the last getItemValue call; it stays 0 until an identifier first matches a case.
    /// </summary>
    int item_Value;
    /// <summary>
    /// Result of the last getItemNumber call; it stays 0 until an identifier first matches a case.
    /// </summary>
    int item_Number;
    /// <summary>
    /// Three amounts filled by getBonus and read by getItemDescription. Index i pairs with
    /// bonusType[i], and a slot with no amount holds 0.
    /// </summary>
    float[] bonus;
    /// <summary>
    /// Result of the last getItemName call; it is null until an identifier first matches a case.
    /// </summary>
    string item_Name;
    /// <summary>
    /// Result of the last getItemDescription call; it is null until an identifier first matches a
    /// case.
    /// </summary>
    string item_Description;
    /// <summary>
    /// Up to three bonus kinds filled by getBonusType. A null slot means no bonus there, and
    /// getItemDescription picks its text layout from which slots are null.
    /// </summary>
    string[] bonusType;

    /// <summary>
    /// Values indexed by item number from 0 to 22. It is null until defaultItemValue runs and is
    /// replaced on every getItemValue call, so edits made to it from outside never reach that
    /// method's result.
    /// </summary>
    public int[] item_val;

    /// <summary>
    /// Normalized names of the textures in slots 1 to 8, rebuilt by each getItemValue call and
    /// compared against the ItemN labels there.
    /// </summary>
    string[] slot_texture;

    /// <summary>
    /// Allocates a new 23-entry table on every call, so index N holds the value of ItemN; index 0
    /// is set to 0.
    /// </summary>
    public void defaultItemValue()
    {
        item_val=new int[23];
        item_val[0]=0;
        item_val[1]=200;
        item_val[2]=250;
        item_val[3]=600;
        item_val[4]=400;
        item_val[5]=1000;
        item_val[6]=150;	
        item_val[7]=700;
        item_val[8]=1600;
        item_val[9]=2400;
        item_val[10]=2300;
        item_val[11]=350;
        item_val[12]=900;
        item_val[13]=700;
        item_val[14]=1800;
        item_val[15]=5800;
        item_val[16]=2100;
        item_val[17]=1800;
        item_val[18]=750;
        item_val[19]=3100;
        item_val[20]=4300;
        item_val[21]=2000;	
        item_val[22]=5900;
    
    }

    /// <summary>
    /// Returns the value of item n, reduced for some items by the values of listed items found in
    /// slots 1 to 8 of st. When isString is false, n is normalized like the slot names; when it is
    /// true, n must already read exactly like ItemN. st needs at least nine entries: st[0] is
    /// ignored, and st[1] to st[8] must be non-null with text containing a space.
    /// </summary>
    public int getItemValue(string n,bool isString,Texture[] st)
    {
        if(isString==false)
        {
            // Uppercases the first character, keeps characters 1 through the last space, then
            // deletes spaces. For "item7 x", LastIndexOf gives 5, Substring(1,5) gives "tem7 ",
            // and the result is "Item7". Text with no space passes a length of -1 and throws, and
            // empty text makes First throw.
            n=n.First().ToString().ToUpper()+n.Substring(1,n.LastIndexOf(' '));
            n=n.Replace(" ", string.Empty);
        }

        // Index 0 stays empty, so the slot loops below start at 1 and compare only slots 1 to 8.
        slot_texture = new string[9];
        slot_texture[0]=string.Empty;

        for(int i=1;i<9;i++)
        {
            // Each slot's ToString text gets the same normalization as n so it can be compared
            // with the case labels.
            slot_texture[i] = st[i].ToString();
            slot_texture[i]=slot_texture[i].First().ToString().ToUpper()+slot_texture[i].Substring(1,slot_texture[i].LastIndexOf(' '));
            slot_texture[i]=slot_texture[i].Replace(" ", string.Empty);
        }

        // Refills item_val before the lookup, which discards any outside edits to the table.
        defaultItemValue();

        // An n matching none of the 22 labels leaves item_Value as the previous call set it.
        switch(n)
        {
            case "Item1":
                item_Value=item_val[1];
                break;
            case "Item2":
                item_Value=item_val[2];
                break;
            case "Item3":
                item_Value=item_val[3];
                break;
            case "Item4":
                item_Value=item_val[4];
                break;
            case "Item5":
                item_Value=item_val[5];
                break;
            case "Item6":
                item_Value=item_val[6];
                break;
            case "Item7":
                // Presence is recorded as a flag, so two Item2 slots still subtract only once: 700
                // - 200 = 500.
                bool item7=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item2")
                    {
                        item7=true;
                    }
                }

                if(item7)
                    item_Value=item_val[7]-item_val[2];
                else
                    item_Value=item_val[7];
                break;
            case "Item8":
                // r1c3, r1c7 and r1c2 record whether Item3, Item7 and Item2 appear in any slot.
                bool r1c3 =false;
                bool r1c7 =false;
                bool r1c2 =false;

                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item3")
                    {
                        r1c3=true;
                    }

                    // The Item7 and Item2 tests form an if/else pair, but a slot can equal only
                    // one name, so both flags can still be set from different slots.
                    if(slot_texture[i]=="Item7")
                    {
                        r1c7=true;
                    }
                    else if(slot_texture[i]=="Item2")
                    {
                        r1c2=true;
                    }
                }

                // Branch order decides the reduction. With Item3 and Item7 present, 1600 - 700 -
                // 600 = 300. With Item7 and Item2 but no Item3, the r1c7 branch wins and gives
                // 1600 - 700 = 900, and Item2 is not subtracted.
                if(r1c3 && r1c7)
                    item_Value=item_val[8]-item_val[7]-item_val[3];
                else if(r1c3 && r1c2)
                    item_Value=item_val[8]-item_val[2]-item_val[3];
                else if(r1c3)
                    item_Value=item_val[8]-item_val[3];
                else if(r1c7)
                    item_Value=item_val[8]-item_val[7];
                else if(r1c2)
                    item_Value=item_val[8]-item_val[2];
                else
                    item_Value=item_val[8];
                break;
            case "Item9":
                // When any slot holds Item4 the result is 2400 - 400 = 2000; otherwise it is 2400.
                bool item9=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item4")
                        item9=true;
                }

                if(item9)
                    item_Value=item_val[9]-item_val[4];
                else
                    item_Value=item_val[9];
                break;
            case "Item10":
                item_Value=item_val[10];
                break;
            case "Item11":
                item_Value=item_val[11];
                break;
            case "Item12":
                item_Value=item_val[12];
                break;
            case "Item13":
                item_Value=item_val[13];
                break;
            case "Item14":
                item_Value=item_val[14];
                break;
            case "Item15":
                // When any slot holds Item10 the result is 5800 - 2300 = 3500; otherwise it is
                // 5800.
                bool item15=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item10")
                        item15=true;
                }

                if(item15)
                    item_Value=item_val[15]-item_val[10];
                else
                    item_Value=item_val[15];
                break;
            case "Item16":
                // When any slot holds Item12 the result is 2100 - 900 = 1200; otherwise it is
                // 2100.
                bool item16=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item12")
                        item16=true;
                }

                if(item16)
                    item_Value=item_val[16]-item_val[12];
                else
                    item_Value=item_val[16];
                break;
            case "Item17":
                // When any slot holds Item13 the result is 1800 - 700 = 1100; otherwise it is
                // 1800.
                bool item17=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item13")
                        item17=true;
                }

                if(item17)
                    item_Value=item_val[17]-item_val[13];
                else
                    item_Value=item_val[17];
                break;
            case "Item18":
                item_Value=item_val[18];
                break;
            case "Item19":
                item_Value=item_val[19];
                break;
            case "Item20":
                // r3c1 and r3c3 record Item16 and Item12; r3c2 and r3c4 record Item17 and Item13.
                bool r3c1 =false;
                bool r3c2 =false;
                bool r3c3 =false;
                bool r3c4 =false;

                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item16")
                    {
                        r3c1=true;
                    }
                    else if(slot_texture[i]=="Item12")
                    {
                        r3c3=true;
                    }

                    if(slot_texture[i]=="Item17")
                    {
                        r3c2=true;
                    }
                    else if(slot_texture[i]=="Item13")
                    {
                        r3c4=true;
                    }
                }

                // At most one item from each pair is subtracted, and the earlier branch wins.
                // Item16 with Item17 gives 4300 - 2100 - 1800 = 400. Item16 with Item12 alone
                // gives 4300 - 2100 = 2200, because the r3c1 branch is reached before any r3c3
                // branch.
                if(r3c1 && r3c2)
                    item_Value=item_val[20]-item_val[16]-item_val[17];
                else if(r3c1 && r3c4)
                    item_Value=item_val[20]-item_val[16]-item_val[13];
                else if(r3c3 && r3c2)
                    item_Value=item_val[20]-item_val[12]-item_val[17];
                else if(r3c3 && r3c4)
                    item_Value=item_val[20]-item_val[12]-item_val[13];
                else if(r3c1)
                    item_Value=item_val[20]-item_val[16];
                else if(r3c2)
                    item_Value=item_val[20]-item_val[17];
                else if(r3c3)
                    item_Value=item_val[20]-item_val[12];
                else if(r3c4)
                    item_Value=item_val[20]-item_val[13];
                else
                    item_Value=item_val[20];
                break;
            case "Item21":
                // When any slot holds Item18 the result is 2000 - 750 = 1250; otherwise it is
                // 2000.
                bool item21=false;
                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item18")
                        item21=true;
                }

                if(item21)
                    item_Value=item_val[21]-item_val[18];
                else
                    item_Value=item_val[21];
                break;
            case "Item22":
                // r5c1, r5c2 and r5c3 record Item21, Item19 and Item18.
                bool r5c1 =false;
                bool r5c2 =false;
                bool r5c3 =false;

                for(int i=1;i<9;i++)
                {
                    if(slot_texture[i]=="Item21")
                    {
                        r5c1=true;
                    }
                    else if(slot_texture[i]=="Item18")
                    {
                        r5c3=true;
                    }

                    if(slot_texture[i]=="Item19")
                    {
                        r5c2=true;
                    }
                }

                // Item21 with Item19 gives 5900 - 2000 - 3100 = 800. Item21 with Item18 and no
                // Item19 takes the r5c1 branch, giving 5900 - 2000 = 3900 without subtracting
                // Item18.
                if(r5c1 && r5c2)
                    item_Value=item_val[22]-item_val[21]-item_val[19];
                else if(r5c3 && r5c2)
                    item_Value=item_val[22]-item_val[18]-item_val[19];
                else if(r5c1)
                    item_Value=item_val[22]-item_val[21];
                else if(r5c2)
                    item_Value=item_val[22]-item_val[19];
                else if(r5c3)
                    item_Value=item_val[22]-item_val[18];
                else
                    item_Value=item_val[22];
                break;
        }

        return item_Value;
    }    
    
    /// <summary>
    /// Maps an exact ItemN label to N. It does not normalize n, so raw text such as "item7 x"
    /// matches nothing and returns the previous result, or 0 before any match.
    /// </summary>
    public int getItemNumber(string n)
    {        
        switch(n)
        {
            case "Item1":
                item_Number=1;
                break;
            case "Item2":
                item_Number=2;
                break;
            case "Item3":
                item_Number=3;
                break;
            case "Item4":
                item_Number=4;
                break;
            case "Item5":
                item_Number=5;
                break;
            case "Item6":
                item_Number=6;
                break;
            case "Item7":
                item_Number=7;
                break;
            case "Item8":
                item_Number=8;
                break;
            case "Item9":
                item_Number=9;
                break;
            case "Item10":
                item_Number=10;
                break;
            case "Item11":
                item_Number=11;
                break;
            case "Item12":
                item_Number=12;
                break;
            case "Item13":
                item_Number=13;
                break;
            case "Item14":
                item_Number=14;
                break;
            case "Item15":
                item_Number=15;
                break;
            case "Item16":
                item_Number=16;
                break;
            case "Item17":
                item_Number=17;
                break;
            case "Item18":
                item_Number=18;
                break;
            case "Item19":
                item_Number=19;
                break;
            case "Item20":
                item_Number=20;
                break;
            case "Item21":
                item_Number=21;
                break;
            case "Item22":
                item_Number=22;
                break;
        }

        return item_Number;
    }

    /// <summary>
    /// Returns the display name after normalizing n as getItemValue does, so n must contain a
    /// space. An unmatched label returns the last name set, or null before any match.
    /// </summary>
    public string getItemName(string n)
    {        
        n=n.First().ToString().ToUpper()+n.Substring(1,n.LastIndexOf(' '));
        n=n.Replace(" ", string.Empty);

        switch(n)
        {
            case "Item1":
                item_Name="Health potion";
                break;
            case "Item2":
                item_Name="Shield";
                break;
            case "Item3":
                item_Name="Sword";
                break;
            case "Item4":
                item_Name="Vitality stone";
                break;
            case "Item5":
                item_Name="Spirit thief";
                break;
            case "Item6":
                item_Name="Magical barrier";
                break;
            case "Item7":
                item_Name="Shield of the insider";
                break;
            case "Item8":
                item_Name="Shield and sword";
                break;
            case "Item9":
                item_Name="Orb of Duhr";
                break;
            case "Item10":
                item_Name="Collar of the war chief";
                break;
            case "Item11":
                item_Name="haste";
                break;
            case "Item12":
                item_Name="Chain mail";
                break;
            case "Item13":
                item_Name="blade";
                break;
            case "Item14":
                item_Name="Moon stone";
                break;
            case "Item15":
                item_Name="War chief fury";
                break;
            case "Item16":
                item_Name="Armor of battle";
                break;
            case "Item17":
                item_Name="Dragon claw";
                break;
            case "Item18":
                item_Name="Horn";
                break;
            case "Item19":
                item_Name="Devil skull";
                break;
            case "Item20":
                item_Name="Dragon cuirass";
                break;
            case "Item21":
                item_Name="Drum of the horde";
                break;
            case "Item22":
                item_Name="Demonic blood";
                break;
        }

        return item_Name;
    }
   
    /// <summary>
    /// Builds the item's text followed by a colored bonus summary. It calls getBonusType and
    /// getBonus first because the formatting below reads the bonusType and bonus fields they
    /// replace. Each of those methods normalizes its own copy, so n is still raw text when passed
    /// to them.
    /// </summary>
    public string getItemDescription(string n)
    {
        getBonusType(n);
        getBonus(n);

        string bonusString;

        n=n.First().ToString().ToUpper()+n.Substring(1,n.LastIndexOf(' '));
        n=n.Replace(" ", string.Empty);

        // Stays empty when bonusType[0] is null, which getBonusType produces only for an unmatched
        // label; no item yields any other null pattern.
        bonusString=string.Empty;

        // Single-bonus layout: Item5 gives "10% lifesteal", Item10 gives "20% critical hit", and
        // Item2 gives "+5 armor".
        if(bonusType[0]!=null && bonusType[1]==null && bonusType[2]==null)
        {
            if(bonusType[0]=="lifesteal")
            {
                bonusString=bonus[0]+"% "+bonusType[0];
            }
            else if(bonusType[0]=="critical hit" || bonusType[0]=="critical hit chance")
            {
                bonusString=bonus[0]+"% "+bonusType[0];
            }
            else
            {
                bonusString="+"+bonus[0]+" "+ bonusType[0];
            }
        }
        else if(bonusType[0]!=null && bonusType[1]!=null && bonusType[2]==null)
        {
            // Two-bonus layout: Item6 gives "200 damage block" with Consume on the next line, and
            // Item1 gives "+200 health" with Consume. Item8 takes the last form, "+20 armor" and
            // "+50 attack" on two lines.
            if(bonusType[0]=="block")
            {
                bonusString=bonus[0]+" damage block"+"\n"+"Consume";
            }
            else if(bonusType[0]=="health" && bonusType[1]=="consume")
            {
                bonusString="+"+bonus[0]+" "+ bonusType[0] +"\n"+"Consume";
            }
            else
            {
                bonusString="+"+bonus[0]+ " "+ bonusType[0] + "\n+"+bonus[1]+" "+bonusType[1];
            }
        }
        else if(bonusType[0]!=null && bonusType[1]!=null && bonusType[2]!=null)
        {
            // Three-bonus layout: Item11 takes the speed and time form, with "+10 speed",
            // "Duration: 10s" and Consume on three lines. Item22 takes the critical hit chance
            // form, ending in "+75% critical hit chance". No item from getBonusType reaches the
            // final else.
            if(bonusType[0]=="speed" && bonusType[2]=="time")
            {
                bonusString="+"+bonus[0]+ " "+ bonusType[0]+ "\n"+"Duration: "+bonus[2]+"s"+ "\nConsume";
            }
            else if(bonusType[2]=="critical hit chance")
            {
                bonusString="+"+bonus[0]+" "+ bonusType[0] + "\n+"+bonus[1]+" "+bonusType[1]+ "\n+"+bonus[2]+"% " + bonusType[2];
            }
            else
            {
                bonusString="+"+bonus[0]+" "+ bonusType[0] + "\n+"+bonus[1]+" "+bonusType[1]+ "\n+"+bonus[2]+" " + bonusType[2];
            }
        }

        // Each text is followed by a blank line and the summary, wrapped in a rich-text color tag
        // for opaque green. An unmatched label leaves item_Description as the previous call set
        // it.
        switch(n)
        {
            case "Item1":
                item_Description="The easiest way not to die, and no side effect reported.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item2":
                item_Description="A shield found on the battlefield, apparently the shield did not help much the previous owner.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item3":
                item_Description="An old sword forged by a renowned blacksmith forgotten by time.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item4":
                item_Description="A strange stone found by an explorer.It gives longevity to the user.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item5":
                item_Description="It is said that the soul of a murderer is locked into this receptacle.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item6":
                item_Description="An amazing amulet that blocks the damage suffered by the user.Must not rely too much on it.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item7":
                item_Description="A shield that will not disappoint its user, if he knows how to use.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item8":
                item_Description="Gives its user the courage of the knight.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item9":
                item_Description="A polished stone by the greatest magicians.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item10":
                item_Description="A necklace worn for generations by war chief.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item11":
                item_Description="An alchemist has succeeded in developing the emotion of the fear of death into a small vial.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item12":
                item_Description="A basic armor made to resist.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item13":
                item_Description="A very sharp blade, careful not cut themselves off.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item14":
                item_Description="Nobody knows how or what way we could succeed in getting such a stone.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item15":
                item_Description="We feel the fury of the war chief during the heyday of the battle when it is worn.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item16":
                item_Description="A warrior armor, very dazzling.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item17":
                item_Description="A weapon of such power obtained after the epic battle between three dragon.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item18":
                item_Description="A rythm that invades the heart of its allies.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item19":
                item_Description="An ancient object, obtained as gifts.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item20":
                item_Description="Bring safety and ferocity to its user, armor ranking used to defeat the strongest opponents.\n\n<Color=#00ff00ff>"+bonusString+"</color>" ;
                break;
            case "Item21":
                item_Description="A drum that invades our hearts by the rage of the horde.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
            case "Item22":
                item_Description="The taste of blood drives one mad, the more you have, the more you thirsty.\n\n<Color=#00ff00ff>"+bonusString+"</color>";
                break;
        }

        return item_Description;
    }
    
    /// <summary>
    /// Returns a new three-slot array of bonus kinds for the normalized label, with unused slots
    /// left null, and stores that same array in bonusType for getItemDescription. An unmatched
    /// label returns all nulls.
    /// </summary>
    public string[] getBonusType(string n)
    {
        n=n.First().ToString().ToUpper()+n.Substring(1,n.LastIndexOf(' '));
        n=n.Replace(" ", string.Empty);

        bonusType=new string[3];

        switch(n)
        {
            case "Item1":
                // A consume kind in slot 1 has no amount printed; getItemDescription turns it into
                // a Consume line.
                bonusType[0]="health";
                bonusType[1]="consume";
                break;
            case "Item2":
                bonusType[0]="armor";
                break;
            case "Item3":
                bonusType[0]="attack";
                break;
            case "Item4":
                bonusType[0]="health";
                break;
            case "Item5":
                bonusType[0]="lifesteal";
                break;
            case "Item6":
                bonusType[0]="block";
                bonusType[1]="consume";
                break;
            case "Item7":
                bonusType[0]="armor";
                break;
            case "Item8":
                bonusType[0]="armor";	
                bonusType[1]="attack";
                break;
            case "Item9":
                bonusType[0]="health";
                break;
            case "Item10":
                bonusType[0]="critical hit";
                break;
            case "Item11":
                bonusType[0]="speed";
                bonusType[1]="consume";
                // time in slot 2 makes getItemDescription print bonus[2] as a duration in seconds,
                // followed by Consume.
                bonusType[2]="time";
                break;
            case "Item12":
                bonusType[0]="armor";
                break;
            case "Item13":
                bonusType[0]="attack";
                break;
            case "Item14":
                bonusType[0]="health regeneration";
                break;
            case "Item15":
                bonusType[0]="critical hit";
                break;
            case "Item16":
                bonusType[0]="armor";
                break;
            case "Item17":
                bonusType[0]="attack";
                break;
            case "Item18":
                bonusType[0]="health regeneration";
                bonusType[1]="health";
                break;
            case "Item19":
                bonusType[0]="critical hit chance";
                break;
            case "Item20":
                bonusType[0]="armor";
                bonusType[1]="attack";
                break;
            case "Item21":
                bonusType[0]="health regeneration";
                bonusType[1]="health";
                break;
            case "Item22":
                bonusType[0]="health regeneration";
                bonusType[1]="health";
                bonusType[2]="critical hit chance";
                break;
            }

        return bonusType;
    }

    /// <summary>
    /// Returns a new three-slot array of amounts aligned with getBonusType's slots, and stores that
    /// same array in bonus for getItemDescription. Slots without an amount stay 0, and an unmatched
    /// label returns all zeros.
    /// </summary>
    public float[] getBonus(string n)
    {
        n=n.First().ToString().ToUpper()+n.Substring(1,n.LastIndexOf(' '));
        n=n.Replace(" ", string.Empty);

        bonus=new float[3];

        switch(n)
        {
            case "Item1":
                bonus[0]=200;
                // Slot 1 pairs with consume, so this 0 is never printed.
                bonus[1]=0;
                break;
            case "Item2":
                bonus[0]=5;
                break;
            case "Item3":
                bonus[0]=20;
                break;
            case "Item4":
                bonus[0]=400;
                break;
            case "Item5":
                bonus[0]=10;
                break;
            case "Item6":
                bonus[0]=200;	//Block
                bonus[1]=0;		//Consume
                break;
            case "Item7":
                bonus[0]=15;
                break;
            case "Item8":
                bonus[0]=20;
                bonus[1]=50;
                break;
            case "Item9":
                bonus[0]=1000;
                break;
            case "Item10":
                bonus[0]=20;
                break;
            case "Item11":
                bonus[0]=10;	//Speed
                bonus[1]=0;		//Consume
                bonus[2]=10;	//Duration
                break;
            case "Item12":
                bonus[0]=12;
                break;
            case "Item13":
                bonus[0]=16;
                break;
            case "Item14":
                bonus[0]=8;
                break;
            case "Item15":
                bonus[0]=50;
                break;
            case "Item16":
                bonus[0]=30;
                break;
            case "Item17":
                bonus[0]=60;
                break;
            case "Item18":
                bonus[0]=2;
                bonus[1]=300;
                break;
            case "Item19":
                bonus[0]=50;
                break;
            case "Item20":
                bonus[0]=50;
                bonus[1]=80;
                break;
            case "Item21":
                bonus[0]=6;
                bonus[1]=900;
                break;
            case "Item22":
                // The three amounts pair with health regeneration, health and critical hit chance,
                // which getItemDescription prints as +10, +1200 and +75%.
                bonus[0]=10;	
                bonus[1]=1200;	
                bonus[2]=75;		
                break;
            }

        return bonus;
    }
}
