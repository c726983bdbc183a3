using System.Collections;
using UnityEngine;

public class DamageZoneScript : MonoBehaviour
{
    public bool weapon;
    // Start is called before the first frame update
    void Start()
    {
        // Non-weapon zones destroy themselves after 0.5 seconds; weapon zones are kept.
        if (!weapon)
        {
            StartCoroutine(delete());
        }
    }

    IEnumerator delete()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
