/*
 * Shows the same fixed Warn message whenever any collider enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MyGame
{
    public class Trigger1 : MonoBehaviour
    {
        public GameObject obj;
        void OnTriggerEnter(Collider other)
        {
            MonoSingleton<Warn>.Instance.showWarn("请先修好发电机");
        }
    }
}
