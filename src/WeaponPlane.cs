using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    /// <summary>
    /// Weapon panel of the Main scene: one slot per weapon, showing those the player owns.
    /// </summary>
    public class WeaponPlane : MonoSingleton<WeaponPlane>
    {
        /// <summary>
        /// 武器图片，以武器id为键
        /// </summary>
        public Dictionary<string, Sprite> WeaponPicture = new Dictionary<string, Sprite>();
        /// <summary>
        /// One child per weapon, in WeaponNameIndex.getWeaponId order.
        /// </summary>
        public GameObject Content;

        public override void Init()
        {
            foreach (string id in WeaponNameIndex.Instance.getWeaponId.Values)
            {
                WeaponPicture[id] = WeaponSprite.Getsprites(id);
            }
            Initdata();
        }

        /// <summary>
        /// Unlock replies arrive in other scenes too, where the instance has no Content, so this
        /// then does nothing.
        /// </summary>
        public void Initdata()
        {
            if (Content == null)
                return;
            for (int i = 0; i < Content.transform.childCount; i++)
            {
                Transform slot = Content.transform.GetChild(i);
                string id = WeaponNameIndex.Instance.getWeaponId[i + 1];
                slot.name = id;
                slot.GetComponent<Image>().sprite = WeaponPicture[id];
                slot.gameObject.SetActive(WeaponManger.Instance.unlockedWeapon.Exists(w => w.weaponId == id));
            }
        }
    }
}
