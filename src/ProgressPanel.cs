/*
 * Shows a progress bar on the panel's first child by resizing a mask to now/Max of the mask's
 * initial width. Open shows the bar and updates it, and Close hides it. Start must have cached the
 * width before the first Open.
 */
using UnityEngine;
namespace MyGame
{
    public class ProgressPanel : MonoSingleton<ProgressPanel>
    {
        public GameObject mask;
        private float width;
        // Start is called before the first frame update
        void Start()
        {
            width = mask.GetComponent<RectTransform>().rect.width;
        }
        public void Open(float now, float Max)
        {
            if (!transform.GetChild(0).gameObject.activeSelf)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            // Width 200, now 30 and Max 120 give 50. A now above Max stretches the mask past its
            // original width.
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(width * now / Max, mask.GetComponent<RectTransform>().rect.height);
        }

        public void Close()
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
