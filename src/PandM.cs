/*
 * Base component for players and monsters that holds the shared combat stats. Each frame, Update
 * ticks cooldowns and rebuilds totals from base plus ex values. Fresh, called by subclasses,
 * regenerates blood and mana up to those totals. OnAttacked applies defended damage and reports a
 * monster kill to the attacker's OnKilledOthers, which turns it into experience for a player.
 * InitSkill attaches skill components by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace MyGame
{
	/// <summary>
	/// 对玩家和怪物的基本规定
	/// </summary>
	public class PandM : MonoBehaviour
	{
		#region 基础属性
		public PandMType type;
		
		public Player player;
		
		public string Name;
		
		public int Experence;
		
		public float MaxExperence;

		public double MaxBlood;
		public double BaceBlood;
		public double exBlood;
		public double Blood;
		public double BloodIncrease;

		public double MaxMana;
		public double BaceMana;
		public double exMana;
		public double Mana;
		public double ManaIncrease;

		public double Attack;
		public double BaceAttack;
		public double exAttack;

		public double AttackCoolDown;
		public double Attackcooldowntime;
		

		public double Defence;
		public double BaceDefence;



		public double MoveSpeed;
		public double BaceMoveSpeed = 300;

		public double Dodge;
		public double Bacedge;
		public double exDodge;
		public double exDefence;
		public double exMoveSpeed;
		public DamageType damageType;
		public double DamageValue;
		
		public int AttackDistance;

		public float mMoveSpeed= 5.0f;
		#endregion
		/// <summary>
		/// One Damage object per attacker, refilled and reused for every hit it deals.
		/// </summary>
		public Damage damage = new Damage();
		public List<PandM> Targets = new List<PandM>();
		public List<Skill> skills = new List<Skill>();
		public UnityEvent AttributeEvent;
		public UnityEvent OnattackEvent;
		public void Update()
		{
			ReduceCoolDown();
			// Totals are rebuilt each frame, so changes to base or ex fields take effect by the
			// next Update.
			Attack = BaceAttack + exAttack;
			MaxBlood = BaceBlood + exBlood;
			MaxMana = BaceMana + exMana;
			Defence = BaceDefence + exDefence;
			// MoveSpeed 300 becomes 5 units a second for Control's movement.
			mMoveSpeed = (float)MoveSpeed / 60;
		}

		public void Fresh()
		{
			AttributeEvent?.Invoke();
			if (Blood < MaxBlood)
			{
				// Regeneration is per second: BloodIncrease 2 adds 2 blood over one second of
				// frames, and the next check clamps any overshoot to the maximum.
				Blood += BloodIncrease * Time.deltaTime;
			}

			if (Blood > MaxBlood)
			{
				Blood = MaxBlood;
			}

			if (Mana < MaxMana)
			{
				Mana+=ManaIncrease * Time.deltaTime;
			}

			if (Mana > MaxMana)
			{
				Mana = MaxMana;
			}
		}
		

		public virtual void OnAttack(PandM pandM)
		{
			
		}

		public virtual void LeaveAttack()
		{
			
		}

		public virtual void Death()
		{
			StopAllCoroutines();
		}

		public virtual void OnKilledOthers(PandM killedPandM, int experience)
		{
			if (type == PandMType.Player)
			{
				GetComponent<Player>().GainExperence(experience);
			}
		}
		
		public virtual void OnAttacked(Damage damage)
		{
			double before = Blood;
			// Defence cuts damage by 13*BaceDefence/(225+12*Defence). With both at 3 that is
			// 39/261, about 15%, so 100 damage removes about 85 blood.
			Blood -= damage.damage * (1 - 13.0 * BaceDefence / (225.0 + 12.0 * Defence));
			// Only monsters grant experience, and only for the hit that takes them to zero.
			if (before > 0 && Blood <= 0 && type == PandMType.Monster)
			{
				damage.Attacker.OnKilledOthers(this,GetComponent<Monster>().dropExperience);
			}
		}
		
		private void ReduceCoolDown()
		{
			if(Attackcooldowntime > 0)
			{
				Attackcooldowntime -= Time.deltaTime;
				if(Attackcooldowntime < 0)
				{
					Attackcooldowntime = 0;
				}
			}
			if (skills.Count != 0)
			{
				for (var i = 0; i < skills.Count; i++)
				{
					if(skills[i].remainingCoolDown > 0)
					{
						skills[i].remainingCoolDown -= Time.deltaTime;
						if(skills[i].remainingCoolDown < 0)
						{
							skills[i].remainingCoolDown = 0;
						}
					}
				}
			}
			
		}
		
		/// <summary>
		/// 传入技能名字初始化技能列表
		/// </summary>
		public virtual void InitSkill(string skillName)
		{
			// A name X looks up MyGame.Skill_X. An existing component is reused, but it is
			// appended to skills again.
			var skillType = System.Type.GetType("MyGame.Skill_" + skillName);
			if (!gameObject.GetComponent(skillType))
			{
				gameObject.AddComponent(skillType);
			}
			var skill = gameObject.GetComponent(skillType) as Skill;
			skill.Init();
			skills.Add(skill);
		}
	}
}
