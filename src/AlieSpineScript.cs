/*
 * Drives Alie's Spine animation from the Runner. Each frame, Update reads
 * Runner.instance.GetAlieState and plays a new animation only when the state differs from the last
 * one played. The public two-state overload lets other code force a transition, such as the
 * landing before a run, and records it so Update does not replay it. While freeze is set, Update
 * does nothing and previousState keeps its old value.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class AlieSpineScript : MonoBehaviour {

	[SpineAnimation]
	public string run;

	[SpineAnimation]
	public string jump1;

	[SpineAnimation]
	public string jump2;

	[SpineAnimation]
	public string land;

	[SpineAnimation]
	public string hangJump;

	[SpineAnimation]
	public string hang;

	[SpineAnimation]
	public string hangDrop;

	Spine.AnimationState AlieSpineAnimState;
	AlieState previousState;
	public bool freeze;	// 冻结时不跟随 Runner 的状态

	// Use this for initialization
	void Start () {
		SkeletonAnimation skeletonAnim = GetComponent<SkeletonAnimation>();
		AlieSpineAnimState = skeletonAnim.AnimationState;
	}

	// Update is called once per frame
	void Update () {
		AlieState newState = Runner.instance.GetAlieState();

		// Because previousState is not updated while frozen, the first Update after
		// UnfreezeSpineState plays the current state if it changed in the meantime.
		if (freeze || newState == previousState) {
			return;
		}

		PlaySpineAnimation (newState);

		previousState = newState;
	}

	public void UnfreezeSpineState () {
		freeze = false;
	}

	public void PlaySpineAnimation (AlieState previous, AlieState next) {
		previousState = previous;
		PlaySpineAnimation (next);
		previousState = next;
	}

	void PlaySpineAnimation(AlieState newState){
		int trackIndex = 0;
		string animationName=null;
		bool loop = false;

		if (newState == AlieState.Run) {
			animationName = run;
			loop = true;

			float runSpeed = 1.5f;

			// run
			if (previousState == AlieState.Jump2) {
				AlieSpineAnimState.SetAnimation (0, land, false);
				TrackEntry trackEntry = AlieSpineAnimState.AddAnimation (0, run, true, 0);
				trackEntry.TimeScale = runSpeed;

			} else {
				TrackEntry trackEntry = AlieSpineAnimState.SetAnimation (trackIndex, animationName, loop);
				trackEntry.TimeScale = runSpeed;
			}
			return;
		} else if (newState == AlieState.Jump1) {
			animationName = jump1;
			loop = false;
		} else if (newState == AlieState.Jump2) {
			animationName = jump2;
			loop = false;
		} else if (newState == AlieState.Land) {
			animationName = land;
			loop = false;
		}
		else if (newState == AlieState.HangJump) {
			animationName = hangJump;
			loop = false;

			TrackEntry trackEntry = AlieSpineAnimState.SetAnimation (0, hangJump, false);
			trackEntry.TimeScale = 3f;
			return;
		} 
		else if (newState == AlieState.Hang) {
			animationName = hang;
			loop = true;
		}
		else if (newState == AlieState.HangDrop) {
			animationName = hangDrop;
			loop = false;

			TrackEntry trackEntry = AlieSpineAnimState.SetAnimation (0, hangDrop, false);
			trackEntry.TimeScale = 2f;
			return;
		}
		else if (newState == AlieState.Die) {
			AlieSpineAnimState.ClearTrack (0);
			TrackEntry trackEntry = AlieSpineAnimState.SetAnimation (1, jump1, true);
			trackEntry.TimeScale = 0;
			trackEntry.TrackTime = trackEntry.AnimationEnd;
			return;
		}
		else if (newState  == AlieState.Stand) {
			AlieSpineAnimState.ClearTrack (0);
			TrackEntry trackEntry = AlieSpineAnimState.SetAnimation (0, jump1, false);
			trackEntry.TimeScale = 0;
			trackEntry.TrackTime = trackEntry.AnimationEnd;
			return;
		}

		// Falling, Hit and Revive match no branch, so animationName stays null and the current
		// animation keeps playing.
		if (animationName != null) {
			AlieSpineAnimState.SetAnimation (trackIndex, animationName, loop);
		}
	}
}
