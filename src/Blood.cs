/*
 * Keeps a health bar pinned above a 3D character and scaled to its health. Start caches the two
 * cameras, the bar's full width and the character mesh's height; it must run before Update. Each
 * frame, Update projects a point above the character to the screen with the main camera. It
 * converts that point into the parent RectTransform's local space through the UI camera. It then
 * sets the fill width to current health over maximum health.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class Blood : MonoBehaviour

    {
        //挂在 BloodObj上
        public float x, y, xd, yd;
        [SerializeField]
        private GameObject BloodValue;
        public PandM player;

        private float bloodwidth;
        private float size;
        Camera MainCamera, UICamera;

        // Start is called before the first frame update
        void Start()
        {
            //主摄像机
            MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            UICamera = GameObject.Find("Camera").GetComponent<Camera>();
            // The full width is read once, so every later resize is measured from the original
            // width and not from an already shrunk bar.
            bloodwidth = BloodValue.GetComponent<RectTransform>().rect.width;
            // The mesh height scales the vertical offset in Update, so a taller model gets its bar
            // placed higher.
            size = player.GetComponentInChildren<SkinnedMeshRenderer>().bounds.size.y;


            y = 1.6f;

        }

        // Update is called once per frame
        void Update()
        {
            Vector3 pos = new Vector3(player.transform.position.x, player.transform.position.y + 1.3f * size, player.transform.position.z);    //3D物体的位置
            Vector2 NewPos = MainCamera.WorldToScreenPoint(pos);

            Vector2 localPos;    //将NewPos转换为相对于父级RectTransform的本地坐标
            //对应UI的父类组件 RectTransform  ，UI摄像机
            //返回方法 out
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), NewPos, UICamera, out localPos);
            // The fixed (-17, 40) offset is added after conversion, so it is in the parent's local
            // units and not in world units.
            transform.GetComponent<RectTransform>().anchoredPosition = localPos + new Vector2(-17, 40);

            // Health values are truncated to ints first, but the multiply by a float width keeps
            // the division fractional: width 100, health 30 of 120 gives 100*30/120 = 25.
            BloodValue.GetComponent<RectTransform>().sizeDelta = new Vector2(bloodwidth * (int)player.Blood / (int)player.MaxBlood, BloodValue.GetComponent<RectTransform>().rect.height);
        }
    }
}
