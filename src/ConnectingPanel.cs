/*
 * Shows a waiting overlay with an animated text line while a request is pending. Open activates
 * the first child and starts a single animation coroutine, and Close stops the coroutine and hides
 * the child. Event closes this panel when a login or register reply arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyGame {
	public class ConnectingPanel : MonoSingleton<ConnectingPanel> {
        public GameObject text;
        Coroutine cor;
        void Start()
        {
            DontDestroyOnLoad(this);
        }

        public void Open()
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // The null check stops repeated Open calls from starting a second animation.
            if (cor==null)
            {
                cor = StartCoroutine(AnimateText());
            }
        }
        public void Close()
        {
            if(cor!=null)
            {
                StopCoroutine(cor);
                cor = null;
                transform.GetChild(0).gameObject.SetActive(false);
            }
            // Hides the child even when no animation was running, so Close always leaves the
            // overlay hidden.
            transform.GetChild(0).gameObject.SetActive(false);
        }

        IEnumerator AnimateText()
        {
            while(true)
            {
                // After a reset to the 8-character prompt, one mark is appended every 0.8 seconds
                // until the text reaches 11 characters. That gives three marks before the next
                // reset.
                if (text.GetComponent<Text>().text.Length < 11)
                {
                    text.GetComponent<Text>().text += "。";
                }
                else
                {
                    text.GetComponent<Text>().text = "向飞船发送请求中";
                }
                yield return new WaitForSeconds(0.8f);
            }
            
        }
    }  
}
