using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class LockedPanel : MonoSingleton<LockedPanel>
    {
        public GameObject textobj;


        /// <summary>
        /// Each call starts its own timer, so overlapping calls let an earlier timer hide the panel
        /// before the later text has shown for 3 seconds.
        /// </summary>
        public void Open(string text)
        {
            StartCoroutine(open(text));
        }

        IEnumerator open(string text)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            GetComponent<Animation>().Play("lockedPanel");

            textobj.GetComponent<Text>().text = text;
            yield return new WaitForSeconds(3f);
            transform.GetChild(0).gameObject.SetActive(false);
        }

    }


}
