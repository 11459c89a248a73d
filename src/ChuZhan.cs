/*
 * Holds the stats of the character chosen to fight and keeps them across scene loads. InitAttribue
 * fills the fields from the CharacterManager entry whose Name matches. Player.Awake then copies
 * these fields into the fighting player, so InitAttribue must run before the battle scene creates
 * the player.
 */
using System;
using UnityEngine;
namespace MyGame
{
	public class ChuZhan : MonoSingleton<ChuZhan> {
		public string Name;
		public int Level=1;
		public int Experence;
		public Attribute mainAttribute;
		public WeaponType weaponType;
		public double Strength;
		public double strengthGrowth;
		public double Agility;
		public double agilityGrowth;
		public double Intelligence;
		public double intelligenceGrowth;
		public double exBlood;
		public double exAttack;
		public double exDefence;
		public double exMoveSpeed;
		public double exDodge;
		/// <summary>
		/// Three skill names. Player.InitAttribute skips null slots and builds a Skill_ component
		/// for each of the others.
		/// </summary>
		public string[] skills = new string[3];
		public int MonsterEnhance = 0;
		public override void Init()
		{
			base.Init();
			// Keeps this object alive when a new scene loads, so the selection made before a
			// battle is still here when the battle scene's Player reads it.
			DontDestroyOnLoad(this);
		}
		public void InitAttribue(string name)
		{
			// Only the first entry with a matching name is copied; if none matches, every field
			// keeps its current value.
			for (var i = 0; i < MonoSingleton<CharacterManager>.Instance.unlockedcharacter.Count; i++)
			{
				if (name == MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name)
				{
					Name = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Name;
					Level = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Level;
					Experence = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Experence;
					mainAttribute = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].mainAttribute;
					weaponType = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].weaponType;
					// The three attributes store base plus bonus, e.g. Strength 12 with exStrength
					// 3 gives 15; growth rates and the other ex values are copied unchanged.
					Strength = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Strength+ MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exStrength;
					Agility = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Agility + MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exAgility;
					Intelligence = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].Intelligence + MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exIntelligence;
					strengthGrowth = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].strengthGrowth;
					agilityGrowth = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].agilityGrowth;
					intelligenceGrowth = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].intelligenceGrowth;
					exBlood = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exBlood;
					exAttack = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exAttack;
					exDefence = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exDefence;
					exMoveSpeed = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exMoveSpeed;
					exDodge = MonoSingleton<CharacterManager>.Instance.unlockedcharacter[i].exDodge;
					return;
				}
			}

		}
	}
}
