/*
 * Plays a Spine animation on this object, mirrored horizontally by flipX. The pose resets whenever
 * an animation starts, and any non-idle animation returns to a looping idle when it completes.
 */
using UnityEngine;

public class BearShopController : MonoBehaviour
{
    SkeletonAnimation skeletonBear;

    private void Start()
    {
        skeletonBear = GetComponent<SkeletonAnimation>();
        skeletonBear.state.Complete += AnimationComplete;
        skeletonBear.state.Start += (Spine.AnimationState state, int trackIndex) =>
        {
            skeletonBear.skeleton.SetToSetupPose();
        };
        skeletonBear.skeleton.flipX = true;
    }

    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (skeletonBear.AnimationName != "idle")
        {
            skeletonBear.state.SetAnimation(0, "idle", true);
        }
    }
}
