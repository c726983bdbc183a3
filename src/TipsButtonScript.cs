/*
 * Passes a tips button click to the parent TipsPanelScript, moving forward when next is true and
 * backward when it is false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TipsButtonScript : MonoBehaviour
{
    TipsPanelScript tps;

    // Use this for initialization
    void Start()
    {
        tps = GetComponentInParent<TipsPanelScript>();
    }

    public void changeTips(bool next)
    {
        if (next)
        {
            tps.nextTips();
        }
        else
        {
            tps.prevTips();
        }
    }
}
