using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its GameObject on the minimap: at Start an icon is made under the HUD's minimap and
/// paired with the owner in a MapObject; the icon follows the owner's place relative to the hero.
/// manualDestroy removes the icon's Image, and MinimapImageDestroyer clears the rest.
/// </summary>
public class MakeMapObject : MonoBehaviour {

	public Image icon;
	/// <summary>
	/// Minimap pixels per world unit.
	/// </summary>
	public float mapScale = 1;
	MapObject mapObject;
	Transform player;

	void Start () {
		GameObject minimap = GameObject.Find ("Minimap");
		GameObject hero = GameObject.FindWithTag ("Player");
		if (!minimap || !icon)
			return;
		if (hero)
			player = hero.transform;
		mapObject = new MapObject ();
		mapObject.owner = gameObject;
		mapObject.icon = Instantiate (icon);
		mapObject.icon.transform.SetParent (minimap.transform, false);
		Update ();
	}

	void Update () {
		if (mapObject == null || !mapObject.icon || !player)
			return;
		Vector3 offset = mapObject.owner.transform.position - player.position;
		mapObject.icon.transform.localPosition = new Vector3 (offset.x * mapScale, offset.z * mapScale, 0);
	}

	public void manualDestroy () {
		if (mapObject != null && mapObject.icon)
			Destroy (mapObject.icon);
	}
}
