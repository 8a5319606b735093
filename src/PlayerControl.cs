/*
 * Drives a runner that moves forward along -z between three lanes at x = 2.22, 0 and -2.22, using
 * two state machines built in Awake. The horizontal machine handles lane rests and lane changes,
 * plus the tap-started grapple attack on a giant and the caught-then-raid sequence; the vertical
 * machine handles run, jump, slide and die. TouchCommandProcess only writes command fields
 * (CommondValue, CommondValuePlus, YAxisCommond, PlayerCore.isAttacking), and the transition
 * conditions read them. Update applies gravity and flight, ticks the horizontal machine before the
 * vertical one, moves the CharacterController and then checks landing. Collision callbacks set hit
 * flags and Deading, which the conditions turn into lane bounces and the die state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour {
	/// <summary>
	/// Point count for each grapple line in PreAttack; with a Slerp step of 0.04 the points run
	/// from t = 0 to t = 24 × 0.04 = 0.96, so the last point stops just short of the neck.
	/// </summary>
	public const int verticesNum = 25;

	public GameObject BodySkin;
	public GameObject HeadSkin;

	private Animator roleAnimator;
	private Animator titanRoleAnimator;

	/// <summary>
	/// Pending lane command: -1 after a LEFT swipe, +1 after RIGHT, 0 when none; a LEFT command
	/// moves toward +x (2.22), a RIGHT one toward -x. The rest-lane In methods zero it, but the
	/// moving states leave it set until the next rest lane is reached.
	/// </summary>
	private int CommondValue = 0;
	/// <summary>
	/// Holds a second swipe in the same direction given while the first was still pending; MiddleIn
	/// turns it back into CommondValue so the runner carries on to the far lane, and MiddleOut
	/// clears it.
	/// </summary>
	private int CommondValuePlus = 0;
	/// <summary>
	/// Vertical command: 1 after an UP swipe, -1 after DOWN, 0 once RunIn has consumed it; it also
	/// selects the fast fall in ApplyGravity and decides whether a landing or slide end counts as
	/// finished.
	/// </summary>
	private int YAxisCommond = 0;
	private MainLogic mainLogic;
	private GameObject ChildMesh;
	private Vector3 originPos;
	private Quaternion originRot;

	/// <summary>
	/// Base downward acceleration used by both CalculateJumpVerticalSpeed and ApplyGravity;
	/// StartFly sets it to 0.
	/// </summary>
	public float gravity;
	/// <summary>
	/// True from DidJump until CheckLanding sees ground contact; it blocks lane-change animation
	/// triggers and selects the fast fall.
	/// </summary>
	private bool jumping;
	private bool jumpingReachedApex;
	private float lastJumpStartHeight;
	public float jumpHeight = 0.5f;
	private float verticalSpeed = 0.0f;
	/// <summary>
	/// Flags returned by the last CharacterController.Move; IsGrounded reads them, so ApplyGravity
	/// at the start of Update sees the previous frame's contact.
	/// </summary>
	private CollisionFlags collisionFlags;
	
	private float lastGroundedTime = 0.0f;

	/// <summary>
	/// While true, ApplyFly pulls the runner toward flight height each frame, with the elapsed time
	/// since FlyStartTime as the interpolation factor.
	/// </summary>
	private bool Flying = false;
	private float FlyStartTime;
	/// <summary>
	/// Base slide duration in seconds, shortened by difficulty in SlideIn.
	/// </summary>
	public float SlideTime = 0.6f;

	/// <summary>
	/// Set by PlayerDieBack or PlayerFallDown and cleared only by ReviveProcess; DieCondition moves
	/// the vertical machine to DIE while it is true, and ModifySpeed stops raising speed.
	/// </summary>
	private bool Deading = false;
	/// <summary>
	/// True from SlideIn until SlideFinished or WillJumpConsdition restores the standing capsule.
	/// </summary>
	private bool Sliding = false;
	/// <summary>
	/// Signals that the current jump or slide is over: JumpToRunCondition and SlideToRunCondition
	/// wait for it. RunOut clears it, and DidLand, SlideFinished, StartFly and RunIn set it.
	/// </summary>
	private bool Running = false;
	/// <summary>
	/// Set last in ReviveProcess so ReviveCondition can return the vertical machine from DIE to
	/// RUN; DieOut clears it again.
	/// </summary>
	private bool Revived = false;

	public GameObject smallBody;
	public GameObject BigBody;
	public GameObject Translator;
	
	/// <summary>
	/// Origins of the two LineRenderers that are drawn toward the giant's neck during PreAttack.
	/// </summary>
	public GameObject LeftLineBorn;
	public GameObject RightLineBorn;
	/// <summary>
	/// Set by a successful TAP; PreAttack and Attack read it every frame, so those states rely on
	/// the tap having run first, which the isAttacking flag set in the same branch ensures.
	/// </summary>
	private Transform titanNeckTransform;

	private GameObject titanTarget;

	/// <summary>
	/// Time.time at PreAttackIn; PreAttackTick divides the time elapsed since then by 0.5 to get
	/// the arc progress.
	/// </summary>
	private float StartPreAttackTime;
	private Vector3 AttackPosition;

	private FSMManager VerticalFSMManager;
	private FSMManager HorizontalFSMManager;

	/// <summary>
	/// Minimum gap after a launch before ApplyJumping acts again, so ground contact left over from
	/// the launch frame cannot trigger a second launch.
	/// </summary>
	private float jumpRepeatTime = 0.05f;
	/// <summary>
	/// Seconds after JumpIn during which a grounded frame can still launch the jump.
	/// </summary>
	private float jumpTimeout = 0.15f;
	private float groundedTimeout = 0.25f;

	/// <summary>
	/// Starts at -1 so the repeat guard (-1 + 0.05 &gt; Time.time) is false from the first frame.
	/// </summary>
	private float lastJumpTime = -1.0f;

	/// <summary>
	/// Starts far in the past so no jump window is open; DidJump sets it back to -10 so one swipe
	/// launches only once.
	/// </summary>
	private float lastJumpButtonTime = -10.0f;

	/// <summary>
	/// Velocity reference for the SmoothDamp lane changes. Update also adds it to the per-frame
	/// Move, and the lane and catch In methods zero it so each change starts from rest.
	/// </summary>
	private Vector3 horizontalMove = Vector3.zero;

	private Vector3 VerticalMove = Vector3.zero;

	/// <summary>
	/// Seconds that TimeChecker holds the boosted speed; StartAcceleration overwrites it.
	/// </summary>
	private float AcceleratorTime = 4.0f;

	/// <summary>
	/// Pre-attack arc: both end points are stored relative to centerPosition so that PreAttackTick
	/// can Slerp between them and then add the center back, which sweeps the runner along a curve
	/// rather than a straight line.
	/// </summary>
	private Vector3 leftCenterPosition = Vector3.zero;
	private Vector3 rightCenterPosition = Vector3.zero;
	private Vector3 centerPosition = Vector3.zero;

	private bool stepFootLeft;

	/// <summary>
	/// Side-hit flags set in OnControllerColliderHit: "Left" means the obstacle was at larger x,
	/// "Right" at smaller x. The interrupt conditions consume them to reverse a lane change that is
	/// moving toward the obstacle.
	/// </summary>
	private bool bIsHitLeft = false;
	private bool bIsHitRight = false;
	/// <summary>
	/// Tunnel interrupt flags, set only in undead mode from a tunnel's DeadBox and cleared on
	/// contact with any non-tunnel object.
	/// </summary>
	private bool bIsInterruptLeft = false;
	private bool bIsInterruptRight = false;

	/// <summary>
	/// Materials whose _Disappear and _Undead floats are switched together with BodySkin's material
	/// for the blink and undead effects.
	/// </summary>
	public Material[] CharacterMatterials;
	
	public ParticleSystem leftFoot;
	public ParticleSystem RightFoot;
	
	public Transform LeftDustBorn;
	public Transform RightDustBorn;

	/// <summary>
	/// Builds both state machines; they must be complete before Start calls InitStartState on them,
	/// which Unity's Awake-before-Start order ensures.
	/// </summary>
	void Awake()
	{
		// Horizontal machine: three rest lanes, four moving states between them, and attack and
		// caught chains that can only begin from a rest lane.
		HorizontalFSMManager = new FSMManager();

		FSMState MiddleState = new FSMState(new FSMState.StateFun(MiddleIn),new FSMState.StateTickFun(MiddleTick),new FSMState.StateFun(MiddleOut));
		FSMState RightState = new FSMState(new FSMState.StateFun(RightIn),new FSMState.StateTickFun(RightTick),new FSMState.StateFun(RightOut));
		FSMState LeftState = new FSMState(new FSMState.StateFun(LeftIn),new FSMState.StateTickFun(LeftTick),new FSMState.StateFun(LeftOut));
		FSMState MiddleToLeftState = new FSMState(new FSMState.StateFun(MiddleToLeftIn),new FSMState.StateTickFun(MiddleToLeftTick),new FSMState.StateFun(MiddleToLeftOut));
		FSMState MiddleToRightState = new FSMState(new FSMState.StateFun(MiddleToRightIn),new FSMState.StateTickFun(MiddleToRightTick),new FSMState.StateFun(MiddleToRightOut));
		FSMState LeftToMiddleState = new FSMState(new FSMState.StateFun(LeftToMiddleIn),new FSMState.StateTickFun(LeftToMiddleTick),new FSMState.StateFun(LeftToMiddleOut));
		FSMState RightToMiddleState = new FSMState(new FSMState.StateFun(RightToMiddleIn),new FSMState.StateTickFun(RightToMiddleTick),new FSMState.StateFun(RightToMiddleOut));
		FSMState PreAttackState = new FSMState(new FSMState.StateFun(PreAttackIn),new FSMState.StateTickFun(PreAttackTick),new FSMState.StateFun(PreAttackOut));
		FSMState AttackState = new FSMState(new FSMState.StateFun(AttackIn),new FSMState.StateTickFun(AttackTick),new FSMState.StateFun(AttackOut));
		FSMState AfterAttackState = new FSMState(new FSMState.StateFun(AfterAttackIn),new FSMState.StateTickFun(AfterAttackTick),new FSMState.StateFun(AfterAttackOut));
		FSMState BeCatchedState = new FSMState(new FSMState.StateFun(BeCatchedIn),new FSMState.StateTickFun(BeCatchedTick),new FSMState.StateFun(BeCatchedOut));
		FSMState RaidState = new FSMState(new FSMState.StateFun(RaidIn),new FSMState.StateTickFun(RaidTick),new FSMState.StateFun(RaidOut));
		
		HorizontalFSMManager.AddState(StateID.MIDDLE_STATE, MiddleState);
		HorizontalFSMManager.AddState(StateID.LEFT_STATE, LeftState);
		HorizontalFSMManager.AddState(StateID.RIGHT_STATE, RightState);
		HorizontalFSMManager.AddState(StateID.MIDDLETOLEFT_STATE, MiddleToLeftState);
		HorizontalFSMManager.AddState(StateID.MIDDLETORIGHT_STATE, MiddleToRightState);
		HorizontalFSMManager.AddState(StateID.LEFTTOMIDDLE_STATE, LeftToMiddleState);
		HorizontalFSMManager.AddState(StateID.RIGHTTOMIDDLE_STATE, RightToMiddleState);
		HorizontalFSMManager.AddState(StateID.PREATTACK_STATE, PreAttackState);
		HorizontalFSMManager.AddState(StateID.ATTACK_STATE, AttackState);
		HorizontalFSMManager.AddState(StateID.AFTERATTACK_STATE, AfterAttackState);
		HorizontalFSMManager.AddState(StateID.BECATCHED_STATE, BeCatchedState);
		HorizontalFSMManager.AddState(StateID.RAID_STATE, RaidState);

		// From the middle, a negative command heads to +x and a positive one heads to -x.
		FSMTransition MiddleToLeftAction = new FSMTransition(StateID.MIDDLETOLEFT_STATE,new FSMTransition.Condition(LeftCondition));
		FSMTransition MiddleToRightAction = new FSMTransition(StateID.MIDDLETORIGHT_STATE,new FSMTransition.Condition(RightCondition));
		MiddleState.AddFSMTransition(MiddleToLeftAction);
		MiddleState.AddFSMTransition(MiddleToRightAction);
		
		// A change toward x = 2.22 ends on arrival, or it is reversed back toward the middle by an
		// opposite command, a side hit or a tunnel interrupt.
		FSMTransition ToLeftAction = new FSMTransition(StateID.LEFT_STATE,new FSMTransition.Condition(ReachLeftCondition));
		FSMTransition MiddletoLeftToMiddle = new FSMTransition(StateID.LEFTTOMIDDLE_STATE,new FSMTransition.Condition(InterruptLeftCondition));
		MiddleToLeftState.AddFSMTransition(ToLeftAction);
		MiddleToLeftState.AddFSMTransition(MiddletoLeftToMiddle);

		FSMTransition ToRightAction = new FSMTransition(StateID.RIGHT_STATE,new FSMTransition.Condition(ReachRightCondition));
		FSMTransition MiddletoRightToMiddle = new FSMTransition(StateID.RIGHTTOMIDDLE_STATE,new FSMTransition.Condition(interruptRightCondition));
		MiddleToRightState.AddFSMTransition(ToRightAction);
		MiddleToRightState.AddFSMTransition(MiddletoRightToMiddle);

		FSMTransition LeftToMiddle = new FSMTransition(StateID.LEFTTOMIDDLE_STATE,new FSMTransition.Condition(LeftToMiddleCondition));
		LeftState.AddFSMTransition(LeftToMiddle);

		FSMTransition RightToMiddle = new FSMTransition(StateID.RIGHTTOMIDDLE_STATE,new FSMTransition.Condition(RightToMiddleCondition));
		RightState.AddFSMTransition(RightToMiddle);

		FSMTransition LeftToMiddleToMiddle = new FSMTransition(StateID.MIDDLE_STATE,new FSMTransition.Condition(LeftReachMiddleCondition));
		FSMTransition LeftToMiddleToLeft = new FSMTransition(StateID.MIDDLETOLEFT_STATE,new FSMTransition.Condition(interruptLeftMiddleCondition));
		LeftToMiddleState.AddFSMTransition(LeftToMiddleToMiddle);
		LeftToMiddleState.AddFSMTransition(LeftToMiddleToLeft);

		FSMTransition RightToMiddleToMiddle = new FSMTransition(StateID.MIDDLE_STATE,new FSMTransition.Condition(RightReachMiddleCondition));
		FSMTransition RightToMiddleToRight = new FSMTransition(StateID.MIDDLETORIGHT_STATE,new FSMTransition.Condition(interruptRightMiddleCondition));
		RightToMiddleState.AddFSMTransition(RightToMiddleToMiddle);
		RightToMiddleState.AddFSMTransition(RightToMiddleToRight);

		// One transition object is shared by all three rest lanes, so an attack cannot start
		// during a lane change.
		FSMTransition MiddleToPreAttack = new FSMTransition(StateID.PREATTACK_STATE,new FSMTransition.Condition(AttackEnterCondition));
		MiddleState.AddFSMTransition(MiddleToPreAttack);
		LeftState.AddFSMTransition(MiddleToPreAttack);
		RightState.AddFSMTransition(MiddleToPreAttack);

		FSMTransition PreAttackToAttack = new FSMTransition(StateID.ATTACK_STATE,new FSMTransition.Condition(AttackCondition));
		PreAttackState.AddFSMTransition(PreAttackToAttack);

		FSMTransition AttackToAfterAttack = new FSMTransition(StateID.AFTERATTACK_STATE,new FSMTransition.Condition(AfterAttackCondition));
		AttackState.AddFSMTransition(AttackToAfterAttack);

		// When the attack ends, the grounded x picks the lane: |x| ≤ 1 gives middle, x > 1 gives
		// the +x lane and x < -1 gives the -x lane; every x matches exactly one of these.
		FSMTransition AfterAttackOutMiddle = new FSMTransition(StateID.MIDDLE_STATE,new FSMTransition.Condition(FinishedMiddleAttackCondition));
		FSMTransition AfterAttackOutLeft = new FSMTransition(StateID.LEFT_STATE,new FSMTransition.Condition(FinishedLeftAttackCondition));
		FSMTransition AfterAttackOutRight = new FSMTransition(StateID.RIGHT_STATE,new FSMTransition.Condition(FinishedRightAttackCondition));
		AfterAttackState.AddFSMTransition(AfterAttackOutMiddle);
		AfterAttackState.AddFSMTransition(AfterAttackOutLeft);
		AfterAttackState.AddFSMTransition(AfterAttackOutRight);

		// Being caught is likewise reachable only from a rest lane.
		FSMTransition MiddleToBeCatched = new FSMTransition(StateID.BECATCHED_STATE,new FSMTransition.Condition(beCatchedCondition));
		MiddleState.AddFSMTransition(MiddleToBeCatched);
		LeftState.AddFSMTransition(MiddleToBeCatched);
		RightState.AddFSMTransition(MiddleToBeCatched);

		FSMTransition BeCatchedToRaid = new FSMTransition(StateID.RAID_STATE,new FSMTransition.Condition(RaidCondition));
		BeCatchedState.AddFSMTransition(BeCatchedToRaid);

		// The raid ends in a lane chosen by the same x bands as the attack exit.
		FSMTransition RaidToMiddle = new FSMTransition(StateID.MIDDLE_STATE,new FSMTransition.Condition(RaidEndMiddleCondition));
		FSMTransition RaidToLeft = new FSMTransition(StateID.LEFT_STATE,new FSMTransition.Condition(RaidEndLeftCondition));
		FSMTransition RaidToRight = new FSMTransition(StateID.RIGHT_STATE,new FSMTransition.Condition(RaidEndRightCondition));
		RaidState.AddFSMTransition(RaidToMiddle);
		RaidState.AddFSMTransition(RaidToLeft);
		RaidState.AddFSMTransition(RaidToRight);

		// Vertical machine: RUN, JUMP, SLIDE and DIE.
		VerticalFSMManager = new FSMManager();
		
		FSMState RunState = new FSMState(new FSMState.StateFun(RunIn),new FSMState.StateTickFun(RunTick),new FSMState.StateFun(RunOut));
		FSMState JumpState = new FSMState(new FSMState.StateFun(JumpIn),new FSMState.StateTickFun(JumpTick),new FSMState.StateFun(JumpOut));
		FSMState SlideState = new FSMState(new FSMState.StateFun(SlideIn),new FSMState.StateTickFun(SlideTick),new FSMState.StateFun(SlideOut));
		FSMState DieState = new FSMState(new FSMState.StateFun(DieIn),new FSMState.StateTickFun(DieTick),new FSMState.StateFun(DieOut));

		VerticalFSMManager.AddState(StateID.RUN_STATE, RunState);
		VerticalFSMManager.AddState(StateID.JUMP_STATE, JumpState);
		VerticalFSMManager.AddState(StateID.SLIDE_STATE, SlideState);
		VerticalFSMManager.AddState(StateID.DIE_STATE, DieState);

		FSMTransition RunToJump = new FSMTransition(StateID.JUMP_STATE,new FSMTransition.Condition(JumpCondition));
		FSMTransition RunToSlide = new FSMTransition(StateID.SLIDE_STATE,new FSMTransition.Condition(SlideCondition));
		RunState.AddFSMTransition(RunToJump);
		RunState.AddFSMTransition(RunToSlide);

		FSMTransition JumpToRun = new FSMTransition(StateID.RUN_STATE,new FSMTransition.Condition(JumpToRunCondition));
		FSMTransition JumpToSlide = new FSMTransition(StateID.SLIDE_STATE,new FSMTransition.Condition(WillSlideCondition));
		JumpState.AddFSMTransition(JumpToRun);
		JumpState.AddFSMTransition(JumpToSlide);

		FSMTransition SlideToRun = new FSMTransition(StateID.RUN_STATE,new FSMTransition.Condition(SlideToRunCondition));
		FSMTransition SlideToJump = new FSMTransition(StateID.JUMP_STATE,new FSMTransition.Condition(WillJumpConsdition));
		SlideState.AddFSMTransition(SlideToRun);
		SlideState.AddFSMTransition(SlideToJump);

		// Each of run, jump and slide gets its own transition object with the same DieCondition,
		// so death can interrupt any of them.
		FSMTransition RunToDie = new FSMTransition(StateID.DIE_STATE,new FSMTransition.Condition(DieCondition));
		FSMTransition JumpToDie = new FSMTransition(StateID.DIE_STATE,new FSMTransition.Condition(DieCondition));
		FSMTransition SlideToDie = new FSMTransition(StateID.DIE_STATE,new FSMTransition.Condition(DieCondition));
		RunState.AddFSMTransition(RunToDie);
		JumpState.AddFSMTransition(JumpToDie);
		SlideState.AddFSMTransition(SlideToDie);

		// DIE is left only through ReviveCondition.
		FSMTransition DieToRun = new FSMTransition(StateID.RUN_STATE,new FSMTransition.Condition(ReviveCondition));
		DieState.AddFSMTransition(DieToRun);
	}
	
	//状态机配置
	private void MiddleIn()
	{
		// Zeroing the SmoothDamp velocity stops leftover lateral speed from the previous lane
		// change from feeding into the next one.
		horizontalMove = Vector3.zero;
		CommondValue = 0;
		// A queued second swipe becomes the live command here, so RightCondition or LeftCondition
		// fires next and the runner continues on to the far lane.
		if (CommondValuePlus > 0)
		{
			CommondValue = 1;
		}
		else if (CommondValuePlus < 0)
		{
			CommondValue = -1;
		}
	}
	private void MiddleTick(float dt)
	{
		// Pins x to exactly 0, removing the ±0.02 left by the approach targets, which the arrival
		// test accepts within 0.05.
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
	}
	private void MiddleOut()
	{
		// Clears any queued swipe once the middle is left, so it cannot carry over into a later
		// arrival.
		CommondValuePlus = 0;
		if (!PlayerCore.isBeCatched)
		{
			if (IsGrounded())
			{
				// Leaving a lane on the ground gives a small hop, 0.3 units high by
				// CalculateJumpVerticalSpeed; being caught suppresses it.
				verticalSpeed = CalculateJumpVerticalSpeed (0.3f);
			}
		}
	}
	private bool LeftCondition()
	{
		if (CommondValue < 0)
		{
			return true;
		}
		return false;
	}
	private bool RightCondition()
	{
		if (CommondValue > 0)
		{
			return true;
		}
		return false;
	}
	private void RightIn()
	{
		horizontalMove = Vector3.zero;
		CommondValue = 0;
		Debug.Log ("RightIn");
	}
	private void RightTick(float dt)
	{
		// The -x rest lane; the position is pinned each frame, as in MiddleTick.
		transform.position = new Vector3 (-2.22f, transform.position.y, transform.position.z);
	}
	private void RightOut()
	{
		if (!PlayerCore.isBeCatched)
		{
			if (!jumping && !Sliding && !PlayerCore.isTitan)
			{
				// Leaving the -x lane moves toward +x, the same direction as MiddleToLeftIn, so it
				// uses the same "Left" trigger; the trigger is skipped in the air, while sliding
				// and in giant form.
				roleAnimator.SetTrigger ("Left");
			}
			if (IsGrounded())
			{
				verticalSpeed = CalculateJumpVerticalSpeed (0.3f);
			}
		}
		Debug.Log ("RightOut");
	}
	/// <summary>
	/// In the -x lane only a LEFT command (negative) starts the move back to the middle.
	/// </summary>
	private bool RightToMiddleCondition()
	{
		if (CommondValue < 0)
		{
			return true;
		}
		return false;
	}
	private void LeftIn()
	{
		horizontalMove = Vector3.zero;
		CommondValue = 0;
		Debug.Log ("LeftIn");
	}
	private void LeftTick(float dt)
	{
		// The +x rest lane, pinned each frame.
		transform.position = new Vector3 (2.22f, transform.position.y, transform.position.z);
	}
	private void LeftOut()
	{
		if (!PlayerCore.isBeCatched)
		{
			if (!jumping && !Sliding && !PlayerCore.isTitan)
			{
				roleAnimator.SetTrigger("Right");
			}
			if (IsGrounded())
			{
				verticalSpeed = CalculateJumpVerticalSpeed (0.3f);
			}
		}
	}
	/// <summary>
	/// In the +x lane only a RIGHT command (positive) starts the move back to the middle.
	/// </summary>
	private bool LeftToMiddleCondition()
	{
		if (CommondValue > 0)
		{
			return true;
		}
		return false;
	}
	private void MiddleToLeftIn()
	{
		Debug.Log ("MiddleToLeftIn");
		// The turn animation plays only on foot and running; jump and slide poses keep their own
		// animation, and giant form uses a different animator.
		if (!jumping && !Sliding && !PlayerCore.isTitan)
		{
			roleAnimator.SetTrigger ("Left");
		}
	}
	private void MiddleToLeftTick(float dt)
	{
		// Eases toward x = 2.22 with a 0.22 s smoothing time and writes the lateral velocity into
		// horizontalMove.
		transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (2.22f, transform.position.y, transform.position.z),ref horizontalMove,0.22f);
	}
	private void MiddleToLeftOut()
	{
		Debug.Log ("MiddleToLeftOut");
	}
	private bool ReachLeftCondition()
	{
		// SmoothDamp only approaches 2.22 asymptotically, so arrival is accepted 0.12 short;
		// LeftTick then snaps x to 2.22.
		if (transform.position.x >= 2.1000001f)
		{
			return true;
		}
		return false;
	}
	private bool InterruptLeftCondition()
	{
		// The opposite command is checked first, then a side hit, then a tunnel interrupt; each
		// flag is consumed when it fires.
		if (CommondValue > 0)
		{
			return true;
		}
		if (bIsHitLeft)
		{
			bIsHitLeft = false;
			// Overwrites the -1 left over from the original LEFT command; otherwise
			// interruptLeftMiddleCondition would see it at once and send the runner straight back
			// toward the obstacle.
			CommondValue = 1;
			return true;
		}
		if (bIsInterruptLeft)
		{
			bIsInterruptLeft = false;
			CommondValue = 1;
			return true;
		}
		return false;
	}
	private void MiddleToRightIn()
	{
		if (!jumping && !Sliding && !PlayerCore.isTitan)
		{
			roleAnimator.SetTrigger ("Right");
		}
	}
	private void MiddleToRightTick(float dt)
	{
		// Mirror of MiddleToLeftTick, easing toward x = -2.22.
		transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (-2.22f, transform.position.y, transform.position.z),ref horizontalMove,0.22f);
	}
	private void MiddleToRightOut()
	{
		Debug.Log ("MiddleToRightOut");
	}
	private bool ReachRightCondition()
	{
		// Arrival is accepted at -2.1, 0.12 before the target, and RightTick then snaps x to
		// -2.22.
		if (transform.position.x <= -2.1000001f)
		{
			return true;
		}
		return false;
	}
	private bool interruptRightCondition()
	{
		if (CommondValue < 0)
		{
			return true;
		}
		if (bIsHitRight)
		{
			bIsHitRight = false;
			// Set to +1 for the same reason as in InterruptLeftCondition: it keeps
			// interruptRightMiddleCondition from reversing the bounce again.
			CommondValue = -1;
			return true;
		}
		if (bIsInterruptRight)
		{
			bIsInterruptRight = false;
			CommondValue = -1;
			return true;
		}
		return false;
	}
	private void LeftToMiddleIn()
	{
		Debug.Log ("LeftToMiddleIn");
	}
	private void LeftToMiddleTick(float dt)
	{
		// Aims at -0.02, just past 0 in the direction of travel, so the smooth approach reaches
		// the |x| ≤ 0.05 band in finite time instead of creeping toward it.
		transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (-0.02f, transform.position.y, transform.position.z),ref horizontalMove,0.22f);
	}
	private void LeftToMiddleOut()
	{
		Debug.Log ("LeftToMiddleOut");
	}
	private bool LeftReachMiddleCondition()
	{
		if (Mathf.Abs(transform.position.x) <= 0.05f)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns the return from +x back toward +x on a LEFT command, or on an obstacle met at smaller
	/// x, which is the direction of travel; tunnel interrupts are not checked here.
	/// </summary>
	private bool interruptLeftMiddleCondition()
	{
		if (CommondValue < 0)
		{
			return true;
		}
		if (bIsHitRight)
		{
			bIsHitRight = false;
			// Set to -1 so InterruptLeftCondition, which looks for a positive value, does not
			// bounce the runner back again at once.
			CommondValue = -1;
			return true;
		}
		return false;
	}
	private void RightToMiddleIn()
	{
	}
	private void RightToMiddleTick(float dt)
	{
		// Aims at 0.02, just past 0 when moving from -x, for the same finite-time arrival.
		transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (0.02f, transform.position.y, transform.position.z),ref horizontalMove,0.22f);
	}
	private void RightToMiddleOut()
	{
		Debug.Log ("RightToMiddleOut");
	}
	private bool RightReachMiddleCondition()
	{
		if (Mathf.Abs(transform.position.x) <= 0.05f)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Mirror of interruptLeftMiddleCondition for the return from -x.
	/// </summary>
	private bool interruptRightMiddleCondition()
	{
		if (CommondValue > 0)
		{
			return true;
		}
		if (bIsHitLeft)
		{
			bIsHitLeft = false;
			CommondValue = 1;
			return true;
		}
		return false;
	}
	/// <summary>
	/// PlayerCore.isAttacking is set by a successful TAP and cleared in AfterAttackOut.
	/// </summary>
	private bool AttackEnterCondition()
	{
		if (PlayerCore.isAttacking)
		{
			return true;
		}
		return false;
	}
	private void PreAttackIn()
	{
		Debug.Log ("PreAttackIn");
		// Gravity is switched off so the scripted arc in PreAttackTick fully controls the height.
		PlayerCore.Instance.EnableGravity (false);
		Camera.main.GetComponent<FocusLookAt> ().OriginRotation = Camera.main.transform.rotation;
		Camera.main.GetComponent<FocusLookAt> ().RotationTime =  10.0f;
		Camera.main.GetComponent<SmoothFollow> ().isUsingFixed = false;
		Camera.main.GetComponent<SmoothFollow> ().isNeedLookAt = true;
		Camera.main.GetComponent<SmoothFollow> ().LengthDamping = 4.0f;
		LineRenderer leftLine = LeftLineBorn.GetComponent<LineRenderer>();
		LineRenderer rightLine = RightLineBorn.GetComponent<LineRenderer>();
		leftLine.enabled = true;
		rightLine.enabled = true;
		leftLine.SetWidth (0.04f, 0.03f);
		rightLine.SetWidth (0.04f, 0.03f);
		leftLine.SetVertexCount(verticesNum);
		rightLine.SetVertexCount(verticesNum);
		// Points are given in each origin's local space, so the neck position is converted with
		// InverseTransformPoint before interpolating.
		leftLine.useWorldSpace = false;
		rightLine.useWorldSpace = false;
		int i=0;
		Vector3 tempNeckLeft = LeftLineBorn.transform.InverseTransformPoint (titanNeckTransform.position);
		Vector3 tempNeckright = RightLineBorn.transform.InverseTransformPoint(titanNeckTransform.position);
		for (;i < verticesNum; ++i)
		{
			leftLine.SetPosition(i,Vector3.Slerp(LeftLineBorn.transform.localPosition,tempNeckLeft,0.04f * i));
			rightLine.SetPosition(i,Vector3.Slerp(RightLineBorn.transform.localPosition,tempNeckright,0.04f * i));
		}
		roleAnimator.SetTrigger ("PreAttack");
		// Aim point 2 units below and 0.25 toward -z from the neck.
		Vector3 titanNeck = titanNeckTransform.position + new Vector3 (0, -2.0f, -0.25f);
		// The arc center is the midpoint lowered by 10. Example: runner at (0,0,0) and aim at
		// (0,8,-20) give a midpoint of (0,4,-10) and a center of (0,-6,-10), with relative ends of
		// (0,6,10) and (0,14,-10).
		centerPosition = (transform.position + titanNeck) * 0.5f;
		centerPosition -= new Vector3 (0, 10.0f, 0);
		leftCenterPosition = transform.position - centerPosition;
		rightCenterPosition = titanNeck - centerPosition;
		StartPreAttackTime = Time.time;
		// Slow motion for the approach; PreAttackOut lowers it to 0.3, AttackOut raises it to 0.5
		// and AfterAttackOut restores 1.0.
		Time.timeScale = 0.4f;
	}
	private void PreAttackTick(float dt)
	{
		Vector3 tempNeckLeft = LeftLineBorn.transform.InverseTransformPoint (titanNeckTransform.position);
		Vector3 tempNeckright = RightLineBorn.transform.InverseTransformPoint(titanNeckTransform.position);
		// Both lines are redrawn every frame because the runner and the giant keep moving.
		for (int i=0; i< verticesNum; ++i)
		{
			LeftLineBorn.GetComponent<LineRenderer>().SetPosition(i,Vector3.Slerp(LeftLineBorn.transform.localPosition, tempNeckLeft,0.04f * i));
			RightLineBorn.GetComponent<LineRenderer>().SetPosition(i,Vector3.Slerp(RightLineBorn.transform.localPosition,tempNeckright,0.04f * i));
		}
		// Time.time is scaled, so the 0.5 s of game time is 1.25 s of real time at a time scale of
		// 0.4. Vector3.Slerp clamps t at 1, so after that the runner holds at the aim point until
		// AttackCondition fires.
		float fracComplete = (Time.time - StartPreAttackTime) / 0.5f;
		transform.position = Vector3.Slerp (leftCenterPosition, rightCenterPosition, fracComplete);
		transform.position += centerPosition;
	}
	private void PreAttackOut()
	{
		Camera.main.GetComponent<SmoothFollow> ().LengthDamping = 2.0f;
		mainLogic.DeColoringScene (true);
		Time.timeScale = 0.3f;
	}
	/// <summary>
	/// PlayerCore.isHitTitan is cleared in AttackIn, so each hit advances the machine only once.
	/// </summary>
	private bool AttackCondition()
	{
		if (PlayerCore.isHitTitan)
		{
			return true;
		}
		return false;
	}
	private void AttackIn()
	{
		// Hands the camera from follow mode to FocusLookAt, orbiting the runner at 720 while the
		// kill plays.
		Camera.main.GetComponent<SmoothFollow>().enabled = false;
		Camera.main.GetComponent<FocusLookAt> ().focusTarget = transform;
		Camera.main.GetComponent<FocusLookAt> ().RotateSpeed = 720.0f;
		Camera.main.GetComponent<FocusLookAt> ().isReduction = false;
		Camera.main.GetComponent<FocusLookAt> ().enabled = true;
		roleAnimator.SetTrigger ("Attack");
		PlayerCore.isHitTitan = false;
		SoundManager.Instance.PlaySound ("Kill",false,false);
		LineRenderer leftLine = LeftLineBorn.GetComponent<LineRenderer>();
		LineRenderer rightLine = RightLineBorn.GetComponent<LineRenderer>();
		leftLine.enabled = false;
		rightLine.enabled = false;
	}
	private void AttackTick(float dt)
	{
		// Keeps x but locks the runner 1 unit below and 0.8 toward +z from the neck as the giant
		// moves.
		transform.position = new Vector3 (transform.position.x, titanNeckTransform.position.y - 1, titanNeckTransform.position.z + 0.8f);
	}
	private void AttackOut()
	{
		// Undoes AttackIn: slows the orbit, lets FocusLookAt return (isReduction) from this
		// moment, and restores the near follow camera with gravity back on.
		Camera.main.GetComponent<FocusLookAt> ().RotateSpeed = 10.0f;
		Camera.main.GetComponent<FocusLookAt> ().isReduction = true;
		Camera.main.GetComponent<FocusLookAt> ().rotationStartTime = Time.time;
		Camera.main.GetComponent<SmoothFollow>().distance = PlayerCore.NearCameraDistance;
		Camera.main.GetComponent<SmoothFollow>().height = 3.0f;
		Camera.main.GetComponent<SmoothFollow> ().enabled = true;
		PlayerCore.Instance.ReviveUndead (2.0f, false);
		PlayerCore.Instance.EnableGravity (true);
		Time.timeScale = 0.5f;
	}
	/// <summary>
	/// PlayerCore.isAttackOver is set elsewhere and reset in AfterAttackOut.
	/// </summary>
	private bool AfterAttackCondition()
	{
		if (PlayerCore.isAttackOver)
		{
			return true;
		}
		return false;
	}
	private void AfterAttackIn()
	{
		roleAnimator.SetTrigger ("AfterAttack");
	}
	private void AfterAttackTick(float dt)
	{
	}
	private void AfterAttackOut()
	{
		// Resets every attack flag and camera mode that PreAttackIn and AttackIn changed; clearing
		// isAttacking lets a later tap start a new attack.
		PlayerCore.isAttackOver = false;
		roleAnimator.SetTrigger ("AttackFinished");
		Time.timeScale = 1.0f;
		PlayerCore.Instance.ShowCoinReward ();
		mainLogic.DeColoringScene (false);
		PlayerCore.isAttacking = false;
		Camera.main.GetComponent<SmoothFollow> ().isUsingFixed = true;
		Camera.main.GetComponent<FocusLookAt> ().RotationTime = 1.0f;
		Camera.main.GetComponent<SmoothFollow> ().isNeedLookAt = false;
		PlayerCore.Instance.ReviveUndead (2.0f, true);
	}
	private bool FinishedMiddleAttackCondition()
	{
		// Waits for ground contact so the landing x decides the lane, using the bands described in
		// Awake.
		if (IsGrounded())
		{
			if (Mathf.Abs (transform.position.x) <= 1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private bool FinishedLeftAttackCondition()
	{
		if (IsGrounded())
		{
			if (transform.position.x > 1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private bool FinishedRightAttackCondition()
	{
		if (IsGrounded())
		{
			if (transform.position.x < -1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private void BeCatchedIn()
	{
		Debug.Log ("BeCatchedIn");
		// Gravity, vertical speed and lateral velocity are all zeroed so the caught animation
		// controls the pose.
		PlayerCore.Instance.EnableGravity (false);
		verticalSpeed = 0.0f;
		horizontalMove = Vector3.zero;
		Camera.main.GetComponent<SmoothFollow> ().isUsingFixed = false;
		roleAnimator.SetTrigger ("BeEat");
	}
	private void BeCatchedTick(float dt)
	{
	}
	private void BeCatchedOut()
	{
		// Cleared on the way out so beCatchedCondition does not re-enter the caught state after
		// the raid.
		PlayerCore.isBeCatched = false;
	}
	private bool beCatchedCondition()
	{
		if (PlayerCore.isBeCatched)
		{
			return true;
		}
		return false;
	}
	private void RaidIn()
	{
		// SetToucher re-registers the touch callback and also looks up mainLogic.
		SetToucher ();
		roleAnimator.SetTrigger ("Raid");
		PlayerCore.Instance.ReviveUndead (2.0f, false);
	}
	private void RaidTick(float dt)
	{
		// Eases the rotation back to identity at a rate of deltaTime × 2 per frame, undoing any
		// tilt from the catch.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.identity, Time.deltaTime * 2.0f);
	}
	private void RaidOut()
	{
		Camera.main.GetComponent<SmoothFollow>().isUsingFixed = true;
		PlayerCore.Instance.ReviveUndead (2.0f, true);
	}
	/// <summary>
	/// PlayerCore.bIsRaid is cleared by CheckLanding, which then lets one of the raid-end
	/// conditions pick a lane.
	/// </summary>
	private bool RaidCondition()
	{
		if (PlayerCore.bIsRaid)
		{
			return true;
		}
		return false;
	}
	private bool RaidEndMiddleCondition()
	{
		if (PlayerCore.bIsRaid == false)
		{
			if (Mathf.Abs(transform.position.x) <= 1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private bool RaidEndLeftCondition()
	{
		if (PlayerCore.bIsRaid == false)
		{
			if (transform.position.x > 1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private bool RaidEndRightCondition()
	{
		if (PlayerCore.bIsRaid == false)
		{
			if (transform.position.x < -1.0f)
			{
				return true;
			}
		}
		return false;
	}
	private void RunIn()
	{
		// RUN state lets TouchCommandProcess accept both UP and DOWN swipes again.
		PlayerCore.ActionState = PlayerState.RUN;
		// Consumes the vertical command so JumpCondition or SlideCondition cannot fire again on
		// the same swipe.
		YAxisCommond = 0;
		// RunOut cleared it; a revive comes back here without a landing to set it.
		Running = true;
	}
	
	private void RunTick(float dt)
	{
	}
	
	private void RunOut()
	{
		// Cleared so JumpToRunCondition and SlideToRunCondition wait for a fresh landing or slide
		// end.
		Running = false;
	}
	
	private bool JumpCondition()
	{
		// Needs ground contact; an UP swipe given in the air stays pending and fires on the first
		// grounded frame.
		if (YAxisCommond == 1 && IsGrounded())
		{
			roleAnimator.SetTrigger("JumpUp");
			return true;
		}
		return false;
	}
	
	private bool SlideCondition()
	{
		// No ground check, so a DOWN swipe during a lane hop starts a slide at once.
		if (YAxisCommond == -1)
		{
			roleAnimator.SetTrigger ("Slide");
			return true;
		}
		return false;
	}
	
	private void JumpIn()
	{
		Debug.Log ("JumpIn: Running:" + Running + "YAxisCommond:" + YAxisCommond);
		// Opens the launch window: ApplyJumping launches only on a grounded frame within
		// jumpTimeout (0.15 s) of this time.
		lastJumpButtonTime = Time.time;
		// PlayerCore.currentSex is set from the role table in WearCloth; 0 selects the male jump
		// sound.
		if (PlayerCore.currentSex == 0)
		{
			SoundManager.Instance.PlaySound ("MaleJump",false,true);
		}
		else
		{
			SoundManager.Instance.PlaySound ("FemaleJump",false,true);
		}
	}

	private void JumpTick(float dt)
	{
		// The launch itself happens here, not in JumpIn, so it waits for ground contact within the
		// window.
		ApplyJumping ();
	}
	
	private void JumpOut()
	{
		Debug.Log ("JumpOut: Running:" + Running + "YAxisCommond:" + YAxisCommond);
	}
	
	private bool JumpToRunCondition()
	{
		// Running is set by DidLand after a plain jump, or by StartFly.
		if (Running)
		{
			roleAnimator.SetTrigger("JumpLand");
			return true;
		}
		return false;
	}
	
	private bool WillSlideCondition()
	{
		// A DOWN swipe during a jump takes effect only after landing clears jumping; until then
		// ApplyGravity uses it as a fast fall.
		if (YAxisCommond == -1 && jumping == false)
		{
			roleAnimator.SetTrigger ("WillSlide");
			return true;
		}
		return false;
	}
	
	private void SlideIn()
	{
		Debug.Log ("SlideIn: Running:" + Running + "YAxisCommond:" + YAxisCommond);
		Sliding = true;
		// Shrinks the capsule to 0.8 high with its center at 0.4, so the bottom stays at y = 0, as
		// with the standing 2.2 capsule centered at 1.1.
		gameObject.GetComponent<CharacterController>().height = 0.8f;
		gameObject.GetComponent<CharacterController>().radius = 0.6f;
		gameObject.GetComponent<CharacterController> ().center = new Vector3 (0, 0.4f, 0);
		PlayerCore.ActionState = PlayerState.SLIDE;
		// Slide length shrinks by 1/40 per difficulty point and is clamped at zero. Example:
		// SlideTime 0.6 with difficultSpeedPlus 10 gives 0.6·0.75 = 0.45 s; at 40 or more it is 0.
		float tempTime = (SlideTime * (1 - SceneCore.difficultSpeedPlus / 40) > 0)? SlideTime * (1 - SceneCore.difficultSpeedPlus / 40): 0;
		// Scheduled by name; WillJumpConsdition cancels it if the slide turns into a jump.
		Invoke ("SlideFinished", tempTime);
		SoundManager.Instance.PlaySound ("Slide",false,true);
	}
	
	private void SlideTick(float dt)
	{
	}
	
	private void SlideOut()
	{
		Debug.Log ("SlideOut: Running:" + Running + "YAxisCommond:" + YAxisCommond);
	}
	
	private bool SlideToRunCondition()
	{
		// Running is set by SlideFinished when the DOWN command is still in place.
		if (Running)
		{
			roleAnimator.SetTrigger("SlideEnd");
			return true;
		}
		return false;
	}
	
	private bool WillJumpConsdition()
	{
		if (YAxisCommond == 1)
		{
			// Turning a slide into a jump must cancel the pending SlideFinished and restore the
			// standing capsule at once, since SlideFinished will no longer do it.
			CancelInvoke("SlideFinished");
			if (gameObject != null)
			{
				gameObject.GetComponent<CharacterController>().height = 2.2f;
				gameObject.GetComponent<CharacterController>().radius = 0.48f;
				gameObject.GetComponent<CharacterController> ().center = new Vector3 (0, 1.1f, 0);
			}
			Sliding = false;
			roleAnimator.SetTrigger ("WillJump");
			return true;
		}
		return false;
	}
	
	private void DieIn()
	{
		Debug.Log ("DieIn: Running:" + Running + "YAxisCommond:" + YAxisCommond);
		PlayerCore.ActionState = PlayerState.DIE;
		// Stops forward motion; ModifySpeed was started by name in StartAcceleration, which is
		// what lets it be stopped by name here.
		PlayerCore.RoleSpeed = 0;
		StopCoroutine ("ModifySpeed");
		Camera.main.GetComponent<MotionBlur> ().enabled = false;
		// Restores the standing capsule if death interrupts a slide.
		if (Sliding)
		{
			SlideFinished();
		}
		// Saved so ReviveProcess can put the camera back to this rotation.
		PlayerCore.ReviveCameraQuater = Camera.main.transform.rotation;
		Camera.main.GetComponent<SmoothFollow> ().isNeedLookAt = true;
		PlayerCore.Instance.PlayerDead ();
		if (GameManager.Instance.isGuideMode())
		{
			GuideManager.Instance.HideGuidePlayer (GuideManager.Instance.currentStep);
		}
		// Drops pending lane commands so none of them fires after revive.
		CommondValue = 0;
		CommondValuePlus = 0;
	}
	
	private void DieTick(float dt)
	{
	}
	
	private void DieOut()
	{
		Debug.Log ("DieOut: Running:" + Running + "YAxisCommond:" + YAxisCommond);
		// Cleared so ReviveCondition stays false until the next ReviveProcess.
		Revived = false;
		// A side hit that killed the runner does not bounce the first lane change after revive.
		bIsHitLeft = false;
		bIsHitRight = false;
	}
	
	private bool DieCondition()
	{
		if (Deading)
		{
			// Ends the jump or slide animation before the death animation, so the animator leaves
			// that pose.
			if (jumping)
			{
				roleAnimator.SetTrigger("JumpLand");
			}
			else if (Sliding)
			{
				roleAnimator.SetTrigger("SlideEnd");
			}
			return true;
		}
		return false;
	}
	
	private bool ReviveCondition()
	{
		if (Revived)
		{
			return true;
		}
		return false;
	}
	
	// Use this for initialization
	void Start () {
		// The "ailun" child is the on-foot model; its local pose is saved here and put back after
		// every Move in Update.
		ChildMesh = transform.FindChild ("ailun").gameObject;
		originPos = ChildMesh.transform.localPosition;
		originRot = ChildMesh.transform.localRotation;
		roleAnimator = gameObject.transform.FindChild ("ailun").GetComponent<Animator>();
		// The "R501" child holds the giant-form animator, whose RunSpeed Update uses while isTitan
		// is true.
		titanRoleAnimator = gameObject.transform.FindChild ("R501").GetComponent<Animator>();
		PlayerCore.isBeCatched = false;
		// The start states are set here and Running is set directly, so no landing is needed
		// before the first jump or slide is allowed.
		HorizontalFSMManager.InitStartState (StateID.MIDDLE_STATE);
		VerticalFSMManager.InitStartState (StateID.RUN_STATE);
		Running = true;
		// Characters start fully visible (_Disappear 1) and not undead (_Undead 0).
		foreach(Material met in CharacterMatterials)
		{
			met.SetFloat("_Disappear",1.0f);
			met.SetFloat("_Undead",0.0f);
		}
		BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Disappear",1.0f);
		BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Undead",0.0f);
	}

	public void WearCloth()
	{
		SkinnedMeshRenderer tempBodySkin = BodySkin.GetComponent<SkinnedMeshRenderer>();
		JaldeLio.Table.Tab_RoleConfig nowRoleTable = JaldeLio.Table.TableManager.GetRoleConfigByID (PlayerMyself.GetMe ().currentRoleID);
		// Of the avatars listed in the role data, only the current role's model and its extra
		// piece stay active under "ailun"; all others are hidden. The string "null" marks an entry
		// with no object.
		foreach (Game.DataModule.RoleData roleData in PlayerMyself.GetMe().RoleDataList)
		{
			if (roleData.avatar_3dName == "null")
			{
				continue;
			}
			else if (roleData.avatar_3dName == nowRoleTable.Avatar3d)
			{
				transform.FindChild ("ailun/" + roleData.avatar_3dName).gameObject.SetActive (true);
				if (roleData.extra_wearing != "null")
				{
					transform.FindChild ("ailun/" + roleData.extra_wearing).gameObject.SetActive (true);
				}
			}
			else
			{
				transform.FindChild ("ailun/" + roleData.avatar_3dName).gameObject.SetActive (false);
				if (roleData.extra_wearing != "null")
				{
					transform.FindChild ("ailun/" + roleData.extra_wearing).gameObject.SetActive (false);
				}
			}
		}
		// The cloth choice is an index into the role's cloth list; its table row supplies the body
		// texture and the cloth bonus rate.
		int selectClothID =  nowRoleTable.GetClothbyIndex(PlayerMyself.GetMe ().currentClothID);
		JaldeLio.Table.Tab_ClothesConfig nowClothTable = JaldeLio.Table.TableManager.GetClothesConfigByID (selectClothID);
		string clothName = nowClothTable.Cloth3d;
		tempBodySkin.material.mainTexture = ResourceManager.Instance.LoadTextureObject (ResourceManager.ResourcePath.Clothes, clothName);
		PlayerCore.currentSex = nowRoleTable.SexId;
		PlayerCore.ClothPlusRate = nowClothTable.PropRate;
		JaldeLio.Table.Tab_EquipConfig nowEquipTable = JaldeLio.Table.TableManager.GetEquipConfigByID (PlayerMyself.GetMe ().currentEquipID);
		// Equipment is shown or hidden in the same way, and the current equipment sets the coin
		// reward for a kill.
		foreach (Game.DataModule.EquipData equipData in PlayerMyself.GetMe().EquipDataList)
		{
			if (equipData.equipEntiry_Name == "null")
			{
				continue;
			}
			else if (equipData.equipEntiry_Name == nowEquipTable.Equip3d)
			{
				transform.FindChild ("ailun/" + equipData.equipEntiry_Name).gameObject.SetActive (true);
			}
			else
			{
				transform.FindChild ("ailun/" + equipData.equipEntiry_Name).gameObject.SetActive(false);
			}
		}
		PlayerCore.KillTitanCoin = nowEquipTable.KillCoin;
	}

	public void StartRun()
	{
		roleAnimator.SetTrigger ("Run");
	}

	public void SetToucher()
	{
		// mainLogic is assigned only here and in DisableToucher, and PreAttackOut, AfterAttackOut
		// and ReviveProcess use it, so one of these two must have run before those.
		mainLogic = GameObject.Find ("MainLogic").GetComponent<MainLogic> ();
		GameObject runningController = mainLogic.getController("RunningController");
		TouchCommand touchCommand = runningController.GetComponentInChildren<TouchCommand> ();
		touchCommand.inputCommondFun = TouchCommandProcess;
		touchCommand.isEnableControl = true;
	}

	public void DisableToucher()
	{
		mainLogic = GameObject.Find ("MainLogic").GetComponent<MainLogic> ();
		GameObject runningController = mainLogic.getController("RunningController");
		TouchCommand touchCommand = runningController.GetComponentInChildren<TouchCommand> ();
		touchCommand.isEnableControl = false;
	}

	// Update is called once per frame
	void Update () {
		// Gravity runs before the state ticks so that a launch speed set by ApplyJumping in
		// JumpTick is not zeroed in the same frame by the grounded check.
		ApplyGravity ();
		ApplyFly ();

		HorizontalFSMManager.Tick (Time.deltaTime);
		VerticalFSMManager.Tick (Time.deltaTime);

		Vector3 movement = Vector3.zero;
		if (PlayerCore.isTitan)
		{
			// Forward speed along -z is the animator's RunSpeed times PlayerCore.RoleSpeed; for
			// example, RunSpeed 1 and RoleSpeed 10 give 10 units per second.
			movement = new Vector3 (0, verticalSpeed, -titanRoleAnimator.GetFloat ("RunSpeed") * PlayerCore.RoleSpeed ) + horizontalMove;
		}
		else
		{
			movement = new Vector3 (0,verticalSpeed, -roleAnimator.GetFloat ("RunSpeed") * PlayerCore.RoleSpeed ) + horizontalMove;
		}
		// Converts velocity into this frame's displacement.
		movement *= Time.deltaTime;
		// Move also triggers OnControllerColliderHit and returns the flags that IsGrounded reads
		// on the next frame.
		collisionFlags = gameObject.GetComponent<CharacterController>().Move(movement);
		// Puts the model back to its saved local pose, so whatever moved it during the frame does
		// not shift it away from the controller.
		ChildMesh.transform.localPosition = originPos;
		ChildMesh.transform.localRotation = originRot;
		// Runs after Move so landing uses this frame's contact.
		CheckLanding ();
	}

	//TouchCommand的回调函数
	public void TouchCommandProcess(TouchState touchState)
	{
		switch (touchState)
		{
		case TouchState.LEFT:
			// In guide mode a swipe counts only on its own guide step and not once that step is
			// finished; an accepted swipe restores normal speed and hides the hint.
			if (GameManager.Instance.isGuideMode())
			{
				if (GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.LEFT
				    && GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.TITAN)
				{
					break;
				}
				if (GuideManager.Instance.currentInternalStatus == GuideManager.GuideInternalStatus.FINISH)
				{
					break;
				}
				PlayerCore.Instance.SetNormalSpeedMode();
				if (GuideManager.Instance.currentStep == GuideManager.GUIDE_STEP.LEFT)
				{
					GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.LEFT);
				}
				else if (GuideManager.Instance.currentStep == GuideManager.GUIDE_STEP.TITAN)
				{
					GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.TITAN);
				}
			}
			// Giant form ignores lane swipes.
			if (PlayerCore.isTitan)
			{
				break;
			}
			// A repeat of a still-pending command is queued as CommondValuePlus; any other swipe
			// clears the queue.
			if (CommondValue == -1)
			{
				CommondValuePlus = -1;
			}
			else
			{
				CommondValuePlus = 0;
			}
			CommondValue = -1;
			Debug.Log ("Left Commond" + jumping);
			break;
		case TouchState.RIGHT:
			if (GameManager.Instance.isGuideMode())
			{
				if (GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.RIGHT)
				{
					break;
				}
				if (GuideManager.Instance.currentInternalStatus == GuideManager.GuideInternalStatus.FINISH)
				{
					break;
				}
				PlayerCore.Instance.SetNormalSpeedMode();
				GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.RIGHT);
			}
			if (PlayerCore.isTitan)
			{
				break;
			}
			if (CommondValue == 1)
			{
				CommondValuePlus = 1;
			}
			else
			{
				CommondValuePlus = 0;
			}
			CommondValue = 1;
			Debug.Log ("Right Commond" + jumping);
			break;
		case TouchState.UP:
			Debug.Log ("PlayerCore.isTitan:" + PlayerCore.isTitan + " " + PlayerCore.ActionState);
			// UP is ignored in giant form and during a jump, so holding or repeating it cannot
			// re-arm a jump in the air.
			if (PlayerCore.isTitan == false && PlayerCore.ActionState != PlayerState.JUMP)
			{
				if (GameManager.Instance.isGuideMode())
				{
					if (GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.JUMP)
					{
						break;
					}
					if (GuideManager.Instance.currentInternalStatus == GuideManager.GuideInternalStatus.FINISH)
					{
						break;
					}
					PlayerCore.Instance.SetNormalSpeedMode();
					GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.JUMP);
				}
				YAxisCommond = 1;
			}
			break;
		case TouchState.DOWN:
			Debug.Log ("PlayerCore.isTitan:" + PlayerCore.isTitan + " " + PlayerCore.ActionState);
			// DOWN is ignored in giant form and during a slide; during a jump it is accepted and
			// causes the fast fall and a slide on landing.
			if (PlayerCore.isTitan == false && PlayerCore.ActionState != PlayerState.SLIDE)
			{
				if (GameManager.Instance.isGuideMode())
				{
					if (GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.SLIDE
					    && GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.FEMALE_TITAN)
					{
						break;
					}
					if (GuideManager.Instance.currentInternalStatus == GuideManager.GuideInternalStatus.FINISH)
					{
						break;
					}
					PlayerCore.Instance.SetNormalSpeedMode();
					if (GuideManager.Instance.currentStep == GuideManager.GUIDE_STEP.SLIDE)
					{
						GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.SLIDE);
					}
					else if (GuideManager.Instance.currentStep == GuideManager.GUIDE_STEP.FEMALE_TITAN)
					{
						GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.FEMALE_TITAN);
					}
				}
				YAxisCommond = -1;
			}
			break;
		case TouchState.TAP:
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Fourth argument is a layer mask: every layer but "Attack Ignore Raycast".
			// The tap counts only on a "Titan" tag, outside an attack, while Running.
			if (Physics.Raycast (ray , out hit, PlayerCore.AttackDistance, ~(1 << LayerMask.NameToLayer ("Attack Ignore Raycast"))) && hit.collider.tag.Equals ("Titan") && PlayerCore.isAttacking == false && Running)
			{
				// Only a giant walking toward the runner (BACK) can be targeted.
				if (hit.transform.gameObject.GetComponent<TitanControl>().CurrentMoveDir != MoveDirection.BACK)
				{
					// Leaving here has the same effect as break, since nothing follows the switch.
					return;
				}
				if (GameManager.Instance.isGuideMode())
				{
					if (GuideManager.Instance.currentStep != GuideManager.GUIDE_STEP.KILL_TITAN)
					{
						break;
					}
					if (GuideManager.Instance.currentInternalStatus == GuideManager.GuideInternalStatus.FINISH)
					{
						break;
					}
					PlayerCore.Instance.SetNormalSpeedMode();
					GuideManager.Instance.HideGuidePlayer(GuideManager.GUIDE_STEP.KILL_TITAN);
				}
				// The target giant's neck is stored for the PreAttack and Attack states;
				// AttackEnterCondition picks up isAttacking on the next tick from a rest lane.
				PlayerCore.isAttacking = true;
				titanTarget = hit.transform.gameObject;
				titanNeckTransform = titanTarget.GetComponent<TitanControl>().NeckTransform;
				titanTarget.GetComponent<TitanControl>().RemoveAimHelp();
			}
			break;
		default:
			break;
		}
	}

	private void ApplyJumping()
	{
		// Within 0.05 s of the last launch nothing happens, because the grounded flags from the
		// launch frame could otherwise launch again.
		if (lastJumpTime + jumpRepeatTime > Time.time)
		{
			return;
		}
		
		if (IsGrounded())
		{
			if (Time.time < lastJumpButtonTime + jumpTimeout)
			{
				// The launch speed is chosen so the jump peaks about jumpHeight above the start.
				verticalSpeed = CalculateJumpVerticalSpeed (jumpHeight);
				DidJump ();
			}
		}
		else if (Time.time < lastJumpButtonTime + jumpTimeout && Sliding)
		{
			// An airborne frame inside the window while still sliding is treated as a landing.
			DidLand();
		}
	}
	
	private void DidJump()
	{
		jumping = true;
		jumpingReachedApex = false;
		lastJumpTime = Time.time;
		lastJumpStartHeight = transform.position.y;
		// Closes the window so this swipe cannot launch a second time.
		lastJumpButtonTime = -10;
		PlayerCore.ActionState = PlayerState.JUMP;
		Debug.Log ("IsJump");
	}
	
	private float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// v = sqrt(2·h·g') with g' = gravity·(1 + difficultSpeedPlus/10), the same value
		// ApplyGravity uses, so the peak height does not depend on difficulty. Example: h 0.5 and
		// gravity 20 give sqrt(20) ≈ 4.47 at difficulty 0, and g' 40 gives sqrt(40) ≈ 6.32 at
		// difficulty 10; both peak at 0.5.
		return Mathf.Sqrt (2.0f * targetJumpHeight * gravity * (1.0f + SceneCore.difficultSpeedPlus / 10));
	}

	private void ApplyGravity()
	{
		// The apex is the first frame of a jump whose vertical speed is no longer positive; it is
		// flagged once per jump.
		if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f) {
			jumpingReachedApex = true;
			DidJumpReachApex ();
		}
		// Ground contact from the previous Move cancels any downward speed.
		if (IsGrounded ()) {
			verticalSpeed = 0.0f;
		} else if (YAxisCommond == -1 && jumping)
		{
			// A DOWN swipe mid-jump pulls the runner down at 4 × gravity, without the difficulty
			// factor, so it drops quickly into the slide.
			verticalSpeed -= gravity * 4 * Time.deltaTime;
		} else {
			verticalSpeed -= gravity *  (1.0f + SceneCore.difficultSpeedPlus / 10) * Time.deltaTime;
		}
	}
	
	private void DidJumpReachApex()
	{
	}

	private bool IsGrounded()
	{
		// Only contact below counts; side or head contact does not ground the runner.
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	private void CheckLanding()
	{
		if (IsGrounded()) {
			// The raid ends the first time the runner touches ground: clearing bIsRaid lets a
			// raid-end condition choose the lane.
			lastGroundedTime = Time.time;
			if (jumping)
			{
				jumping = false;
				DidLand();
			}
			if (PlayerCore.bIsRaid)
			{
				PlayerCore.bIsRaid = false;
				roleAnimator.SetTrigger ("RaidEnd");
			}
		}
	}
	
	private void DidLand()
	{
		// The landing counts as finished only after a plain UP jump; if a DOWN swipe changed the
		// command mid-air, Running stays false and WillSlideCondition takes over.
		if (YAxisCommond == 1)
		{
			Running = true;
		}
		Debug.Log ("IsLand!:" + YAxisCommond);
	}

	private void SlideFinished()
	{
		// Restores the standing capsule: 2.2 high, radius 0.48, center at 1.1.
		if (gameObject != null) {
			gameObject.GetComponent<CharacterController>().height = 2.2f;
			gameObject.GetComponent<CharacterController>().radius = 0.48f;
			gameObject.GetComponent<CharacterController> ().center = new Vector3 (0, 1.1f, 0);
		}
		Sliding = false;
		// The slide counts as finished only while the DOWN command is still in place; after an UP
		// swipe the jump transition has already taken over.
		if (YAxisCommond == -1)
		{
			Running = true;
		}
		Debug.Log ("Sliding Finished:" + YAxisCommond);
	}

	public void StartFly()
	{
		// A jump in progress is marked finished so the vertical machine returns to run during
		// flight.
		if (jumping)
		{
			Running = true;
		}
		roleAnimator.SetTrigger ("Fly");
		Flying = true;
		FlyStartTime = Time.time;
		Camera.main.GetComponent<SmoothFollow> ().isUsingFixed = false;
		// With gravity at 0, ApplyGravity no longer changes verticalSpeed while airborne; ApplyFly
		// sets the height instead.
		gravity = 0;
		SoundManager.Instance.PlaySound ("Fly",true,false);
	}

	private void ApplyFly()
	{
		if (Flying)
		{
			// The interpolation factor is the seconds since StartFly: 0.1 s in, each frame moves a
			// tenth of the way. From 1 s on it clamps at 1, so each frame lands exactly on the
			// target, 0.8 further along -z at PlayerCore.MaxFlyHight.
			transform.position = Vector3.Slerp (transform.position, new Vector3 (transform.position.x, PlayerCore.MaxFlyHight, transform.position.z - 0.8f), Time.time -FlyStartTime);
		}
	}

	public void EndFly()
	{
		// The landing trigger and fixed camera come back 0.3 s after flight control ends.
		Invoke ("FlyLand", 0.3f);
		Flying = false;
		PlayerCore.Instance.EnableGravity (true);
		SoundManager.Instance.StopSound ("Fly");
	}

	private void FlyLand()
	{
		Camera.main.GetComponent<SmoothFollow> ().isUsingFixed = true;
		roleAnimator.SetTrigger ("Land");
	}

	public void StartAcceleration(float time)
	{
		AcceleratorTime = time;
		// Started by name so DieIn can stop it by name.
		StartCoroutine ("ModifySpeed");
		Camera.main.GetComponent<MotionBlur> ().enabled = true;
	}

	IEnumerator ModifySpeed()
	{
		float tempSpeed = PlayerCore.RoleSpeed;
		// Adds 2 every 0.05 s while the speed is still at or below start + boost. Example: start
		// 10 and boost 6 step through 12, 14, 16 and 18, stopping at 18, 2 above the target.
		while (PlayerCore.RoleSpeed <= tempSpeed + PlayerCore.acceleratorSpeedPlus && Deading == false)
		{
			PlayerCore.RoleSpeed += 2;
			yield return new WaitForSeconds (0.05f);
		}
		yield return StartCoroutine (TimeChecker ());
	}

	IEnumerator TimeChecker()
	{
		// Counts down the boost time by frame time; each wait is about one frame, so the boost
		// lasts roughly AcceleratorTime seconds.
		float timeCount = AcceleratorTime;
		while (timeCount > 0)
		{
			timeCount -= Time.deltaTime;
			yield return new WaitForSeconds (Time.deltaTime);
		}
		yield return StartCoroutine (DescreaseSpeed ());
	}

	IEnumerator DescreaseSpeed()
	{
		// Lowers the speed by 2 every 0.05 s until it is no higher than the normal speed plus
		// difficulty; for example, 18 down to 10 steps through 16, 14, 12 and 10. Motion blur is
		// switched off afterwards.
		while (PlayerCore.RoleSpeed > PlayerCore.NormalSpeed + SceneCore.difficultSpeedPlus)
		{
			PlayerCore.RoleSpeed -= 2;
			yield return new WaitForSeconds (0.05f);
		}
		Camera.main.GetComponent<MotionBlur> ().enabled = false;
		yield return null;
	}

	public void StartTitan()
	{
		StartCoroutine (StartTranslate ());
	}

	IEnumerator StartTranslate()
	{
		roleAnimator.SetTrigger ("Translate");
		PlayerCore.Instance.EnableGravity (false);
		// With gravity off, the runner is lifted 0.2 per frame for 8 frames, 1.6 units in total.
		for (int i=0;i!=8;i++)
		{
			transform.position = new Vector3(transform.position.x,transform.position.y + 0.2f, transform.position.z);
			yield return null;
		}
		Translator.SetActive (true);
		Camera.main.GetComponent<FlashEffect> ().enabled =true;
		yield return new WaitForSeconds (0.4f);
		PlayerCore.Instance.EnableGravity (true);
		roleAnimator.SetTrigger ("InverseTrans");
		// The flash ramps from 0 to 11 × 0.25 = 2.75 over 12 frames, hiding the swap to the big
		// body.
		for (int i=0;i!=12;i++)
		{
			Camera.main.GetComponent<FlashEffect> ().FlashAmount = i * 0.25f;
			yield return null;
		}
		smallBody.SetActive (false);
		BigBody.SetActive (true);
		// The giant form is the same object scaled 7×, with the camera raised to 18 and pulled to
		// the far distance.
		gameObject.transform.localScale = new Vector3 (7.0f, 7.0f, 7.0f);
		Camera.main.GetComponent<SmoothFollow> ().height = 18.0f;
		Camera.main.GetComponent<SmoothFollow> ().distance = PlayerCore.FarCameraDistance;
		// The flash then fades from 25 × 0.12 = 3.0 down to 0.12 over 25 frames before the effect
		// is turned off.
		for (int i=25;i!=0;i--)
		{
			Camera.main.GetComponent<FlashEffect> ().FlashAmount = i * 0.12f;
			yield return null;
		}
		Camera.main.GetComponent<FlashEffect> ().enabled =false;
		Translator.SetActive (false);
		yield return null;
	}

	public void TitanPunch(bool bleftPunch)
	{
		if (titanRoleAnimator != null)
		{
			if (bleftPunch)
			{
				titanRoleAnimator.SetTrigger ("Left");
				// Records on the giant model which side the punch comes from before starting it.
				transform.FindChild ("R501").GetComponent<TargetControl> ().isFromLeft = true;
			}
			else
			{
				titanRoleAnimator.SetTrigger ("Right");
				transform.FindChild ("R501").GetComponent<TargetControl> ().isFromLeft = false;
			}
		}
		// The punch start is flagged even when there is no giant animator to play it.
		transform.FindChild ("R501").GetComponent<TargetControl> ().isStartPunch = true;
	}

	public void HitTitan()
	{

	}

	IEnumerator TitanView(float Dis)
	{
		yield return null;
	}

	public void EndTitan()
	{
		StartCoroutine (InverseTranslate ());
	}

	IEnumerator InverseTranslate()
	{
		// Undoes StartTranslate in a single frame: near camera, small body, scale 1, and giant
		// mode off.
		Camera.main.GetComponent<SmoothFollow> ().height = 3.0f;
		Camera.main.GetComponent<SmoothFollow> ().distance = PlayerCore.NearCameraDistance;
		BigBody.SetActive (false);
		gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		smallBody.SetActive (true);
		roleAnimator.SetTrigger ("Run");
		PlayerCore.isTitan = false;
		PlayerCore.Instance.ReviveUndead (1.0f, true);
		yield return null;
	}

	public void ReviveProcess()
	{
		Debug.Log ("ReviveProcess");
		roleAnimator.SetTrigger ("Revive");
		// Restores the base speed that DieIn zeroed, including the difficulty bonus.
		PlayerCore.RoleSpeed = PlayerCore.NormalSpeed + SceneCore.difficultSpeedPlus;
		// Clearing Deading stops DieCondition from firing again right after revive.
		Deading = false;
		Camera.main.transform.rotation = PlayerCore.ReviveCameraQuater;
		Camera.main.GetComponent<SmoothFollow> ().isNeedLookAt = false;
		if (!GameManager.Instance.isGuideMode())
		{
			PlayerCore.Instance.ReviveUndead (1.0f, true);
			// Outside guide mode the runner restarts in the middle lane just above the ground, and
			// the obstacles around it are cleared.
			transform.position = new Vector3(0,0.1f, transform.position.z);
			PlayerCore.currentState = PlayerBaseState.MIDDLE;
			mainLogic.ClearObstacle(38.0f);
		}
		else
		{
			// In guide mode the lane is kept and the runner is moved 46 units toward +z, the
			// opposite of the running direction.
			transform.position = new Vector3 (transform.position.x,0.1f,transform.position.z + 46.0f);
		}
		// Set last so ReviveCondition sees a fully restored runner.
		Revived = true;
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		GameObject targetObject = hit.collider.gameObject;
		if (PlayerCore.isTitan == false)
		{
			// Each contact on foot sets the camera height by the tag it touched: 5 for HighView, 2
			// for Tunnel, 8 for StandPlane, 3 otherwise.
			if (targetObject.tag.Equals ("HighView"))
			{
				Camera.main.GetComponent<SmoothFollow>().height = 5.0f;
			}
			else if (targetObject.tag.Equals ("Tunnel"))
			{
				Camera.main.GetComponent<SmoothFollow>().height = 2.0f;
			}
			else if (targetObject.tag.Equals ("StandPlane"))
			{
				Camera.main.GetComponent<SmoothFollow>().height = 8.0f;
			}
			else
			{
				Camera.main.GetComponent<SmoothFollow>().height = 3.0f;
			}
			if (targetObject.layer == LayerMask.NameToLayer ("Baubles"))
			{
				// Collected items get the push direction; the message is optional for the
				// receiver.
				targetObject.SendMessage("DisappearWay",hit.moveDirection,SendMessageOptions.DontRequireReceiver);
			}
			if (PlayerCore.isUndead == false)
			{
				if (targetObject.layer == LayerMask.NameToLayer ("Obstacle") && Deading == false)
				{
					// The contact point must be more than 0.2 to one side of the runner to count
					// as a side hit; otherwise it is a frontal hit with a stronger shake. Every
					// case then kills the runner.
					if ((hit.point.x > transform.position.x + 0.2f))
					{
						Debug.Log ("LeftHit");
						bIsHitLeft = true;
						Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
					}
					else if ((hit.point.x < transform.position.x - 0.2f))
					{
						Debug.Log ("RightHit");
						bIsHitRight = true;
						Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
					}
					else
					{
						Debug.Log ("FrontHit");
						Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(3);
					}
					PlayerDieBack ();
				}
				else if (targetObject.layer == LayerMask.NameToLayer ("Wall") && Deading == false)
				{
					// Walls are sided by the wall object's own x rather than by the contact point.
					if (targetObject.transform.position.x > transform.position.x)
					{
						bIsHitLeft = true;
						Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
					}
					else if ((targetObject.transform.position.x < transform.position.x))
					{
						bIsHitRight = true;
						Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
					}
					PlayerDieBack ();
				}
			}
			else
			{//Tunnel关卡特殊处理，一个OBJ区分左中右三条路，利用DeadBox来判断在哪条路
				// A tunnel's DeadBox x relative to the runner sets an interrupt flag once, until
				// cleared; the lane change then reverses instead of killing the runner.
				if (targetObject.tag.Equals ("Tunnel"))
				{
					if (targetObject.transform.FindChild("DeadBox") && bIsInterruptLeft == false)
					{
						if (targetObject.transform.FindChild ("DeadBox").position.x > transform.position.x)
						{
							bIsInterruptLeft = true;
							Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
						}
					}
					if (targetObject.transform.FindChild("DeadBox") && bIsInterruptRight == false)
					{
						if (targetObject.transform.FindChild ("DeadBox").position.x < transform.position.x)
						{
							bIsInterruptRight = true;
							Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
						}
					}
				}
				else
				{//考虑到出去碰撞其他OBJ是不会返回DeadBox的，所以添加了else语句
					// Any non-tunnel contact clears both interrupt flags.
					if (bIsInterruptRight || bIsInterruptLeft)
					{
						bIsInterruptRight = false;
						bIsInterruptLeft = false;
					}
				}
			}
		}
		//巨人状态
		else if (targetObject.layer == LayerMask.NameToLayer ("Obstacle")
		         || targetObject.layer == LayerMask.NameToLayer ("Cornerstone")
		         || targetObject.layer == LayerMask.NameToLayer ("CornerstoneSP"))
		{
			// Random.Range with integer bounds returns 0 or 1, so the obstacle is pushed ±0.25 in
			// x, 0.2 up, and along the push's z.
			int tempNum = Random.Range (0,2);
			Vector3 tempDir = new Vector3 (tempNum * 0.5f - 0.25f,0.2f,hit.moveDirection.z);
			StartCoroutine (StartFlyAway (tempDir,targetObject));
		}
	}

	public void PlayerFallDown()
	{
		// A fall always plays its animation; PlayerDieBack skips the death animation in guide
		// mode.
		roleAnimator.SetTrigger ("FallDown");
		Deading = true;
	}

	public void PlayerDieBack()
	{
		if (!GameManager.Instance.isGuideMode())
		{
			roleAnimator.SetTrigger ("Die");
		}
		Deading = true;
	}

	IEnumerator StartFlyAway(Vector3 dir,GameObject gm)
	{
		// Each WaitForSeconds(0.001) lasts at least one frame, so the object moves about one step
		// per frame; 400 steps with x ±0.25 and y 0.2 total ±100 in x and 80 in y.
		for (int i=0;i!=400;i++)
		{
			gm.transform.position = gm.transform.position + dir;
			yield return new WaitForSeconds (0.001f);
		}
	}

	public void StartReviveEffect(float time)
	{
		StartCoroutine (ReviveEffect(time));
	}

	IEnumerator ReviveEffect(float time)
	{
		// Blinks by flipping _Disappear between 1 and 0 every 0.1 s until `time` seconds have
		// passed, about ten flips for one second; nothing happens if `time` ≤ 0. Values other than
		// exactly 0 or 1 are left alone.
		float startTime = Time.time;
		float lastTime = 0;
		while (time > lastTime)
		{
			foreach(Material met in CharacterMatterials)
			{
				if (met.GetFloat("_Disappear") == 1.0f)
				{
					met.SetFloat("_Disappear",0.0f);
				}
				else if (met.GetFloat("_Disappear") == 0.0f)
				{
					met.SetFloat("_Disappear",1.0f);
				}
			}
			if (BodySkin.GetComponent<SkinnedMeshRenderer>().material.GetFloat("_Disappear") == 1.0f)
			{
				BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Disappear",0.0f);
			}
			else if (BodySkin.GetComponent<SkinnedMeshRenderer>().material.GetFloat("_Disappear") == 0.0f)
			{
				BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Disappear",1.0f);
			}
			lastTime = Time.time - startTime;
			yield return new WaitForSeconds(0.1f);
		}
		// Always ends with everything visible.
		foreach(Material met in CharacterMatterials)
		{
			met.SetFloat("_Disappear",1.0f);
		}
		BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Disappear",1.0f);
		yield return null;
	}

	public void StartUndead()
	{
		// Turns the undead look on for all character materials and the body skin; EndUndead turns
		// it off the same way.
		foreach(Material met in CharacterMatterials)
		{
			met.SetFloat("_Undead",1.0f);
		}
		BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Undead",1.0f);
	}
	
	public void EndUndead()
	{
		foreach(Material met in CharacterMatterials)
		{
			met.SetFloat("_Undead",0.0f);
		}
		BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Undead",0.0f);
	}
	private void OnDestroy()
	{
		// Releases both state machines, which hold delegates bound to this component.
		HorizontalFSMManager.ClearFSMManager ();
		VerticalFSMManager.ClearFSMManager ();
	}
}
