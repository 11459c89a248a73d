/*
 * Each frame writes SGameSetting's remaining time into this object's Text as two-digit minutes, a
 * colon and two-digit seconds.
 */
using UnityEngine;
namespace MyGame
{
    public class TimeRemain : MonoBehaviour
    {
        // Update is called once per frame
        private void Update()
        {
            // Minutes are the whole quotient by 60, and seconds are the truncated rest; for
            // example, 125.7 gives 2 and 5.
            GetComponent<UnityEngine.UI.Text>().text = ((int)(MonoSingleton<SGameSetting>.Instance.Time_Remainning / 60)).ToString("00.") + ":" + ((int)(MonoSingleton<SGameSetting>.Instance.Time_Remainning - 60 * (int)(MonoSingleton<SGameSetting>.Instance.Time_Remainning / 60))).ToString("00.");
        }
    }
}
