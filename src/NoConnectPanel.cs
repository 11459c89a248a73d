/*
 * Shows the lost-connection overlay that Client opens when an outage begins and closes once the
 * link is back, animating marks after its text. Open starts a single coroutine, and Close stops it
 * and hides the first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class NoConnectPanel : MonoSingleton<NoConnectPanel>{
        public GameObject text;
        Coroutine cor;
        void Start()
        {
            DontDestroyOnLoad(this);
        }

        public void Open()
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // The null check keeps repeated Open calls from stacking animations.
            if (cor==null)
            {
                cor = StartCoroutine(AnimateText());
            }
        }
        public void Close()
        {
            // Hides the child only when an animation was running, so the per-frame calls from
            // Client's Update do nothing while the panel is already closed.
            if(cor!=null)
            {
                StopCoroutine(cor);
                cor = null;
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        IEnumerator AnimateText()
        {
            while(true)
            {
                // After a reset to the 4-character text, three marks are added one per 0.8 seconds
                // before the text resets again.
                if (text.GetComponent<Text>().text.Length < 7)
                {
                    text.GetComponent<Text>().text += "。";
                }
                else
                {
                    text.GetComponent<Text>().text = "失去连接";
                }
                yield return new WaitForSeconds(0.8f);
            }
            
        }
    }  
}
