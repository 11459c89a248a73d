/*
 * Player subtype that sets damagedelay to 0.2 and attackani to 1 after the base Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class PlayerChar3 : Player
    {
        void Start()
        {
            base.Start();
            damagedelay = 0.2f;
            attackani = 1f;
        }

    }
}
