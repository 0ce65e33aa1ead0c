/*
 * Plays a trap animation whose event frames turn on its collider. Players who touch it take damage
 * and hop in place, while units only take damage. The object is destroyed when any clip it plays
 * completes.
 */
using DG.Tweening;
using UnityEngine;

public class TrapController : MonoBehaviour
{
    public tk2dSpriteAnimator anim;
    public int damage;
    // Use this for initialization
    void Start()
    {
        anim.AnimationEventTriggered += HandleAnimationEvent;
        anim.AnimationCompleted += AnimationCompleteDelegate;
        
    }
    void AnimationCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Destroy(gameObject);
    }
    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        // Any event frame in the Trap or EffNM clip turns on the collider; other clips leave it
        // unchanged.
        if (clip.name == "Trap")
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (clip.name=="EffNM")
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            target.GetComponent<PlayerController>().get_hitEnemy(damage, null);
            // Jumps to its own current position with a height of 2, one jump, over 0.5 seconds,
            // which makes a hop in place.
            target.transform.DOJump(target.transform.position, 2, 1, 0.5f).SetEase(Ease.Linear);
        }
        else if (target.gameObject.tag=="Unit")
        {
            target.GetComponent<UnitController>().get_hitEnemy(damage);
        }
    }

}
