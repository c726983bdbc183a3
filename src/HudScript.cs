/*
 * Shrinks HUD elements once at startup to fit small screens. changeUISize tests six
 * width-by-height bounds in order, applies the first one that fits and returns, so a screen
 * matching several bounds gets only the earliest. Each element is checked before use, so
 * unassigned fields are skipped. Screens wider or taller than every bound keep their scene layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScript : MonoBehaviour
{
    public bool uiIsOnHover;
    public RawImage minimapImage;
    public Image minimapBorder;
    public GameObject playerPanel;
    public Text healthText;
    public GameObject itemPanel;
    public GameObject attributePanel;
    public GameObject attributePanelMini;
    // Start is called before the first frame update
    void Start()
    {
        // Sizes are chosen only here, so a later change of screen size does not resize the HUD.
        changeUISize();
    }

    void changeUISize()
    {
        // Both dimensions must be within the bound; e.g. 240 by 320 matches here, while 260 by 320
        // falls through to the next test.
        if (Screen.width <= 250 & Screen.height <= 385)
        {
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(60, 60);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(65, 65);
            }

            if (playerPanel)
            {
                playerPanel.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            }

            if (itemPanel)
            {
                // In the two smallest tiers the item panel is enlarged rather than shrunk.
                itemPanel.transform.localScale = new Vector3(1.3f, 1.3f, 1);
            }

            if (healthText)
            {
                // The health text is hidden in the three smallest tiers only.
                healthText.enabled = false;
            }
            
            
            if (attributePanel)
            {
                attributePanel.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }

            return;
        }
        // Reached only by screens that failed the first test, e.g. 280 by 390.
        if (Screen.width <= 300 & Screen.height <= 400){
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(60, 60);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(65, 65);
            }

            if (playerPanel)
            {
                playerPanel.transform.localScale = new Vector3(0.45f, 0.45f, 1);
            }

            if (itemPanel)
            {
                itemPanel.transform.localScale = new Vector3(1.3f, 1.3f, 1);
            }

            if (healthText)
            {
                healthText.enabled = false;
            }

            

            if (attributePanel)
            {
                attributePanel.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }

            return;
        }
        // A 320 by 480 screen lands here; from this tier on, the item and attribute panels keep
        // their size.
        if (Screen.width <= 320 & Screen.height <= 480) {
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(70, 70);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(75, 75);
            }

            if (playerPanel)
            {
                playerPanel.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            }

            if (healthText)
            {
                healthText.enabled = false;
            }

            return;

        }

        // Landscape counterpart of the previous tier; e.g. 400 by 300 fails the 320-wide test and
        // matches here.
        if (Screen.width <= 480 & Screen.height <= 320){
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(80, 80);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(85, 85);
            }

            if (playerPanel)
            {
                playerPanel.transform.localScale = new Vector3(0.75f, 0.75f, 1);
            }

            return;

        }

        // Because this test comes after the 480 by 320 one, a 480 by 320 screen never reaches it;
        // 480 by 800 does.
        if (Screen.width <= 480 & Screen.height <= 854)
        {
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(100, 100);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(105, 105);
            }

            if (playerPanel)
            {
                playerPanel.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            }
            return;
            

        }
        // The widest tier resizes only the minimap and its border; e.g. 800 by 450.
        if (Screen.width <= 854 & Screen.height <= 480)
        {
            if (minimapImage)
            {
                minimapImage.rectTransform.sizeDelta = new Vector2(110, 110);
            }

            if (minimapBorder)
            {
                minimapBorder.rectTransform.sizeDelta = new Vector2(115, 115);
            }
            return;
        }
    }
}
