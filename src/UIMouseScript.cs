using UnityEngine;
using UnityEngine.UI;

public class UIMouseScript : MonoBehaviour {
    /*
     * This script (or other mouse detector scripts) 
     * is used to prevent reading mouse clicks from the world when the
     * mouse is over UI elements.
     */
    private HudScript HS;
    private OcerlordController OC;
    private GameObject player;
    // Use this for initialization
    void Start() {
        // A Player-tagged object must exist at Start; a missing controller or HUD is skipped.
        player = GameObject.FindWithTag("Player");
        OC = player.GetComponent<OcerlordController>();
        HS = GetComponentInParent<HudScript>();
    }

    /// <summary>
    /// Both flags are set and cleared together, so the HUD and controller always agree.
    /// </summary>
    public void mEnter() {
        if (HS)
            HS.uiIsOnHover = true;
        if (OC)
            OC.uiIsOnHover = true;
    }
    public void mExit() {
        if (HS)
            HS.uiIsOnHover = false;
        if (OC)
            OC.uiIsOnHover = false;
    }
}
