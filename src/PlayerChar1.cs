/*
 * Player subtype that sets damagedelay to 0.5 and attackani to 1 after the base Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class PlayerChar1 : Player
    {
        void Start()
        {
            base.Start();
            damagedelay = 0.5f;
            attackani = 1f;
        }

    }
}
