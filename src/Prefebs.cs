using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// Holds the prefabs that Player copies into its own fields when it starts.
    /// </summary>
    public class Prefebs : MonoBehaviour
    {
        public GameObject arrow;
        public GameObject dart;
        public GameObject fire;
        public GameObject LevelupEffect;
    }
}
