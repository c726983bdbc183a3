/*
 * Counts elapsed time since Start and shows it in a child Text as "mm : ss", with each part
 * zero-padded.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {
    private Text text;
    /// <summary>
    /// These fields are public, and later lines bring negative values back up to zero.
    /// </summary>
    public int min, sec;
    private float nxtMin = 0, nxtSec = 0;
    string strMin, strSec;

    // Use this for initialization
    void Start () {
		if(GetComponentInChildren<Text>()){
            text = GetComponentInChildren<Text>();
        }
        if (text)
        {
            text.text = "00 : 00";
            min = 0;
            sec = 0;
        }
        // The first tick comes one second after Start.
        nxtSec = Time.time + 1;
	}
	
	void FixedUpdate () {
        // The count rises by at most one second per fixed step.
        if(Time.time > nxtSec)
        {
            sec += 1;
            // Next tick is one second after the last scheduled one, so the count does not drift.
            nxtSec += 1;
        }
        // Seconds roll over into minutes at 60.
        if(sec >= 60)
        {
            sec = 0;
            min += 1;
        }
        if(sec < 0)
        {
            sec = 0;
        }
        if(min < 0)
        {
            min = 0;
        }
        // A single digit gets a leading zero, so 5 shows as "05". Minutes of 100 or more show with
        // three digits.
        if(sec < 10)
        {
            strSec = "0" + sec;
        }
        else
        {
            strSec = sec.ToString();
        }
        if (min < 10)
        {
            strMin = "0" + min;
        }
        else
        {
            strMin = min.ToString();
        }
        text.text = strMin + " : " + strSec;
    }
}
