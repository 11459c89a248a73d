/*
 * Runs the end-of-battle summary. startgameover sets the experience bar from ChuZhan, raises
 * GameOverEvent, starts PlaySummary and sends the messages for scene, energy, gold, level and
 * experience. PlaySummary reveals the panels one after another and runs the gold counter and
 * experience bar as their own coroutines. It then waits for PlayerData.IsReturn before showing a
 * button that loads Main. sceneName, time, chName, gold and items must be filled before
 * startgameover is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace MyGame
{
	public class GameOver : MonoSingleton<GameOver>
	{
		public GameObject BlurPanel;
		public GameObject jiesuanPanelobj;
		public GameObject btn;
		public GameObject circle;
		public GameObject SceneName;
		public GameObject timefather;
		public GameObject Time;
		public GameObject ChImage;
		public GameObject LevelFather;
		public GameObject Experence;
		public GameObject GoldText;
		public GameObject Gold;
		public GameObject ItemText;
		public GameObject Items;
		public string sceneName;
		public float time;
		public string chName;
		public int experence;
		public int gold;
		public Dictionary<string,int> items = new Dictionary<string, int>();
		public UnityEvent GameOverEvent = new UnityEvent();
		public void startgameover()
		{
			// The bar starts from ChuZhan's experience over the table entry for ChuZhan's level;
			// gainExperence later fills it toward the player's values.
			Experence.GetComponent<Image>().fillAmount = (float)MonoSingleton<ChuZhan>.Instance.Experence/MonoSingleton<CharacterExperence>.Instance.characterExperenceIndex[MonoSingleton<ChuZhan>.Instance.Level];
			GameOverEvent?.Invoke();
			StartCoroutine(PlaySummary());
			MessageManager.ChangeandSend(MessageType.CompleteScene,"Solo",sceneName);
			// Energy is lowered by 20 here, and the same amount is sent as a ReduceItem message.
			MonoSingleton<Energy>.Instance.energy -= 20;
			MessageManager.ChangeandSend(MessageType.ReduceItem,"Item_Energy","20");
			if (gold > 0)
			{
				MessageManager.ChangeandSend(MessageType.GainItem, "Item_Gold", gold.ToString());
			}
			
			// Level and experience are sent only when the player's values differ from ChuZhan's.
			if (MonoSingleton<ChuZhan>.Instance.Level != MonoSingleton<PlayerManagerSolo>.Instance.player.Level)
			{
				MessageManager.ChangeandSend(MessageType.ChangeLevel, MonoSingleton<ChuZhan>.Instance.Name, MonoSingleton<PlayerManagerSolo>.Instance.player.Level.ToString());
			}
			
			if ( MonoSingleton<ChuZhan>.Instance.Experence != MonoSingleton<PlayerManagerSolo>.Instance.player.Experence)
			{
				if (MonoSingleton<ChuZhan>.Instance.Name == "")
				{
					MonoSingleton<ChuZhan>.Instance.Name ="Char1";
				}
				MessageManager.ChangeandSend(MessageType.ChangeExperence, MonoSingleton<ChuZhan>.Instance.Name, MonoSingleton<PlayerManagerSolo>.Instance.player.Experence.ToString());
			}
		}

		private IEnumerator PlaySummary()
		{
			// Cleared first, so the wait below needs IsReturn to be set true again after the
			// summary starts; circle is shown while it is still false.
			PlayerData.IsReturn = false;
			BlurPanel.SetActive(true);
			jiesuanPanelobj.SetActive(true);
			jiesuanPanelobj.transform.GetChild(0).GetComponent<Animation>().Play("gameover_panel");
			yield return new WaitForSeconds(1f);
			ChImage.GetComponent<Image>().sprite = CharacterSprite.Getsprites(chName);
			ChImage.SetActive(true);
			ChImage.GetComponent<Animation>().Play("gameover_chImage");
			yield return new WaitForSeconds(.5f);
			LevelFather.transform.parent.gameObject.SetActive(true);
			LevelFather.GetComponent<Animation>().Play("gameover_levelIcon");
			yield return new WaitForSeconds(.5f);
			startGainExperence(MonoSingleton<ChuZhan>.Instance.Experence,MonoSingleton<PlayerManagerSolo>.Instance.player.Experence);
			yield return new WaitForSeconds(1f);
			GoldText.SetActive(true);
			GoldText.GetComponent<Animation>().Play("gameover_goldtext");
			yield return new WaitForSeconds(.33f);
			Gold.SetActive(true);
			startgold();
			yield return new WaitForSeconds(.33f);
			ItemText.SetActive(true);
			ItemText.GetComponent<Animation>().Play("gameover_itemtext");
			yield return new WaitForSeconds(.33f);
			Items.SetActive(true);
			var index = 0;
			// Each item fills the Items child at the same index, so Items needs at least as many
			// children as there are entries.
			foreach (var pair in items)
			{
				Items.transform.GetChild(index).gameObject.SetActive(true);
				Items.transform.GetChild(index).GetComponent<Image>().sprite = ItemSprite.Getsprites(pair.Key);
				Items.transform.GetChild(index).GetChild(1).GetComponent<Text>().text = pair.Value.ToString();
				Items.transform.GetChild(index).GetComponent<Animation>().Play("gameover_itemImage");
				index++;
				yield return new WaitForSeconds(.33f);
			}
			if (time != 0)
			{
				timefather.SetActive(true);
				// Shown as minutes:seconds, e.g. time 125 gives 02:05; a time of exactly 0 is not
				// shown.
				timefather.transform.GetChild(1).GetComponent<Text>().text = ((int)(time / 60)).ToString("00.") + ":" + ((int)(time - (int)(time / 60) * 60)).ToString("00.");
			}

			if (!PlayerData.IsReturn)
			{
				circle.SetActive(true);
			}

			yield return new WaitUntil(() => PlayerData.IsReturn);
			btn.SetActive(true);
			circle.SetActive(false);
			// A Button is added when missing, and old listeners are cleared so repeated summaries
			// do not stack scene loads.
			if (!btn.GetComponent<Button>())
			{
				btn.AddComponent<Button>();
			}
			btn.GetComponent<Button>().onClick.RemoveAllListeners();
			btn.GetComponent<Button>().onClick.AddListener(() => { Common.LoadScene("Main"); });
		}

		public void startgold()
		{
			StartCoroutine(staertgold());
		}
		
		private IEnumerator staertgold()
		{
			// Step speed: under 1000 gold it is 10, above 5000 it is 50, and in between it is
			// (gold-1000)/105+10 with integer division, so 3100 gives 30.
			var speed = 0f;
			if (gold < 1000)
			{
				speed = 10;
			}
			else if (gold > 5000)
			{
				speed = 50;
			}
			else
			{
				speed =  (gold-1000)/105 +10;
			}
			// Each 0.05 s tick adds (5200-32)/speed, e.g. 172 at speed 30 or 516 at speed 10. The
			// number is read back from the Text, which must hold an integer, and the last line
			// sets the exact total.
			while (int.Parse(Gold.GetComponent<Text>().text)<gold)
			{
				Gold.GetComponent<Text>().text = (int.Parse(Gold.GetComponent<Text>().text) + (int)((5200-32)/speed)).ToString();
				yield return new WaitForSeconds(.05f);
			}

			Gold.GetComponent<Text>().text = gold.ToString();
		}
	
		#region 经验条更新部分
		private void startGainExperence(int exp,int _experience)
		{
			StartCoroutine(gainExperence(exp,_experience));
		}
		private IEnumerator gainExperence(int exp,int _experience)
		{
			// When experience did not fall, the bar fills in 0.06 steps every 0.05 s up to
			// Experence/MaxExperence and then snaps to it, e.g. 300/1000 stops at 0.3.
			if (exp <= _experience)
			{
				while (Experence.GetComponent<Image>().fillAmount <MonoSingleton<PlayerManagerSolo>.Instance.player.Experence/MonoSingleton<PlayerManagerSolo>.Instance.player.MaxExperence)
				{
					Experence.GetComponent<Image>().fillAmount +=0.06f;
					yield return new WaitForSeconds(0.05f);
				}
				Experence.GetComponent<Image>().fillAmount =MonoSingleton<PlayerManagerSolo>.Instance.player.Experence/MonoSingleton<PlayerManagerSolo>.Instance.player.MaxExperence ;
				yield break;
			}
			// A smaller current value means a level was gained: the bar fills to full, resets to
			// 0, shows the new level and fills to the new ratio, e.g. 0.8 up to 1, then 0 up to
			// 300/1200.
			while (Experence.GetComponent<Image>().fillAmount < 1)
			{
				Experence.GetComponent<Image>().fillAmount += 0.06f;
				yield return new WaitForSeconds(0.05f);
			}

			Experence.GetComponent<Image>().fillAmount =0;
			LevelFather.transform.GetChild(1).GetComponent<Text>().text = MonoSingleton<PlayerManagerSolo>.Instance.player.Level.ToString();
			
			while (Experence.GetComponent<Image>().fillAmount < MonoSingleton<PlayerManagerSolo>.Instance.player.Experence/MonoSingleton<PlayerManagerSolo>.Instance.player.MaxExperence)
			{
				Experence.GetComponent<Image>().fillAmount +=0.06f;
				yield return new WaitForSeconds(0.05f);
			}
		}

		#endregion
	}
}
