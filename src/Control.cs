/*
 * Moves the player from joystick input: while the stick is held, the player turns to the stick's
 * angle, walks forward and enters Run, and releasing the stick returns it to Idle.
 */
using UnityEngine;
namespace MyGame
{
	public class Control : MonoSingleton<Control>
	{
		public Joystick mJoystick;
		public float mMoveSpeed = 5.0f;
		private Animator animator;
		public FSMBace FSMBace;
		private bool IsInit;
		public void Start()
		{
			Init();
		}
		public override void Init()
		{
			base.Init();
			mJoystick = GameObject.Find("Joystick").GetComponent<Joystick>();
			mJoystick.JoystickMoveHandle = JoystickHandle;
			mJoystick.JoystickEndHandle = JoystickEndHandle;
			animator = transform.GetComponent<Animator>();
			FSMBace = transform.GetComponent<FSMBace>();
			IsInit  =true;
		}
		
		private void JoystickEndHandle(RectTransform obj)
		{
			FSMBace.ChangeActiveState(FSMStateID.Idle);
			
		}

		private void JoystickHandle(RectTransform obj)
		{
			// Init may not have run yet when the first drag arrives, so it runs here.
			if (!IsInit)
			{
				Init();
			}
			// 角色的方向的朝向
			transform.eulerAngles = new Vector3(0f, -mJoystick.content.eulerAngles.z, 0f);
			// Speed is PandM.mMoveSpeed, which is MoveSpeed/60, so MoveSpeed 300 walks 5 units a
			// second.
			transform.Translate(Vector3.forward * Time.deltaTime * GetComponent<PandM>().mMoveSpeed);
			FSMBace.ChangeActiveState(FSMStateID.Run);
		}
	}
}
