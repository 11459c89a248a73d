/*
 * Player character built from the ChuZhan selection. Awake copies the selected stats and skills,
 * reads prefabs and registers a blood bar; Start derives base blood, mana, defence, attack and
 * range. Each Update recomputes attribute-derived values, regenerates unless Dead, hides monsters
 * the main player cannot see, then lets PandM add the bonus values. OnAttack starts one weapon
 * coroutine per cooldown, and experience gains run levelup once per level gained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
namespace MyGame{
	/// <summary>
	/// Awake reads the arrow, dart, fire and level-up prefabs from the required Prefebs component.
	/// </summary>
	[RequireComponent(typeof(Prefebs))]
	public class Player : PandM

{
	public bool IsMainPlayer;
	#region 基础属性
	public int Level;

	public Attribute mainAttribute;
	public WeaponType weaponType;

	public double Strength;
	public double strengthGrowth;

	public double Agility;
	public double agilityGrowth;

	public double Intelligence;
	public double intelligenceGrowth;

	#endregion
	
	public GameObject arrow;
	public GameObject dart;
	public GameObject fire;
	private float bloodpercent;
	private float manapercent;
	public GameObject LevelupEffect;
	public Control control;
	public FSMBace fsmBace;
	public Character character;
	private GameObject[] monsters;
	private void InitAttribute()
	{
		Name = MonoSingleton<ChuZhan>.Instance.Name;
		Level = MonoSingleton<ChuZhan>.Instance.Level;
		Experence = MonoSingleton<ChuZhan>.Instance.Experence;
		MaxExperence = MonoSingleton<CharacterExperence>.Instance.characterExperenceIndex[Level];
		// 3.角色类型
		mainAttribute = MonoSingleton<ChuZhan>.Instance.mainAttribute; 
		weaponType = MonoSingleton<ChuZhan>.Instance.weaponType;

		Strength = MonoSingleton<ChuZhan>.Instance.Strength;
		strengthGrowth = MonoSingleton<ChuZhan>.Instance.strengthGrowth;

		Agility = MonoSingleton<ChuZhan>.Instance.Agility;
		agilityGrowth = MonoSingleton<ChuZhan>.Instance.agilityGrowth;

		Intelligence = MonoSingleton<ChuZhan>.Instance.Intelligence;
		intelligenceGrowth = MonoSingleton<ChuZhan>.Instance.intelligenceGrowth;

		exBlood = MonoSingleton<ChuZhan>.Instance.exBlood;
		exAttack = MonoSingleton<ChuZhan>.Instance.exAttack;
		exDefence = MonoSingleton<ChuZhan>.Instance.exDefence;
		exMoveSpeed = MonoSingleton<ChuZhan>.Instance.exMoveSpeed;
		exDodge = MonoSingleton<ChuZhan>.Instance.exDodge;
		
		// Null slots are skipped; each named skill is added through InitSkill.
		for (int i = 0; i < MonoSingleton<ChuZhan>.Instance.skills.Length; i++)
		{
			if(MonoSingleton<ChuZhan>.Instance.skills[i] != null)
			{
				InitSkill(MonoSingleton<ChuZhan>.Instance.skills[i]);
			}
		}
	}

	private void test()
		{
			
			Strength = 10;
			Agility = 10;
			Intelligence = 10;
			strengthGrowth = 1.8;
			agilityGrowth = 2.0;
			intelligenceGrowth = 1.2;
			mainAttribute = Attribute.Agility;
			MaxExperence = 1000f;
			Experence = 0;
		}

		public void levelup()
		{
			// Blood and mana fractions are taken first so the gains below scale with them: at half
			// blood, a strengthGrowth of 1.8 adds 1.8*20*0.5 = 18 blood.
			Level++;
			bloodpercent = (float)Blood / (float)MaxBlood;
			manapercent = (float)Mana / (float)MaxMana;
			MaxExperence = MonoSingleton<CharacterExperence>.Instance.characterExperenceIndex[Level];
			Strength += strengthGrowth;
			Agility += agilityGrowth;
			Intelligence += intelligenceGrowth;
			Blood += strengthGrowth * 20 * bloodpercent;
			// The mana gain is truncated: intelligenceGrowth 1.2 at full mana gives 15.6, stored
			// as 15.
			Mana += (int)(intelligenceGrowth * 13 * manapercent);

			var levelEffect = MonoSingleton<ObjectPool>.Instance.InstantiateObject("LevelupEffect", LevelupEffect,
				transform.position, transform.rotation);
			MonoSingleton<ObjectPool>.Instance.ReCollectObject(levelEffect, 2f);
		}

		public override void InitSkill(string skillName)
		{
			base.InitSkill(skillName);
		}
		void Awake()
		{
			type = PandMType.Player;
			player = this;
			// Stats must be copied before Start, which derives blood, mana and attack from them.
			InitAttribute();
			control = transform.GetComponent<Control>();
			fsmBace = transform.GetComponent<FSMBace>();
			arrow = GetComponent<Prefebs>().arrow;
			dart = GetComponent<Prefebs>().dart;
			fire = GetComponent<Prefebs>().fire;
			LevelupEffect = GetComponent<Prefebs>().LevelupEffect;
			AttributeEvent = new UnityEvent();
			OnattackEvent = new UnityEvent();
			MonoSingleton<BloodManager>.Instance.Create(this);
	}
		protected  void Start()
	{
		bloodpercent = 1;
		manapercent = 1;
		// Base values from attributes, truncated: Strength 10 gives 400 blood, Intelligence 10
		// gives 180 mana, and Agility 10 gives defence 1.
		BaceBlood = (int)(Strength * 20 + 200);
		BaceMana = (int)(Intelligence * 13 + 50);
		BaceDefence = (int)(Agility / 7);
		MaxBlood = BaceBlood + exBlood;
		Blood = MaxBlood;
		MaxMana = BaceMana + exMana;
		Mana = MaxMana;
		BaceMoveSpeed = 300;
		MoveSpeed = BaceMoveSpeed + exMoveSpeed;
		
		switch (mainAttribute)
		{
			case Attribute.Strength:
				BaceAttack = 10 + Strength;
				break;
			case Attribute.Agility:
				BaceAttack = 10 + Agility;
				break;
			case Attribute.Intelligence:
				BaceAttack = 10 + Intelligence;
				break;
		}

		switch (weaponType)
		{
			case WeaponType.Sword:
				AttackDistance = 2;
				break;
			case WeaponType.Bow:
				AttackDistance = 8;
				break;
			case WeaponType.Dart:
				AttackDistance = 4;
				break;
			case WeaponType.Staff:
				AttackDistance = 6;
				break;
		}

		// Monsters are gathered once, so IfSee checks only those tagged Monster when Start ran.
		monsters = GameObject.FindGameObjectsWithTag("Monster");
	}

		private void Update()
	{
		BaceBlood = (int)(Strength * 20 + 200);
		BaceMana = (int)(Intelligence * 13 + 50);
		BloodIncrease = Strength / 5;
		ManaIncrease = Intelligence / 10;
		BaceDefence = (int)(Agility / 7);
		// Cooldown shrinks with Agility: Agility 10 gives 1.7/1.1, about 1.55 seconds between
		// attacks.
		AttackCoolDown = 1.7 / ((100 + Agility) * 0.01);
		switch (mainAttribute)
		{
			case Attribute.Strength:
				BaceAttack = 10 + Strength;
				break;
			case Attribute.Agility:
				BaceAttack = 10 + Agility;
				break;
			case Attribute.Intelligence:
				BaceAttack = 10 + Intelligence;
				break;
		}
		// A dead player stops regenerating. Fresh runs before base.Update, so its clamp uses the
		// previous frame's totals.
		if (GetComponent<FSMBace>().currentState.StateID!=FSMStateID.Dead)
		{
			Fresh();
		}
		
		IfSee();
		base.Update();
	}

	/// <summary>
	/// 看不到血条的象想
	/// </summary>
	private void IfSee()
	{
		// A monster counts as visible when it is alive, closer than 20 units and has no
		// Default-layer collider on the line between, and both its renderer and its blood bar
		// follow that result.
		if (IsMainPlayer)
		{
			for (var i = 0; i < monsters.Length; i++)
			{
				var monster = monsters[i];
				var visible = false;
				if (monster.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead && Vector3.Distance(transform.position, monster.transform.position) < 20f)
				{
					Debug.DrawLine(transform.position, monster.transform.position, Color.red, 1f);
					visible = !Physics.Linecast(transform.position, monster.transform.position, 1 << LayerMask.NameToLayer("Default"));
				}
				monster.GetComponentInChildren<Renderer>().enabled = visible;
				var monsterPandM = monster.GetComponent<PandM>();
				if (MonoSingleton<BloodManager>.Instance.pairs.ContainsKey(monsterPandM))
				{
					MonoSingleton<BloodManager>.Instance.pairs[monsterPandM].SetActive(visible);
				}
			}
		}
	}
	public override void OnAttack(PandM pandM)
	{
		base.OnAttack(pandM);
		// An attack starts only once the cooldown has run out, and starting one resets it.
		if (Attackcooldowntime <= 0f)
		{
			Attackcooldowntime = AttackCoolDown;
			// Animator speed is attackani divided by the cooldown, so a shorter cooldown plays the
			// attack faster.
			GetComponentInChildren<Animator>().speed = (float)(attackani / AttackCoolDown);
			GetComponentInChildren<Animator>().SetBool("attack", true);
			switch (weaponType)
			{
				case WeaponType.Sword:
					attackcoroutine = StartCoroutine(SwordAttack(pandM));
					break;
				case WeaponType.Bow:
					attackcoroutine = StartCoroutine(BowAttack(pandM));
					break;
				case WeaponType.Dart:
					attackcoroutine = StartCoroutine(DartAttack(pandM));

					break;
				case WeaponType.Staff:
					attackcoroutine = StartCoroutine(StaffAttack(pandM));
					break;
			}
		}
	}

	public override void LeaveAttack()
	{
		// Stops the last started attack coroutine, cancelling a hit that has not landed yet.
		if (attackcoroutine != null)
		{
			StopCoroutine(attackcoroutine);
		}
	}

	public override void Death()
	{
		base.Death();
	}
	/// <summary>
	/// Computes the result into out parameters, as the experience table spends it level by
	/// level, and calls levelup once for each level crossed.
	/// </summary>
	public void GainExperence(int getExp, int exp, int level, out int _Exp, out int _Level)
	{
		MonoSingleton<CharacterExperence>.Instance.GainExperence(getExp, exp, level, out _Exp, out _Level);
		// Counts from the level passed in, not from Level, so the caller must pass the current
		// level for the number of levelup calls to match.
		for (int i = level; i < _Level; i++)
		{
			levelup();
		}
	}

	public void GainExperence(int getExp)
	{
		int experience;
		int level;
		// The table works from the stored Experence and Level; only Experence is written back, and
		// Level rises through levelup.
		MonoSingleton<CharacterExperence>.Instance.GainExperence(getExp, Experence, Level, out experience, out level);
		Experence = experience;
		// levelup raises Level by one, so it runs once for each level passed, and each level
		// adds its growth.
		while (Level < level)
		{
			levelup();
		}
	}

	IEnumerator SwordAttack(PandM pandM)
	{
		// The shared damage object is filled at once, but the hit lands after damagedelay times
		// the cooldown, e.g. 0.3 of 1.5 seconds is 0.45 seconds.
		damage.Attacker = this;
		damage.Target = pandM;
		damage.damageType = DamageType.Physical;
		damage.damage = (float)Attack;
		OnattackEvent?.Invoke();
		yield return new WaitForSeconds(damagedelay * (float)AttackCoolDown);
		pandM.OnAttacked(damage);
	}

	IEnumerator BowAttack(PandM pandM)
	{
		// Ranged weapons wait the same delay, then take a pooled projectile at the player's
		// position and hand it the attacker and target; the hit is left to Arrow.
		yield return new WaitForSeconds(damagedelay * (float)AttackCoolDown);
		var arrowInstance = MonoSingleton<ObjectPool>.Instance.InstantiateObject("arrow", arrow, this.transform.position,
			this.transform.rotation);
		arrowInstance.GetComponent<Arrow>().attack(this, pandM);
	}

	IEnumerator DartAttack(PandM pandM)
	{
		yield return new WaitForSeconds(damagedelay * (float)AttackCoolDown);
		var arrowInstance = MonoSingleton<ObjectPool>.Instance.InstantiateObject("dart", dart, this.transform.position,
			this.transform.rotation);
		arrowInstance.GetComponent<Arrow>().attack(this, pandM);
	}

	IEnumerator StaffAttack(PandM pandM)
	{
		yield return new WaitForSeconds(damagedelay * (float)AttackCoolDown);
		var arrowInstance = MonoSingleton<ObjectPool>.Instance.InstantiateObject("staff", fire, this.transform.position,
			this.transform.rotation);
		arrowInstance.GetComponent<Arrow>().attack(this, pandM);
	}

	/// <summary>
	/// Both scale against AttackCoolDown: attackani sets the animator speed in OnAttack, and
	/// damagedelay sets the fraction of the cooldown before a hit.
	/// </summary>
	protected float attackani;
	private Coroutine attackcoroutine;
	protected float damagedelay;
}
}
