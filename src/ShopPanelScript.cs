using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopPanelScript : MonoBehaviour
{
    private OcerlordController OC;
    private HudScript HS;
    private GameObject player;
    public Text moneyText;
    bool isOnHover = false;
    public GameObject shopPanel, shopPanelMini;
    public bool active = false;
    /// <summary>
    /// The full panel's script, used by mClick to keep that panel's active flag in step with its
    /// scale.
    /// </summary>
    private ShopPanelScript SPS;


    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        OC = player.GetComponent<OcerlordController>();
        HS = GetComponentInParent<HudScript>();
        if (shopPanel)
        {
            SPS = shopPanel.GetComponent<ShopPanelScript>();
        }
        active = false;
        // In StartScene both panels are hidden, whatever the GameObject's name.
        if (SceneManager.GetActiveScene().name == "StartScene"){
            hide();
        }
        else if (name == "Shop Panel")
        {
            show();
            active = true;
        }
        else if (name == "Shop Panel Mini")
        {
            hide();
        }
    }

    void Update()
    {
        if (OC)
        {
            if (OC.money < 0) // bug de fin d'or
            {
                // Clamps negative money to zero before it is shown.
                OC.money = 0;
            }
            moneyText.text = OC.money + " Or";
        }
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            // Either mouse button counts, but only when the HUD reports the pointer is not over
            // its UI.
            if (HS && !HS.uiIsOnHover)
            {
                if (name == "Shop Panel")
                {
                    active = false;
                }
                else if (name == "Shop Panel Mini")
                {
                    active = true;
                }
                changeVisibility();
            }
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            // Each panel flips its own flag. The full panel starts active and the mini panel does
            // not, so they stay opposite.
            active = !active;
            changeVisibility();
        }
    }

    private void changeVisibility()
    {
        if (active)
        {
            show();
        }
        else
        {
            hide();
        }
    }

    public void mClick()
    {
        transform.localScale = Vector3.zero;
        shopPanel.transform.localScale = new Vector3(1f, 1f, 1f);
        active = false;
        if (SPS)
        {
            SPS.active = true;
        }
    }

    private void hide()
    {
        transform.localScale = Vector3.zero;
    }

    private void show()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
