using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class StartScript : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
