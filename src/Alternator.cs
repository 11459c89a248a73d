/*
 * Holds whether a unit has been repaired and its integer repair progress.
 */
using UnityEngine;
namespace MyGame
{
    /// <summary>
    /// Purpose:转子中修理进度
    /// </summary>
    public class Alternator : MonoBehaviour
    {
        public bool IsRePaired;
        public int progress;
    }
}
