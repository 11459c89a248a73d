/*
 * Base component for skills. Start runs InitPassiveSkill for passive skills. IsOK checks cooldown
 * and mana before a cast, and Release applies the modifiers, pays the mana and starts the
 * cooldown. The three finder methods gather every object carrying one of targetTag's tags, keep
 * the ones inside a cone that are not Dead, and rewrite the caster's Targets list with their PandM
 * components. FindTarget and FindTargets centre the cone on the caster, while FindTargetsOut
 * centres it on another object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
namespace MyGame
{
    public class Skill : MonoBehaviour
    {
        /// <summary>
        /// Ui_SKill sets this once it has built the skill's HUD slot.
        /// </summary>
        public bool IsInited;
        /// <summary>
        /// The skill's id: its class name after "Skill_", such as "Bow_Talent_1".
        /// </summary>
        public string Name { get { return GetType().Name.Substring("Skill_".Length); } }
        public float ManaCost;  //消耗的法力
        public float CoolDown; //CD时间
        /// <summary>
        /// Release sets this to CoolDown; IsOK requires it to be at or below zero, and Ui_SKill
        /// draws remainingCoolDown / CoolDown as the slot's overlay fill.
        /// </summary>
        public float remainingCoolDown; //剩余CD时间
        public float Duration;//持续时间
        public int skillLevel; //技能等级

        public SkillType skillType;//技能表现形式
        public DamageType damageType;//施法者对附近目标的效果影响类型

        public TargetTag[] targetTag;//搜寻的目标的标签类型
        public GameObject targetobj;//指定物体目标
        public Vector3 targetposition;//指定位置目标

        public Modifier[] modifiers;//所包含的效果
        public GameObject SkillEffects;//粒子特效类
        public GameObject SkillPrefebs;//技能预制体

        public bool IsPointer;//是否有指向性
        /// <summary>
        /// Subclasses that override Start need to call this base version, or passive setup does not
        /// run.
        /// </summary>
        public virtual void Start()
        {
            if (skillType == SkillType.Passive)
            {
                InitPassiveSkill(GetComponent<PandM>());
            }
        }
        public virtual void Init()
        {
        }
        public virtual bool IsOK(PandM pandM)//释放技能要求判定
        {
            // Mana equal to the cost is enough, e.g. Mana 20 against ManaCost 20 passes.
            return remainingCoolDown <= 0 && pandM.Mana >= ManaCost;
        }
        public virtual void Release(PandM pandM,PandM target)//技能释放
        {
            if (modifiers!=null)
            {
                for (int i = 0; i < modifiers.Length; i++)
                {
                    // Modifiers act on the PandM on this skill's own GameObject, not on the pandM
                    // or target arguments.
                    modifiers[i].Action(GetComponent<PandM>());
                }
            }
            // Release does not check cost or cooldown itself; callers use IsOK first.
            pandM.Mana -= ManaCost;
            remainingCoolDown = CoolDown;
        }

        public virtual void InitPassiveSkill(PandM pandM)
        {

        }
        public virtual List<PandM> doFind(PandM pandM)
        {
            // The base skill supplies no candidates; pointer skills override this to list what the
            // player can pick from.
            return null;
        }
        /// <summary>
        /// A target counts if it is within r of the caster and no more than angle/2 off the
        /// caster's forward, measured in 3D. For example, angle 90 accepts targets up to 45 degrees
        /// to either side.
        /// </summary>
        public virtual PandM FindTarget(PandM pandM,float r,float angle)//扇形区域内寻找目标
        {
            List<GameObject> targetslist = new List<GameObject>();
            for (int i = 0; i < targetTag.Length; i++)
            {
                GameObject[] _list = GameObject.FindGameObjectsWithTag(targetTag[i].ToString());
                targetslist.AddRange(_list);
            }
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                return Vector3.Distance(t.transform.position, pandM.transform.position) <= r && Vector3.Angle(pandM.transform.forward, (t.transform.position - pandM.transform.position)) <= angle / 2;
            });
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                // Every tagged object must carry an FSMBace for this filter.
                return t.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead;
            });
            // The caster's Targets list is emptied and refilled on each call, so earlier results
            // are lost.
            pandM.Targets.Clear();
            for (int i = 0; i < targetslist.Count; i++)
            {
                pandM.Targets.Add(targetslist[i].GetComponent<PandM>());
            }
            if (pandM.Targets.Count > 0)
            {
                // Returns the first target in gathering order, not the nearest one.
                return pandM.Targets[0];
            }
            else
            {
                return null;
            }
        }
        public virtual List<PandM> FindTargets(PandM pandM, float r, float angle)
        {
            List<GameObject> targetslist = new List<GameObject>();
            for (int i = 0; i < targetTag.Length; i++)
            {
                GameObject[] _list = GameObject.FindGameObjectsWithTag(targetTag[i].ToString());
                targetslist.AddRange(_list);
            }
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                return Vector3.Distance(t.transform.position, pandM.transform.position) <= r && Vector3.Angle(pandM.transform.forward, (t.transform.position - pandM.transform.position)) <= angle / 2;
            });
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                return t.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead;
            });
            pandM.Targets.Clear();
            for (int i = 0; i < targetslist.Count; i++)
            {
                pandM.Targets.Add(targetslist[i].GetComponent<PandM>());
            }
            // Returns the caster's own Targets list, so the next finder call on the same caster
            // changes what the caller holds.
            return pandM.Targets;

        }
        public virtual List<PandM> FindTargetsOut(PandM pandM, float r, float angle,GameObject target)
        {
            List<GameObject> targetslist = new List<GameObject>();
            for (int i = 0; i < targetTag.Length; i++)
            {
                GameObject[] _list = GameObject.FindGameObjectsWithTag(targetTag[i].ToString());
                targetslist.AddRange(_list);
            }
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                // Both the distance and the cone direction come from target's position and
                // forward; the results are still stored on pandM.
                return Vector3.Distance(t.transform.position, target.transform.position) <= r && Vector3.Angle(target.transform.forward, (t.transform.position - target.transform.position)) <= angle / 2;
            });
            targetslist = targetslist.FindAll((GameObject t) =>
            {
                return t.GetComponent<FSMBace>().currentState.StateID != FSMStateID.Dead;
            });
            pandM.Targets.Clear();
            for (int i = 0; i < targetslist.Count; i++)
            {
                pandM.Targets.Add(targetslist[i].GetComponent<PandM>());
            }
            return pandM.Targets;

        }
    }
}
