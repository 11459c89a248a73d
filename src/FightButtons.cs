/*
 * Public handlers that show or hide the mode-selection panels by switching their GameObjects on or
 * off. Each mode has one method to open its panel and one to close it. EnterPanel is only ever
 * hidden here, by EnterPanelClose.
 */
using UnityEngine;

namespace MyGame
{
    public class FightButtons : MonoBehaviour
    {
        public GameObject SoloPanel;
        public GameObject TiantiPanel;
        public GameObject JJCPanel;
        public GameObject EnterPanel;
        /// <summary>
        /// 冒险模式按钮
        /// </summary>
        public void toSolo()
        {
            // Reopening a panel does not reset it: SetActive(true) restores the state it had when
            // hidden, and Start runs only on its first activation.
            SoloPanel.SetActive(true);
        }

        /// <summary>
        /// 天梯按钮
        /// </summary>
        public void toTianti()
        {
            TiantiPanel.SetActive(true);
        }

        /// <summary>
        /// 竞技场按钮
        /// </summary>
        public void toJJC()
        {
            JJCPanel.SetActive(true);
        }

        /// <summary>
        /// 冒险模式关闭按钮
        /// </summary>
        public void SoloBack()
        {
            SoloPanel.SetActive(false);
        }

        /// <summary>
        /// 天梯模式关闭按钮
        /// </summary>
        public void TiantiBack()
        {
            TiantiPanel.SetActive(false);
        }

        /// <summary>
        /// 竞技场模式关闭按钮
        /// </summary>
        public void JJCBack()
        {
            JJCPanel.SetActive(false);
        }

        /// <summary>
        /// 战斗页面关闭按钮
        /// </summary>
        public void EnterPanelClose()
        {
            this.EnterPanel.SetActive(false);
        }
    }
}
