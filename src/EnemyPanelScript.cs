/*
 * Shows an enemy info panel by scaling it to one, and hides it by scaling it to zero after a
 * delay. It also writes the label and health as rich text. The hide coroutine zeroes the scale
 * only if no later call set isAppear back to true, so a show that arrives during the wait keeps
 * the panel visible.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyPanelScript : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Text txt;
    bool isAppear;

    // Use this for initialization
    void Start()
    {
        txt = GetComponentInChildren<Text>();
        transform.localScale = Vector3.zero;
    }


    public void changeVisibility(bool show,string label,float healthPoint,float maxHealth, float time,string color)
    {
        isAppear = show;
        if (show)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }else
        {
            if (transform.localScale != Vector3.zero)
            {
                StartCoroutine(hide(time));
            }
        }

        if(healthPoint<0)
        {
            healthPoint = 0;
        }

        if(txt && maxHealth>0)
        {
            // Health below zero shows as 0, and both values are truncated, so 12.9 of 50.7 shows
            // as "12 / 50"; a maxHealth of 0 or less leaves the text unchanged.
            txt.text = "" + label + "\n<color=" + color + "><size=9>" + (int)healthPoint + " / " + (int)maxHealth + "</size></color>";
        }
    }


    IEnumerator hide(float t)
    {
        yield return new WaitForSeconds(t);
        if (!isAppear)
        {
            transform.localScale = Vector3.zero;
        }
    }

}
