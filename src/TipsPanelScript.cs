/*
 * Shows one of five fixed gameplay tips with a "Tips (n/5)" title. The T key switches between the
 * full panel and a mini panel. nextTips and prevTips step through the tips and wrap at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TipsPanelScript : MonoBehaviour
{
    public Text titleText, tipsText;
    public GameObject tipsPanelMini;
    /// <summary>
    /// Outside StartScene this is forced to true. In StartScene it keeps whatever value it was
    /// given.
    /// </summary>
    public bool hide = true;
    private int tipsCount = 5;
    private int tips = 1;

    // Use this for initialization
    void Start()
    {
        if (SceneManager.GetActiveScene().name != "StartScene")
        {
            hide = true;
        }
    }

    void FixedUpdate()
    {
        if (hide)
        {
            // A zero x scale collapses the full panel's width while the mini panel is shown at
            // scale one.
            transform.localScale = new Vector3(0f, 1f, 1f);
            tipsPanelMini.transform.localScale = new Vector3(1f, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            tipsPanelMini.transform.localScale = Vector3.zero;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            hide = !hide;
        }
        // The title and tip text are rewritten every frame from the current index. An index
        // outside 1 to 5 leaves the previous tip text in place.
        titleText.text = "Tips (" + tips + "/" + tipsCount + ")";
        switch (tips)
        {
            case 1: 
                tipsText.text = "Use the right mouse button to move.";
                break;
            case 2: 
                tipsText.text = "Use the left mouse button to attack.";
                break;
            case 3: 
                tipsText.text = "Use 1 to equip / unequip of the Sword and shield.";
                break;
            case 4: 
                tipsText.text = "Open / close the attribute panel by pressing U.";
                break;
            case 5: 
                tipsText.text = "Use your attribute points to improve your level.";
                break;
            default:
                break;
        }
    }

    public void nextTips()
    {
        tips += 1;
        // Moving forward from the last tip wraps back to tip 1.
        if(tips > tipsCount)
        {
            tips = 1;
        }
    }

    public void prevTips()
    {
        tips -= 1;
        // Moving back from tip 1 reaches 0 and wraps to the last tip.
        if (tips == 0)
        {
            tips = tipsCount;
        }
    }
}
