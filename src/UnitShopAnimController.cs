/*
 * Previews a shop unit's Spine animations: SetAnimationUnit swaps the skeleton and plays attack,
 * SetSkill plays a skill clip, and Spine callbacks return finished clips to idle and spawn
 * projectiles or effects on named events. Units 2 and 3 also summon a child form for five seconds,
 * tracked in _Bear and _Demon with a string-named Invoke that restores attack; every path that
 * replaces or removes a summon destroys it and cancels that pending Invoke.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class UnitShopAnimController : MonoBehaviour
{
	public SkeletonAnimation skeletonUnit;
	public int typeOfUnit;
	GameObject _Bear;
	GameObject _Demon;
	public Transform PointAttack;
	void Start()
	{
		OnUnit();
		skeletonUnit.skeleton.flipX=true;
	}
	void OnUnit()
	{
		skeletonUnit.state.Complete += AnimationComplete;
		skeletonUnit.state.Event += ActiveSkill;
		skeletonUnit.state.Start += SetupPose;
	}
	/// <summary>
	/// Resets bones and slots to the setup pose whenever a track starts, so a new clip does not
	/// keep values left by the previous one.
	/// </summary>
	void SetupPose(Spine.AnimationState state, int trackIndex)
	{
		skeletonUnit.skeleton.SetToSetupPose ();
	}
	void DisUnit()
	{
		skeletonUnit.state.Complete -= AnimationComplete;
		skeletonUnit.state.Event -= ActiveSkill;
		skeletonUnit.state.Start -= SetupPose;
	}
	public void SetAnimationUnit(string folder,int idUnit)
	{
		// Clears any summon from the previous unit and cancels its timer so it cannot fire against
		// the new skeleton.
		if(_Bear!=null)
		{
			Destroy (_Bear);
			CancelInvoke ("ReturnFurion");
		}
		if(_Demon!=null)
		{
			Destroy (_Demon);
			CancelInvoke ("returnIlidan");
		}
		skeletonUnit.skeletonDataAsset = Resources.Load (folder+idUnit)as SkeletonDataAsset;
		// Reset applies the newly loaded asset; removing and then re-adding the handlers leaves
		// each one attached exactly once.
		skeletonUnit.Reset();
		DisUnit ();
		OnUnit ();
		typeOfUnit = idUnit;
		// Ids below 4 are flipped; ids 4 and above keep whatever flip the reset skeleton has.
		if(typeOfUnit<4)
			skeletonUnit.skeleton.flipX=true;
		skeletonUnit.state.SetAnimation(0, "attack", false);
	}

	/// <summary>
	/// Any clip other than idle falls back to looping idle once it completes, so attack and skill
	/// clips play once.
	/// </summary>
	void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
	{
		if (skeletonUnit.AnimationName != "idle")
		{
			skeletonUnit.state.SetAnimation(0, "idle", true);
		}
	}

	void ActiveSkill (Spine.AnimationState state, int trackIndex,Spine.Event e)
	{
		// Branches on the Spine event's string form; only attack and skillAttack2 events do
		// anything, and unit types without a branch spawn nothing.
		if (e.ToString () == "attack") {
			if (typeOfUnit == 2) {
				GameObject _Bullet = Instantiate (Resources.Load ("Menu/bullet1"), PointAttack.position + new Vector3 (0.8f, -0.1f, 0), Quaternion.identity) as GameObject;
				_Bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 500);
			} else if (typeOfUnit == 4) {
				GameObject _Bullet = Instantiate (Resources.Load ("Menu/Bow"), PointAttack.position, Quaternion.identity) as GameObject;
				_Bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 400);
			} else if (typeOfUnit == 5) {
				GameObject _Bullet = Instantiate (Resources.Load ("Menu/bullet2"), PointAttack.position + new Vector3 (0.4f, 0.3f, 0), Quaternion.identity) as GameObject;
				_Bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 500);
			} else if (typeOfUnit == 6) {
				GameObject _Bullet = Instantiate (Resources.Load ("Menu/bullet3"), PointAttack.position, Quaternion.identity) as GameObject;
				_Bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 500);
			}
		} else if (e.ToString () == "skillAttack2") {
			if (typeOfUnit == 1) {
				Instantiate (Resources.Load ("Menu/Skill2Thrall"), transform.position, Quaternion.identity);
			} else if (typeOfUnit == 2) {
				Instantiate (Resources.Load ("Menu/Skill2Fu"), transform.position + new Vector3 (2, 0, 0), Quaternion.identity);
			} else if (typeOfUnit == 4) {
				GameObject _Bullet = Instantiate (Resources.Load ("Menu/bowSkill"), PointAttack.position, Quaternion.identity) as GameObject;
				_Bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 800);
			} else if (typeOfUnit == 5) {
				Instantiate (Resources.Load ("Menu/pig"), transform.position + new Vector3 (2, 0, 0), Quaternion.identity);
			}
		}
	}
	void UpBear()
	{
		_Bear = Instantiate (Resources.Load ("Bear"), transform.position, Quaternion.identity) as GameObject;
		_Bear.transform.parent = transform;
		_Bear.GetComponent<SkeletonAnimation> ().skeleton.flipX = true;
		_Bear.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "skill1", false);
		// The string must match ReturnFurion's name exactly, as must every CancelInvoke call that
		// targets it.
		Invoke ("ReturnFurion", 5);
	}
	void UpDemon()
	{
		_Demon = Instantiate (Resources.Load ("Demon"), transform.position, Quaternion.identity) as GameObject;
		_Demon.transform.parent = transform;
		_Demon.GetComponent<SkeletonAnimation> ().skeleton.flipX = true;
		_Demon.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "skill3", false);
		Invoke ("returnIlidan", 5);
	}
	void returnIlidan()
	{
		if(_Demon!=null)
		{
			Destroy (_Demon);
		}
		// Replays attack once the summon ends, unless attack is already playing.
		if (skeletonUnit.AnimationName != "attack") {
			skeletonUnit.state.SetAnimation(0, "attack", false);
		}
	}
	void ReturnFurion()
	{
		if(_Bear!=null)
		{
			Destroy (_Bear);
		}
		if (skeletonUnit.AnimationName != "attack")
		{
			skeletonUnit.state.SetAnimation(0, "attack", false);
		}
	}
	public void SetSkill (int typeSkill)
	{
		// Case 0 plays skill1 for most units but skill3 plus the demon for unit 3, and unit 2 also
		// summons the bear; case 1 dismisses an active bear.
		switch (typeSkill) {
		case 0:
			if (typeOfUnit != 3) {
				if (skeletonUnit.AnimationName != "skill1") {
					skeletonUnit.state.SetAnimation (0, "skill1", false);
				}
				if (typeOfUnit == 2) {
					// Destroying the old bear and cancelling its timer first keeps the earlier
					// ReturnFurion from ending the new bear's five seconds early.
					if (_Bear != null) {
						Destroy (_Bear);
						CancelInvoke ("ReturnFurion");
					}
					UpBear ();
				}
			} else {
				if (skeletonUnit.AnimationName != "skill3") {
					skeletonUnit.state.SetAnimation (0, "skill3", false);
				}
				if(_Demon!=null)
				{
					Destroy (_Demon);
					CancelInvoke ("returnIlidan");
				}
				UpDemon ();
			}
			break;
		case 1:
			if (skeletonUnit.AnimationName != "skill2") {
				skeletonUnit.state.SetAnimation (0, "skill2", false);
			}
			if (typeOfUnit == 2) {
				if (_Bear != null) {
					Destroy (_Bear);
					CancelInvoke ("ReturnFurion");
				}
			}
			break;
		case 2:
			if (skeletonUnit.AnimationName != "skill3") {
				skeletonUnit.state.SetAnimation (0, "skill3", false);
			}
			break;
		}
	}
	/// <summary>
	/// Public cleanup for callers closing the preview; removes both summons and their pending
	/// timers.
	/// </summary>
	public void DestroyObj()
	{
		if(_Bear!=null)
		{
			Destroy (_Bear);
			CancelInvoke ("ReturnFurion");
		}
		if(_Demon!=null)
		{
			Destroy (_Demon);
			CancelInvoke ("returnIlidan");
		}
	}
}
