using UnityEngine;
using UnityEngine.UI;

public class MinimapImageDestroyer : MonoBehaviour {
	/**
	 * In the 3D minimap (that one appears when you click 'M' during the game),
	 * Only the first image controller gets deleted whenever a map property changes.
	 * This script is used to delete the rest.
	 */
    private Image image;
    private bool on = true;

    void Start() {
        image = GetComponent<Image>();
    }

    void Update() {
        // Unity's bool check on image turns false once the Image is destroyed; on stops Destroy
        // from being requested twice.
        if (!image && on) {
            on = false;
            delete();
        }
    }

    private void delete() {
        if(gameObject)
            Destroy(gameObject);
    }
}
