using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EntranceVideoScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Any key skips the intro; otherwise StartGame loads scene 1 after 4 seconds. Whichever comes
    /// first disables this script, so scene 1 is loaded once.
    /// </summary>
    void Update(){
        if (Input.anyKey){
            enabled = false;
            SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        }
    }

    IEnumerator StartGame(){
        yield return new WaitForSeconds(4);
        if (enabled){
            enabled = false;
            SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        }
    }
}
