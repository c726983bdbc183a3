/*
 * Start-menu button handlers: load a scene by build index through LoadingScreenManager, toggle the
 * about and settings panels, or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour {

    public GameObject about;
    public GameObject settings;
    StartScript ss;


    void Start () {

     ss = this.GetComponentInParent<StartScript>();

    }

    void FixedUpdate()
    {

    }

    public void loadlevel(int level)
    {

		// An index outside the build settings list is ignored instead of being passed on.
		if (level < 0 || level >= SceneManager.sceneCountInBuildSettings) {
			return;
		}
		LoadingScreenManager.LoadScene(level);
    }

    public void AboutPanel()
    {
        about.SetActive(!about.activeSelf);
    }

    public void SettingsPanel()
    {
        settings.SetActive(!settings.activeSelf);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
