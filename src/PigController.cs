/*
 * Runs a pig enemy's Spine animations: birth plays first, then idle loops. A hit plays dead once,
 * and when dead completes the pig leaves GameManager.Enemy and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.EventSystems;

public class PigController : MonoBehaviour
{
    public SkeletonAnimation SkeletonPig;

    private void Start()
    {   
        SkeletonPig.state.Complete += AnimationComplete;
        if (SkeletonPig.AnimationName != "birth")
        {
            SkeletonPig.state.SetAnimation(0, "birth", false);
        }
    }
    private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {

        if (state.ToString() == "birth")
        {
            if (SkeletonPig.AnimationName != "idle")
            {
                SkeletonPig.state.SetAnimation(0, "idle", true);
            }
        }
        if (state.ToString() == "dead")
        {
            GameManager.Enemy.Remove(gameObject);
            Destroy(gameObject);
        }
    }
    public void Get_hit()
    {
        // Disabling the collider first keeps a dying pig from being hit again.
        GetComponent<BoxCollider2D>().enabled = false;
        if (SkeletonPig.AnimationName != "dead")
        {
            SkeletonPig.state.SetAnimation(0, "dead", false);
        }
    }
}
