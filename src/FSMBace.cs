/*
 * Drives an AI character with a state machine. Start caches the animator and spawn position,
 * builds eight states with their trigger-to-state maps, then enters the state matching
 * defaultStateID. Each frame the current state first checks its triggers, then runs its action.
 * States move the character through the start and stop methods, which run movement coroutines;
 * when a coroutine arrives, it switches state itself through ChangeActiveState. The search, repair
 * and attack coroutines share one coroutine handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    /// <summary>
    /// 有限状态机类 AI脚本
    /// </summary>
    public class FSMBace : MonoBehaviour
    {
        /// <summary>
        /// Filled only by InitFSM. Lookups by StateID return the first match in insertion order.
        /// </summary>
        private List<FSMState> states;

        [Tooltip("默认状态编号")]
        public FSMStateID defaultStateID;
        public  FSMState currentState;
        private FSMState defaultState;

        [HideInInspector]
        public Animator animator;
        public Alternator alternator;

        /// <summary>
        /// 攻击目标
        /// </summary>
        public GameObject AttackTargetObj;
        /// <summary>
        /// One handle shared by every start method, so starting a coroutine overwrites it and a
        /// stop call halts only the most recently started one.
        /// </summary>
        public Coroutine coroutine;
        public Vector3 defaultPosition;
        /// <summary>
        /// Read by startSearchWay when it starts; the Vector3 is copied, so later changes do not
        /// redirect a running search.
        /// </summary>
        public Vector3 targetPosition;

        private void InitDefaultState()
        {
            defaultState = states.Find((s) => { return s.StateID == defaultStateID;});
            currentState = defaultState;
            currentState.EnterState(this);
        }

        /// <summary>
        /// Every state except Dead maps NoHealth to Dead. Idle also maps FindTarget to
        /// SearchWayAttack, and SearchWayAttack maps FarAway to SearchWay. Dead gets no map
        /// entries.
        /// </summary>
        private void InitFSM()
        {
            states = new List<FSMState>();

            IdleState idleState = new IdleState();
            idleState.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            idleState.AddMap(FSMTriggerID.FindTarget, FSMStateID.SearchWayAttack);
            states.Add(idleState);

            DeadState deadState = new DeadState();
            states.Add(deadState);

            AttackState attackState = new AttackState();
            attackState.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            states.Add(attackState);

            RunState runState = new RunState();
            runState.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            states.Add(runState);

            RepairState repairState = new RepairState();
            repairState.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            states.Add(repairState);

            SearchWay searchWay = new SearchWay();
            searchWay.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            states.Add(searchWay);

            SearchWayRepairState searchWayRepair = new SearchWayRepairState();
            searchWayRepair.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            states.Add(searchWayRepair);

            SearchWayAttackState searchWayAttack = new SearchWayAttackState();
            searchWayAttack.AddMap(FSMTriggerID.NoHealth, FSMStateID.Dead);
            searchWayAttack.AddMap(FSMTriggerID.FarAway, FSMStateID.SearchWay);
            states.Add(searchWayAttack);
        }

        /// <summary>
        /// InitDefaultState searches the list InitFSM builds, so InitFSM must run first.
        /// </summary>
        public void Start()
        {
            InitComponent();
            InitFSM();
            InitDefaultState();
        }


        /// <summary>
        /// currentState is read again for ActionState, so if Check switches state, the new state
        /// acts in this same frame.
        /// </summary>
        private void Update()
        {
            currentState.Check(this);
            currentState.ActionState(this);
        }

        /// <summary>
        /// The old state exits before the swap and the new one enters after it, so each state sees
        /// a matched exit and enter pair. Default resolves to the state chosen at start rather than
        /// a list lookup. Any other ID with no registered state leaves currentState null, and
        /// EnterState then throws.
        /// </summary>
        public void ChangeActiveState(FSMStateID stateID)
        {
            currentState.ExitState(this);
            if(stateID == FSMStateID.Default)
            {
                currentState = defaultState;
            }
            else
            {
                currentState = states.Find((s) => { return s.StateID == stateID; });
            }
            currentState.EnterState(this);
        }

        public void startSearchWay()
        {
            // Needs a PandM on this object and passes the current targetPosition by value.
            coroutine = StartCoroutine(SearchWay(gameObject.GetComponent<PandM>(), targetPosition));
        }
        public void stopSearchWay()
        {
            // Stops whatever the shared handle last pointed to; the handle is not cleared
            // afterwards.
            if (coroutine != null)
            {
               StopCoroutine(coroutine);
            }
        }

        public void startRunandRepair()
        {
            coroutine = StartCoroutine(RunandRepair(gameObject.GetComponent<PandM>(),alternator));
        }
        public void stopRunandRepair()
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }
        public void startRunandAttack()
        {
            coroutine = StartCoroutine(RunandAttack(gameObject.GetComponent<PandM>(), AttackTargetObj));
        }
        public void stopRunandAttack()
        {
            if(coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }
        public void startFarAway()
        {
            // Its handle also lands in the shared field, so any of the stop methods can cancel the
            // delayed switch.
            coroutine = StartCoroutine(FarAway());
        }

        private void InitComponent()
        {
            defaultPosition = transform.position;
            animator = transform.GetComponent<Animator>();
            //动画组件挂载角色身上，否则在角色的子元素中找
            if (animator == null)
            {
                // The fallback uses the first child, so a character without its own Animator needs
                // at least one child.
                animator = transform.GetChild(0).GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Turns toward the alternator once, then each frame moves this transform up to mMoveSpeed
        /// times deltaTime toward it until within 3 units. For example, speed 4 at 0.02 s per frame
        /// covers 0.08 units per frame. On arrival it stores the alternator and switches to Repair.
        /// </summary>
        IEnumerator RunandRepair(PandM playerobj, Alternator alterobj)
        {
            Vector3 newDir = alterobj.transform.position - playerobj.transform.position;
            playerobj.transform.rotation = Quaternion.LookRotation(newDir.normalized);
            while (Vector3.Distance(alterobj.transform.position, playerobj.transform.position) >= 3f)
            {
                transform.position = Vector3.MoveTowards(transform.position, alterobj.transform.position, playerobj.mMoveSpeed * Time.deltaTime);
                yield return null;
            }
            playerobj.transform.LookAt(alterobj.transform.position);
            // When started from startRunandRepair, playerobj sits on this same object, so this
            // writes to this component.
            playerobj.GetComponent<FSMBace>().alternator = alterobj;
            playerobj.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.Repair);
        }

        /// <summary>
        /// Re-aims every frame so a moving target is followed. It stops once the distance falls
        /// below AttackDistance, then records the target and enters Attack. The target must stay
        /// alive for the whole approach.
        /// </summary>
        IEnumerator RunandAttack(PandM playerobj,GameObject targetobj)
        {
            while(Vector3.Distance(targetobj.transform.position,playerobj.transform.position)>= playerobj.AttackDistance)
            {
                playerobj.transform.LookAt(targetobj.transform.position);
                transform.position = Vector3.MoveTowards(transform.position, targetobj.transform.position, playerobj.mMoveSpeed * Time.deltaTime);
                yield return null;
            }
            playerobj.transform.LookAt(targetobj.transform.position);
            playerobj.GetComponent<FSMBace>().AttackTargetObj = targetobj;
            playerobj.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.Attack);
        }

        /// <summary>
        /// Walks to a fixed point, re-aiming each frame, until closer than 0.5 units, then returns
        /// to Idle.
        /// </summary>
        IEnumerator SearchWay(PandM playerobj,Vector3 targetposition)
        {
            while(Vector3.Distance(targetposition,playerobj.transform.position)>= 0.5f)
            {
                playerobj.transform.LookAt(targetposition);
                transform.position = Vector3.MoveTowards(transform.position, targetposition, playerobj.mMoveSpeed * Time.deltaTime);
                yield return null;
            }
            playerobj.transform.LookAt(targetposition);
            playerobj.GetComponent<FSMBace>().ChangeActiveState(FSMStateID.Idle);
        }
        /// <summary>
        /// Waits two seconds of scaled game time before switching to SearchWay.
        /// </summary>
        IEnumerator FarAway()
        {
            yield return new WaitForSeconds(2f);
            ChangeActiveState(FSMStateID.SearchWay);
        }
    }
}
