/*
 * Tracks whether the pointer is over this object through mEnter and mExit, which other code must
 * call, and turns that flag into two outputs each frame. While inside, Update sends the parent
 * HealthScript's label and health to the tagged enemy panel every frame; on leaving, it hides the
 * panel once. Up to five outline objects are shown while inside and hidden otherwise, until
 * disableOutlineObject hides them for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseOverDetector : MonoBehaviour {
    /**
     * Detect if the mouse is currently over the target game object.
     * You can apply additional effects for the functions below:
     * 
     * mEnter() : when the mouse enters the collider
     * mExit() : when the mouse exits the collider
     * 
	 * The script will automatically find the 'EnemyPanel' in order
	 * to draw enemy information, such as names and health.
     */

    private Transform EnemyPanel;
    private EnemyPanelScript EPS;
    private HealthScript HS;
    
    private bool isIn;
    public bool appears;

    public GameObject outlineObject1;
    public GameObject outlineObject2;
    public GameObject outlineObject3;
	public GameObject outlineObject4;
	public GameObject outlineObject5;
	private bool outlineUpdateEnabled = true;

	
    // Use this for initialization
    void Start() {
        EnemyPanel = GameObject.FindGameObjectWithTag("EnemyPanel").transform;
        HS = GetComponentInParent<HealthScript>();
        if(EnemyPanel)
            EPS = EnemyPanel.GetComponent<EnemyPanelScript>();

		// Outlines start hidden, so they only show once isIn turns true.
		if (outlineObject1) outlineObject1.SetActive (false);
		if (outlineObject2) outlineObject2.SetActive (false);
		if (outlineObject3) outlineObject3.SetActive (false);
        if (outlineObject4) outlineObject4.SetActive(false);
        if (outlineObject5) outlineObject5.SetActive(false);
    }

    void Update() {
        if (EPS)
        {
            if (isIn)
            {
                if (HS)
                    EPS.changeVisibility(true, HS.label, HS.healthPoint, HS.maxHealth, 0, HS.labelColor);
                // Records that the panel was shown, so the hide branch below runs once per exit
                // instead of every frame.
                appears = true;
            }
            else if (!isIn && appears)
            {
                appears = false;
                EPS.changeVisibility(false, string.Empty, 0, 0, 0.1f, "00000000");
            }
        }

		if (outlineUpdateEnabled) {
			if (outlineObject1) updateOutlineObjectVisibility (outlineObject1, false);
			if (outlineObject2) updateOutlineObjectVisibility (outlineObject2, false);
			if (outlineObject3) updateOutlineObjectVisibility (outlineObject3, false);
            if (outlineObject4) updateOutlineObjectVisibility(outlineObject4, false);
            if (outlineObject5) updateOutlineObjectVisibility(outlineObject5, false);
        }
    }

    /// <summary>
    /// Shows the panel with health 0 out of maxHealth, so the dead object's label stays displayed
    /// with an empty bar.
    /// </summary>
    public void sendDeadMessage()
    {
        if (HS)
            EPS.changeVisibility(true, HS.label, 0, HS.maxHealth, 0, HS.labelColor);
    }

    public void disableOutlineObject()
    {
		// Clearing the flag stops Update from turning outlines back on, so they stay hidden even
		// while the pointer is inside; nothing here sets it true again.
		outlineUpdateEnabled = false;
		if (outlineObject1) updateOutlineObjectVisibility (outlineObject1, true);
		if (outlineObject2) updateOutlineObjectVisibility (outlineObject2, true);
		if (outlineObject3) updateOutlineObjectVisibility (outlineObject3, true);
        if (outlineObject4) updateOutlineObjectVisibility(outlineObject4, true);
        if (outlineObject5) updateOutlineObjectVisibility(outlineObject5, true);
    }

	/// <summary>
	/// With disable true the object is forced off; otherwise its active state follows isIn, and
	/// SetActive is called only when the state differs.
	/// </summary>
	private void updateOutlineObjectVisibility(GameObject outlineObj, bool disable )
	{
		if (disable) 
		{
			if (outlineObj.activeSelf)
				outlineObj.SetActive (false);
		} 
		else if (isIn && !outlineObj.activeSelf)
			outlineObj.SetActive (true);
		else if (!isIn && outlineObj.activeSelf)
			outlineObj.SetActive (false);
	}

    /// <summary>
    /// Only sets the flag; the panel and outlines change on the next Update.
    /// </summary>
    public void mEnter(){
        isIn = true;
    }
    public void mExit(){
        isIn = false;
    }
}
