// A plain stand-in for the Unity engine, which is not rebuilt here: scene loading.

namespace UnityEngine.SceneManagement;

/// <summary>
/// The scene is built at the end of the frame, after every object not kept by
/// DontDestroyOnLoad is destroyed.
/// </summary>
public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) { Host.nextScene = sceneBuildIndex; }
    public static void LoadScene(string sceneName) { Host.nextScene = sceneName; }
}
