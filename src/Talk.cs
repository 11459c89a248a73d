/*
 * Dialogue box singleton. talk(text) splits a script on '.' into lines and on ':' into speaker and
 * text, and passes each line to talk(name, word). talk(name, word) types the text one character
 * every 0.05 seconds and turns text between pairs of '&' into coloured rich-text tags. The panel
 * button is rewired for every line: a first click during typing prints the whole line at once, and
 * the next click advances. The typing coroutines and these handlers share IsRead and spl. After
 * the last line, child 0, the box, is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace MyGame
{
    public class Talk : MonoSingleton<Talk>
    {
        public GameObject Nameobj;
        public GameObject Wordobj;
        public GameObject Panelobj;
        /// <summary>
        /// Speaker and text of the current line; the click handler reads spl[1] to print the line
        /// at once, so it must stay set until the line ends.
        /// </summary>
        string[] spl;
        /// <summary>
        /// Set to false when typing starts and to true when it finishes or is skipped; the wait for
        /// each line needs this and a click.
        /// </summary>
        bool IsRead=false;
        public void talk(string name, string word)
        {

            Nameobj.GetComponent<Text>().text = name;
            Wordobj.GetComponent<Text>().text = "";
            // Child 0 is the box shown while talking; it is turned back on here if an earlier
            // dialogue hid it.
            if (this.transform.GetChild(0).gameObject.activeSelf == false)
            {
                this.transform.GetChild(0).gameObject.SetActive(true);
            }
            // Example: "x&y&z" contains '&', so y is typed inside a colour tag and x and z are
            // typed plainly.
            if (!word.Contains("&")) {
                StartCoroutine(TypeLine(word));
            }
            else{
                StartCoroutine(TypeHighlightedLine(word));
            }
            // A lone call keeps this close-on-click handler; talk(text) replaces it straight after
            // calling this method.
            Panelobj.GetComponent<Button>().onClick.RemoveAllListeners();
            Panelobj.GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    this.transform.GetChild(0).gameObject.SetActive(false);
                }
           );
        }
        public IEnumerator talk(string text)
        {
            // A trailing '.' leaves no empty line, and a segment without ':' is shown with no
            // speaker.
            string[] para = text.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < para.Length; j++)
            {
                // click is created fresh for each line, so a click from the previous line cannot
                // skip this one.
                bool click = false;
                // A line such as "A:hi" gives speaker "A" and text "hi"; if the line has two ':',
                // only the text between them is shown.
                spl = para[j].Split(new char[] { ':' });
                if (spl.Length < 2)
                    spl = new string[] { "", para[j] };
                talk(spl[0], spl[1]);
                Panelobj.GetComponent<Button>().onClick.RemoveAllListeners();
                Panelobj.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        if (IsRead == false)
                        {
                            // This stops the coroutines started on Talk, such as the typing one;
                            // the dialogue loop keeps running when a caller started it on its own
                            // component, as the tutorial scripts do.
                            StopAllCoroutines();
                            bool isred = false;
                            Wordobj.GetComponent<Text>().text = "";
                            string SentenceR = spl[1];
                            for (int i = 0; i < SentenceR.Length; i++)
                            {
                                char word = SentenceR[i];
                                if (word == '&')
                                {
                                    isred = !isred;
                                    continue;
                                }
                                else
                                {
                                    if (isred)
                                    {
                                        Wordobj.GetComponent<Text>().text += "<color=#D3FF00>" + word.ToString() + "</color>";
                                    }
                                    else
                                    {
                                        Wordobj.GetComponent<Text>().text += word.ToString();
                                    }
                                    IsRead = true;
                                }
                            }
                            // After the instant print, the button is rewired so that the next
                            // click only advances.
                            Panelobj.GetComponent<Button>().onClick.RemoveAllListeners();
                            Panelobj.GetComponent<Button>().onClick.AddListener(
                            () => { click = true; }
                            );
                        }
                        else
                        {
                            click = true;
                        }
                    }
                );

                // Waits for both the full text and a click; when typing has already finished, one
                // click is enough.
                yield return new WaitUntil(() => { return IsRead == true && click == true; });
            }
           
            // Clears the panel's listeners and hides the box once every line has been shown.
            Panelobj.GetComponent<Button>().onClick.RemoveAllListeners();
            this.transform.GetChild(0).gameObject.SetActive(false);

        }
        /// <summary>
        /// Runs synchronously up to its first wait when started, so IsRead is already false before
        /// talk(text) wires the button for this line.
        /// </summary>
        IEnumerator TypeLine(string sentence)
        {
            IsRead = false;
            foreach (var word in sentence)
            {
                Wordobj.GetComponent<Text>().text += word.ToString();
                yield return new WaitForSeconds(0.05f);
            }
            IsRead = true;
        }
        /// <summary>
        /// Works like TypeLine, except that '&amp;' toggles the colour and is not printed; only
        /// printed characters cost a 0.05 second wait.
        /// </summary>
        IEnumerator TypeHighlightedLine(string sentence)
        {
            IsRead = false;
            bool isred = false;
            foreach (var word in sentence)
            {
                if (word == '&')
                {
                    isred = !isred;
                    continue;
                }
                else { 
                    if (isred)
                    {
                        Wordobj.GetComponent<Text>().text += "<color=#D3FF00>" + word.ToString()+"</color>";
                    }
                    else
                    {
                        Wordobj.GetComponent<Text>().text += word.ToString();
                    }
                    yield return new WaitForSeconds(0.05f);
                }
            }
            IsRead = true;
        }

    }
}
