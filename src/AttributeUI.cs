/*
 * Mirrors the live stats of PlayerManagerSolo.Instance.player onto UI objects every frame, and
 * animates the experience bar when the experience value changes. Start caches the full widths of
 * the health and mana bars and sets the first level text and experience fill. Update then rewrites
 * every text and resizes both bars from those cached widths. When Update sees the stored
 * experience differ from the player's, it starts one gainExperence coroutine at a time. That
 * coroutine steps the fill toward the new ratio, then records the value and clears the coroutine
 * handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    public class AttributeUI : MonoBehaviour
    {
        /// <summary>
        /// Each serialized field is a scene object whose Text, Image or RectTransform component is
        /// fetched with GetComponent on every use.
        /// </summary>
        [SerializeField]
        private GameObject Level;
        [SerializeField]
        private GameObject ExperenceValue;
        [SerializeField]
        private GameObject AttackValue;
        [SerializeField]
        private GameObject DefenceValue;
        [SerializeField]
        private GameObject MoveSpeedValue;

        [SerializeField]
        private GameObject StrValue;
        [SerializeField]
        private GameObject AgiValue;
        [SerializeField]
        private GameObject IntValue;

        [SerializeField]
        private GameObject BloodValue;
        [SerializeField]
        private GameObject ManaValue;
      
        [SerializeField]
        private GameObject Blood;
        [SerializeField]
        private GameObject MaxBlood;
        [SerializeField]
        private GameObject Mana;
        [SerializeField]
        private GameObject MaxMana;

        /// <summary>
        /// A second set of text objects that receive exactly the same blood and mana numbers as the
        /// four fields above.
        /// </summary>
        [SerializeField]
        private GameObject Blood1;
        [SerializeField]
        private GameObject MaxBlood1;
        [SerializeField]
        private GameObject Mana1;
        [SerializeField]
        private GameObject MaxMana1;

        [SerializeField]
        private GameObject BloodIncrease;
        [SerializeField]
        private GameObject ManaIncrease;

        /// <summary>
        /// Experience value the bar was last animated to; Update compares it with the player's
        /// value to decide whether to animate.
        /// </summary>
        private int experience;
        
        /// <summary>
        /// Full bar widths read once in Start; Update scales these rather than the current rect
        /// width, because Update itself shrinks the bars.
        /// </summary>
        private float bloodwidth;
        private float manawidth;
        /// <summary>
        /// Handle of the running experience animation, null when none is running, so at most one is
        /// started at a time.
        /// </summary>
        private Coroutine coroutine;

        void Start()
        {
            // Read before the first Update resizes the bar, so this is the unshrunk width.
            bloodwidth = BloodValue.GetComponent<RectTransform>().rect.width;
            manawidth = ManaValue.GetComponent<RectTransform>().rect.width;
            experience = PlayerManagerSolo.Instance.player.Experence;
            Level.GetComponent<Text>().text = PlayerManagerSolo.Instance.player.Level.ToString();
            // The float cast avoids integer division: 30 of 120 experience gives a fill of 0.25
            // instead of 0.
            ExperenceValue.GetComponent<Image>().fillAmount = (float)PlayerManagerSolo.Instance.player.Experence / PlayerManagerSolo.Instance.player.MaxExperence;
        }

        void Update()
        {
            if (experience != PlayerManagerSolo.Instance.player.Experence)
            {
                // While an animation runs, further experience changes are not tracked; they are
                // picked up by this comparison once the coroutine clears the handle.
                if (coroutine == null)
                {
                    coroutine = StartCoroutine(gainExperence(experience, PlayerManagerSolo.Instance.player.Experence));
                }            

            }

            Level.GetComponent<Text>().text = PlayerManagerSolo.Instance.player.Level.ToString();
            // Stats are truncated to int for display, so 12.9 shows as 12.
            AttackValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Attack).ToString();
            DefenceValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Defence).ToString();
            MoveSpeedValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.MoveSpeed).ToString();

            StrValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Strength).ToString();
            AgiValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Agility).ToString();
            IntValue.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Intelligence).ToString();

            // Width is full width × current / max in float arithmetic: with bloodwidth 200, Blood
            // 50 and MaxBlood 200, 200 × 50 / 200 gives 50. Fractions of the values are dropped by
            // the int casts before scaling.
            BloodValue.GetComponent<RectTransform>().sizeDelta = new Vector2(bloodwidth * (int)PlayerManagerSolo.Instance.player.Blood / (int)PlayerManagerSolo.Instance.player.MaxBlood, BloodValue.GetComponent<RectTransform>().rect.height);
            ManaValue.GetComponent<RectTransform>().sizeDelta = new Vector2(manawidth * (int)PlayerManagerSolo.Instance.player.Mana / (int)PlayerManagerSolo.Instance.player.MaxMana, BloodValue.GetComponent<RectTransform>().rect.height);

            Blood.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Blood).ToString();
            MaxBlood.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.MaxBlood).ToString();
            Mana.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Mana).ToString();
            MaxMana.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.MaxMana).ToString();

            Blood1.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Blood).ToString();
            MaxBlood1.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.MaxBlood).ToString();
            Mana1.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.Mana).ToString();
            MaxMana1.GetComponent<Text>().text = ((int)PlayerManagerSolo.Instance.player.MaxMana).ToString();

            // Non-negative rates get an explicit plus sign because the "0.0" format only prints a
            // sign for negatives: 0 shows as +0.0 and -1.5 as -1.5.
            if (PlayerManagerSolo.Instance.player.ManaIncrease >= 0)
            {
                ManaIncrease.GetComponent<Text>().text = "+" + PlayerManagerSolo.Instance.player.ManaIncrease.ToString("0.0");
            }
            else
            {
                ManaIncrease.GetComponent<Text>().text = PlayerManagerSolo.Instance.player.ManaIncrease.ToString("0.0");
            }

            if (PlayerManagerSolo.Instance.player.BloodIncrease >= 0)
            {
                BloodIncrease.GetComponent<Text>().text = "+" + PlayerManagerSolo.Instance.player.BloodIncrease.ToString("0.0");
            }
            else
            {
                BloodIncrease.GetComponent<Text>().text = PlayerManagerSolo.Instance.player.BloodIncrease.ToString("0.0");
            }

        }

        /// <summary>
        /// Animates the experience fill from its current amount to the player's current ratio; exp
        /// is the value last shown and _experience the value that triggered the call. A value that
        /// did not grow is treated as a level change: the bar fills to the end, wraps to zero,
        /// shows the new level, then fills again.
        /// </summary>
        private IEnumerator gainExperence(int exp,int _experience)
        {
            if (exp < _experience)
            {
                // Steps of 0.06 every 0.05 s, roughly 1.2 bars per second; the target is re-read
                // from the live player values on each step.
                while (ExperenceValue.GetComponent<Image>().fillAmount < (float)PlayerManagerSolo.Instance.player.Experence / PlayerManagerSolo.Instance.player.MaxExperence)
                {                  
                    ExperenceValue.GetComponent<Image>().fillAmount += 0.06f;
                    yield return new WaitForSeconds(0.05f);
                }
                // Snaps to the exact ratio because the last step usually overshoots: from 0.2
                // toward a 0.45 target the steps run 0.26, 0.32, 0.38, 0.44, 0.50.
                ExperenceValue.GetComponent<Image>().fillAmount = (float)PlayerManagerSolo.Instance.player.Experence / PlayerManagerSolo.Instance.player.MaxExperence;
            }
            else
            {
                while (ExperenceValue.GetComponent<Image>().fillAmount < 1)
                {
                    ExperenceValue.GetComponent<Image>().fillAmount += 0.06f;
                    yield return new WaitForSeconds(0.05f);
                }
                // The wrap point: the bar is emptied and the level label refreshed before filling
                // toward the ratio within the new level.
                ExperenceValue.GetComponent<Image>().fillAmount = 0;
                Level.GetComponent<Text>().text = PlayerManagerSolo.Instance.player.Level.ToString();
                while (ExperenceValue.GetComponent<Image>().fillAmount < (float)PlayerManagerSolo.Instance.player.Experence / PlayerManagerSolo.Instance.player.MaxExperence)
                {
                    ExperenceValue.GetComponent<Image>().fillAmount += 0.06f;
                    yield return new WaitForSeconds(0.05f);
                }
                ExperenceValue.GetComponent<Image>().fillAmount = (float)PlayerManagerSolo.Instance.player.Experence / PlayerManagerSolo.Instance.player.MaxExperence;
            }
            // Stores the value passed in when the coroutine started, not the live one, so
            // experience gained during the animation triggers another run on a later frame.
            experience = _experience;
            coroutine = null;
        }
    }
}
