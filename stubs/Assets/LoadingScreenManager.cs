// Third-party asset stand-in: the loading-screen manager package. It shows no loading screen; it
// loads the scene through SceneManager.
using UnityEngine.SceneManagement;

public static class LoadingScreenManager
{
    public static void LoadScene(int levelNum)
    {
        SceneManager.LoadScene(levelNum);
    }
}
