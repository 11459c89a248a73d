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
        /// A new call stops the earlier timer, so the later text shows for its full 3 seconds.
        /// </summary>
        public void Open(string text)
        {
            StopAllCoroutines();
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
