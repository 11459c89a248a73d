/*
 * Shared confirmation dialog. Open sets the prompt and shows the panel, LogError shows an error
 * line inside it, and Cancel hides both. Callers own the OK button's listeners, because nothing
 * here clears or sets them.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MyGame
{
    public class TipPanel : MonoSingleton<TipPanel>
    {
        public GameObject TipText;
        public GameObject okBtn;
        public GameObject cancelBtn;
        public GameObject ErrorText;
        public void Cancel()
        {
            // Hiding the error line on Cancel keeps it from showing again on the next Open.
            ErrorText.SetActive(false);
            gameObject.SetActive(false);
        }
        /// <summary>
        /// This overload keeps whatever prompt text was set last.
        /// </summary>
        public void Open()
        {
            gameObject.SetActive(true);
        }
        public void Open(string text)
        {
            TipText.GetComponent<Text>().text = text;
            gameObject.SetActive(true);
        }
        public void LogError(string error)
        {
            ErrorText.GetComponent<Text>().text = error;
            ErrorText.SetActive(true);
        }


    }
}
