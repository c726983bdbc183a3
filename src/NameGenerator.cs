using UnityEngine;

/// <summary>
/// Gives the enemies random names (tag "NameGenerator"), shown on the enemy panel.
/// </summary>
public class NameGenerator : MonoBehaviour {

	string[] first = { "Gor", "Mal", "Thra", "Zug", "Kra", "Ul", "Dre", "Vor", "Bra", "Skar" };
	string[] middle = { "", "a", "o", "u", "ra", "ka", "mo" };
	string[] last = { "dak", "gul", "rok", "thar", "nash", "mog", "zar", "bek" };

	public string giveMeName () {
		return first [Random.Range (0, first.Length)] + middle [Random.Range (0, middle.Length)] + last [Random.Range (0, last.Length)];
	}
}
