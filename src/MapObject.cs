/*
 * Pairs a UI image icon with the game object it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject {

	public Image icon{
		get;
		set;
	}

	public GameObject owner{
		get;
		set;
	}

	public MapObject(){


	}
}
