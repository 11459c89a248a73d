/*
 * Base behaviour for small monsters: it scales stats by a difficulty factor, runs attacks through
 * a delayed-damage coroutine, and pays out gold, experience and random item drops on death. Awake
 * reads the enhance percentage before Start calls Init, so a subclass that fills defaults in Init
 * and then calls base.Init gets them multiplied. Update stops calling Fresh once the state machine
 * on the same object reaches Dead. Attacks are gated by CanAttack and the cooldown timer, and
 * LeaveAttack can cancel a hit that is still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace MyGame
{
    public class Monster : PandM//Purpose:小怪物的基类
    {
        protected float attackani;//怪物攻击动画时间
        public float Enhance;               //怪物属性增强系数（随关卡难度递增）
        public float searchEngle;    //怪物视野锥度角
        protected float damagedelay;//怪物伤害时机
        public int dropGold;
        public int dropExperience;
        public List<string[]> dropItems;

        public bool CanAttack = true;
        private Coroutine attackcoroutine;
        protected void Awake()
        {
            // The enhance value is a percentage: 50 gives a factor of 1.5, and 0 keeps 1.
            type = PandMType.Monster;
            //增强系数
            if (MonoSingleton<ChuZhan>.Instance.MonsterEnhance != 0)
                Enhance = 1 + MonoSingleton<ChuZhan>.Instance.MonsterEnhance / 100f;
            else
                Enhance = 1;
        }
        protected void Start()
        {
            Init();
        }
        protected void Update()
        {
            base.Update();
            if (GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead)
            {
                Fresh();
            }
        }
        public virtual void Init()
        {
            // Each call multiplies the stats again, so Init must run only once. The int casts
            // truncate: with factor 1.5, base blood 2000 becomes 3000 and blood increase 15
            // becomes 22.
            BaceBlood= (int)(BaceBlood * Enhance);
            BaceMana = (int)(BaceMana * Enhance);
            BaceAttack= (int)(BaceAttack * Enhance);
            BloodIncrease= (int)(BloodIncrease * Enhance);
            ManaIncrease = (int)(ManaIncrease * Enhance);
            BaceMoveSpeed = (int)(BaceMoveSpeed * Enhance);
            // Current blood and mana start full at the scaled base values.
            Blood = BaceBlood;
            Mana = BaceMana;           
            dropExperience = (int)(dropExperience * Enhance);
            dropGold = (int)(dropGold * Enhance);
        }
        /// <summary>
        /// Retargets onto the attacker only while alive and not already chasing or attacking, so a
        /// current target isn't swapped mid-fight.
        /// </summary>
        public override void OnAttacked(Damage damage)
        {       
            base.OnAttacked(damage);           
            if (Blood > 0 && GetComponent<FSMBace>().currentState.StateID!= FSMStateID.SearchWayAttack&& GetComponent<FSMBace>().currentState.StateID!= FSMStateID.Attack)
            {
                // The attacker's object is stored as the chase target before the state switch, so
                // SearchWayAttack starts with it already set.
                GetComponent<FSMBace>().AttackTargetObj = damage.Attacker.gameObject;
                GetComponent<FSMBace>().ChangeActiveState(FSMStateID.SearchWayAttack);
            }
        }
        public override void Death()
        {
            base.Death();
            StartCoroutine(OnDeath());
        }
        IEnumerator OnDeath()
        {
            MonoSingleton<SGameSetting>.Instance.gold += this.dropGold;
            MonoSingleton<SGameSetting>.Instance.experience += this.dropExperience;
            getItems();
            // The health bar goes away at once, while the body stays in place for three more
            // seconds.
            MonoSingleton<BloodManager>.Instance.Destroy(this);
            // The body sinks toward a point 5 units lower at 0.8 units per second, which takes
            // about 6.25 s. MoveTowards lands exactly on the target at the last step, so the
            // distance reaches zero and the loop ends.
            Vector3 position = new Vector3(transform.position.x,transform.position.y-5,transform.position.z);
            yield return new WaitForSeconds(3f);
            while (Vector3.Distance( transform.position, position) > 0)
            {             
                transform.position = Vector3.MoveTowards(transform.position, position, 0.8f * Time.deltaTime);
                yield return null;
            }
        }
        protected void getItems()
        {
            // Each entry is a name and a chance, rolled independently, so one kill can drop
            // several items; "0.4" drops when the roll is below 0.4, about 40% of kills.
            for(int i = 0; i < dropItems.Count; i++)
            {
                // Chances are written with a dot, such as "0.4", whatever the machine's locale.
                if(UnityEngine.Random.Range(0.0f, 1.0f) < float.Parse(dropItems[i][1], System.Globalization.CultureInfo.InvariantCulture))
                {
                    // Each drop adds one to that item's count, and the key is created on its first
                    // drop.
                    if (MonoSingleton<SGameSetting>.Instance.items.ContainsKey(dropItems[i][0]))
                        MonoSingleton<SGameSetting>.Instance.items[dropItems[i][0]] += 1;
                    else
                        MonoSingleton<SGameSetting>.Instance.items.Add(dropItems[i][0], 1);
                }
            }
        }
        public override void OnAttack(PandM pandM)
        {           
            if (!CanAttack) return;        
            // Setting the timer to AttackCoolDown blocks further swings until it is back at zero
            // or below.
            if (Attackcooldowntime <= 0)
            {
                Attackcooldowntime = AttackCoolDown;
                // Speed is clip time over cooldown, so one attack animation fills one cooldown: a
                // 2.8 s clip with a 1 s cooldown plays at 2.8 times speed.
                GetComponentInChildren<Animator>().speed = (float)(attackani / AttackCoolDown) ;//攻击动画播放控制
                GetComponentInChildren<Animator>().SetBool("attack", true);
                // The coroutine handle is kept so LeaveAttack can stop the hit before its damage
                // lands.
                attackcoroutine = StartCoroutine(DoAttack(pandM));              
            }
        }     
        public override void LeaveAttack()
        {        
            if(attackcoroutine != null)
                StopCoroutine(attackcoroutine);
        }
        IEnumerator DoAttack(PandM pandM)// 攻击
        {
            // damagedelay is a fraction of the cooldown: 0.5 with a 1 s cooldown deals damage half
            // a second into the swing.
            yield return new WaitForSeconds(damagedelay*(float)this.AttackCoolDown);
            if (OnattackEvent != null)
            {
                OnattackEvent.Invoke();
            }       
                Damage damage = new Damage
                {
                    Attacker = this,
                    Target = pandM,
                    damageType = DamageType.Physical,
                    damage = (float)Attack
                };            
                // Attack is read when the hit lands, not when the swing started.
                pandM.OnAttacked(damage);             
        }

    }
}
