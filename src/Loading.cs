using UnityEngine;
using UnityEngine.SceneManagement;

namespace MyGame
{
    /// <summary>
    /// Loading scene: goes on to the scene that Common.LoadScene asked for.
    /// </summary>
    public class Loading : MonoBehaviour
    {
        void Start()
        {
            SceneManager.LoadScene(Common.LoadSceneName);
        }
    }
}
