/*
 * Drives a Spine skeleton found in a child object as a shop preview. The public Show methods each
 * play a one-shot attack animation on track 0, and when any animation completes the skeleton drops
 * back to a looping idle.
 */
using UnityEngine;

public class AllAnimShopController : MonoBehaviour
{
    SkeletonAnimation skeleton;

    private void Start()
    {
        skeleton = GetComponentInChildren<SkeletonAnimation>();
        // Resetting to the setup pose whenever an animation starts keeps bones or attachments left
        // by the previous animation from carrying into the next one.
        skeleton.state.Start += (Spine.AnimationState state, int trackIndex) =>
        {
            skeleton.skeleton.SetToSetupPose();
        };
        skeleton.state.Complete += AnimationComplete;
    }

    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (skeleton.AnimationName != "idle")
        {
            skeleton.state.SetAnimation(0, "idle", true);
        }
    }

    public void ShowAttack()
    {
        // The name check stops a repeated click from restarting the same attack while it is still
        // playing. The same guard is used in each Show method below.
        if (skeleton.AnimationName != "attack")
        {
            skeleton.state.SetAnimation(0, "attack", false);
        }
    }

    public void ShowAttackPanda()
    {
        if (skeleton.AnimationName != "attackPanda")
        {
            skeleton.state.SetAnimation(0, "attackPanda", false);
        }
    }

    public void ShowAttackIronman()
    {
        if (skeleton.AnimationName != "attackIronMan")
        {
            skeleton.state.SetAnimation(0, "attackIronMan", false);
        }
    }

    public void ShowAttackUltraman()
    {
        if (skeleton.AnimationName != "attackUltraMan")
        {
            skeleton.state.SetAnimation(0, "attackUltraMan", false);
        }
    }
}
