/*
 * Randomly varies a Spine idle animation. After 3 seconds, and then every 4 seconds, ChangeIdle
 * plays idle2 (3 chances in 5) or idle3 once. AnimationComplete returns to the looping idle after
 * either one ends.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class PandaVIP : MonoBehaviour
{
	public SkeletonAnimation skeleton;

	private void Start()
	{
		// Resets bones and slots to the setup pose whenever any animation starts, so values keyed
		// by the previous animation do not carry over.
		this.skeleton.state.Start += delegate(Spine.AnimationState state, int trackIndex)
		{
			this.skeleton.skeleton.SetToSetupPose();
		};
		this.skeleton.state.Complete += this.AnimationComplete;
		base.Invoke("ChangeIdle", 3f);
	}

	private void ChangeIdle()
	{
		// Range(0, 5) gives 0 to 4, so the values 0, 1 and 2 choose idle2.
		if (UnityEngine.Random.Range(0, 5) < 3)
		{
			if (this.skeleton.AnimationName != "idle2")
			{
				this.skeleton.state.SetAnimation(0, "idle2", false);
			}
		}
		else if (this.skeleton.AnimationName != "idle3")
		{
			this.skeleton.state.SetAnimation(0, "idle3", false);
		}
		base.Invoke("ChangeIdle", 4f);
	}

	private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
	{
		if (this.skeleton.AnimationName == "idle2" || this.skeleton.AnimationName == "idle3")
		{
			if (this.skeleton.AnimationName != "idle")
			{
				this.skeleton.state.SetAnimation(0, "idle", true);
			}
		}
	}
}
