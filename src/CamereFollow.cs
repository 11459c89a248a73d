/*
 * Keeps the camera at height 9 and 9 units behind the player on z, updating every frame. If no
 * player is assigned, it takes the first child of PlayerManagerSolo's player object, in Start and
 * again in Update. With IsLimited set, the camera's x and z are each clamped to their Min/Max
 * range.
 */
using UnityEngine;

namespace MyGame
{
    public class CamereFollow : MonoBehaviour
    {
        public bool IsLimited;        //判断是否有相机移动范围限制
        public float MinX;                  //相机的最小和最大x值
        public float MaxX;
        public float MinZ;                 //相机的最小和最大Z值
        public float MaxZ;
        float x;
        float z;
        public GameObject player;
        private void Start()
        {
            if (player == null)
            {
                player = MonoSingleton<PlayerManagerSolo>.Instance.player.transform.GetChild(0).gameObject;
            }
        }
        
        private void Update()
        {
            if(player== null)
            {
                player= MonoSingleton<PlayerManagerSolo>.Instance.player.transform.GetChild(0).gameObject;
            }
            if (!IsLimited)
            {
                this.transform.position = new Vector3(player.transform.position.x, 9, player.transform.position.z - 9);
            }
            else
            {
                if (player.transform.position.x < MinX)
                {
                    x = MinX;
                }
                else if (player.transform.position.x > MaxX)
                {
                    x = MaxX;
                }
                else
                {
                    x = player.transform.position.x;
                }
                // The z clamp applies to the camera's z (player z minus 9), not the player's. With
                // MinZ 0 and the player at z 5, the camera stops at 0 rather than -4.
                if ( player.transform.position.z -9< MinZ)
                {
                    z=MinZ;
                }
                else if (player.transform.position.z - 9 > MaxZ)
                {
                    z=MaxZ;
                }
                else
                {
                    z=player.transform.position.z - 9;
                }
                transform.position = new Vector3(x, 9, z);
            }
        }

    }
}
