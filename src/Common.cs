/*
 * Changes scenes indirectly: stores the requested scene name in a static field, then loads the
 * "Loading" scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MyGame
{
    public static class Common
    {
        public static string LoadSceneName;
        public static void LoadScene(string SceneName)
        {
            LoadSceneName = SceneName;
            SceneManager.LoadScene("Loading");
        }
    }
}
