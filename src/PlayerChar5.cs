/*
 * Player subtype that sets damagedelay to 0.3 and attackani to 1.067 after the base Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class PlayerChar5 : Player
    {
        void Start()
        {
            base.Start();
            damagedelay = 0.3f;
            attackani = 1.067f;
        }

    }
}
