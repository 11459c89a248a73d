/*
 * Shows a warning text at full opacity for two seconds, then fades it out over about a second and
 * hides it. A new warning stops the running coroutine, so the text and alpha restart from the
 * beginning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class Warn : MonoSingleton<Warn>
    {
        public GameObject WarnText;
        private Coroutine cor;

        public void showWarn(string warntext)
        {
            // Stopping the previous coroutine keeps two fades from writing to the same Text at
            // once.
            if(cor!=null)StopCoroutine(cor);
            cor = StartCoroutine(FadeWarn(WarnText, warntext));
        }

        IEnumerator FadeWarn(GameObject obj, string text)
        {
            // Alpha is reset to 1 because an interrupted fade may have left the text partly
            // transparent.
            Color colr = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, 1f);
            obj.GetComponent<Text>().color = colr;
            obj.SetActive(true);
            obj.GetComponent<Text>().text = text;
            yield return new WaitForSeconds(2f);
            float time = 0;
            while (time < 1f)
            {
                time += Time.deltaTime;
                // Each step lerps from the current alpha, not the starting one, while t grows each
                // frame. So alpha shrinks faster than linearly and reaches zero once time is 1.
                Color fading = new Color(obj.GetComponent<Text>().color.r, obj.GetComponent<Text>().color.g, obj.GetComponent<Text>().color.b, Mathf.Lerp(obj.GetComponent<Text>().color.a, 0f, time));
                obj.GetComponent<Text>().color = fading;
                yield return null;
            }
            obj.SetActive(false);
            yield return new WaitUntil(() => time >= 1);


        }

    }
}
