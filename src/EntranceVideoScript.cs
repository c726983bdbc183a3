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
    /// Any key skips the intro; otherwise StartGame loads scene 1 after 4 seconds.
    /// </summary>
    void Update(){
        if (Input.anyKey){
            SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        }
    }

    IEnumerator StartGame(){
        yield return new WaitForSeconds(4);
        SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
    }
}
