/*
 * Loads the named scene through SceneManager, replacing the scenes now open.
 */
using UnityEngine.SceneManagement;

public static class VScenesManager
{
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
