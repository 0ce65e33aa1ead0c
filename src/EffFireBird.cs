/*
 * Deals a fire-bird strike: every frame a thin box cast upward keeps the first hit outside the
 * ignored layers, and an animation event on the EffPhut clip applies 1000 damage to that hit if it
 * is a Unit or the Player and the game is not stopped.
 */
using UnityEngine;

public class EffFireBird : MonoBehaviour {
	public tk2dSpriteAnimator anim;
	LayerMask LayerMask2;
	RaycastHit2D hit;
	public Transform attack;
	LayerMask LayerMask1;
	// Use this for initialization
	void Start () {
		anim.AnimationEventTriggered+=HandleAnimationEvent;
		// The mask inverts the four named layers, so the cast skips enemies, monster houses,
		// bullets and shields.
		LayerMask1 = ~(1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("MonsterHouse") | 1 << LayerMask.NameToLayer("Bullet") | 1 << LayerMask.NameToLayer("Shield"));
	}
	void Update()
	{
		hit = Physics2D.BoxCast (attack.position,new Vector2(0.1f,2f), 0, Vector2.up, 5f, LayerMask1);
	}
	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if (clip.name == "EffPhut") {
			if (hit.collider != null) {
				if (hit.collider.tag == "Unit") {
					if (!GameManager.isStop) {
						hit.collider.gameObject.GetComponent<UnitController> ().get_hitEnemy (1000);
					}
				} else if (hit.collider.tag == "Player") {
					if (!GameManager.isStop) {
						hit.collider.gameObject.GetComponent<PlayerController> ().get_hitEnemy (1000,null);
					}
				}
			}
		} 
	}
}
