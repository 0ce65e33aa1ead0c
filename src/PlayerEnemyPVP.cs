/*
 * Drives the computer-controlled opponent hero in PVP. It walks left, makes a melee attack on
 * whatever its leftward raycast finds, and casts its two equipped skills when their cooldowns end,
 * with stats, skin and skill levels read from GameManager's enemy-PVP fields. Start hooks Spine
 * callbacks, so damage is not dealt in Update but when the skeleton fires named events into
 * ActiveSkill, and AnimationComplete clears the attack and skill flags and may chain the next
 * skill. Update only chooses animation and movement from isAttacking, isSkill1, isSkill2 and
 * isTake, and stores the ray result that the event handlers read later. Incoming damage arrives
 * through get_hit, and a death here calls the UI's PVP win.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using UnityEngine;
using Event = Spine.Event;

public class PlayerEnemyPVP : MonoBehaviour
{
	/// <summary>
	/// World units per second moved toward negative x while no target is in reach.
	/// </summary>
	private float speed = 3f;

	/// <summary>
	/// Despite the name, this holds the remaining health: get_hit subtracts from it, BuffHealth
	/// adds to it, and reaching 0 means death.
	/// </summary>
	private float healthMaxPlayer = 1000f;

	private float distanceCanAttack = 2.5f;

	private int damagePlayer = 20;

	private int maxClone = 1;

	private int countdownSkill1 = 2;

	private int countdownSkill2 = 2;

	/// <summary>
	/// Eight rows, one per skill and matching nameSkill by index, each with 20 level columns. Row 1
	/// is read as a percentage by the clone skill, not as damage.
	/// </summary>
	private int[][] DamageAllSkill = new int[8][]
	{
		new int[20]
		{
			400,
			437,
			475,
			518,
			569,
			628,
			698,
			783,
			888,
			1009,
			1164,
			1362,
			1619,
			1951,
			2383,
			2945,
			3677,
			4633,
			5814,
			7007
		},
		new int[20]
		{
			30,
			40,
			50,
			60,
			70,
			80,
			90,
			100,
			40,
			50,
			60,
			70,
			80,
			90,
			100,
			60,
			70,
			80,
			90,
			100
		},
		new int[20]
		{
			1050,
			1112,
			1208,
			1320,
			1448,
			1792,
			2008,
			2280,
			2616,
			3032,
			3560,
			4224,
			5056,
			6128,
			7488,
			9224,
			11456,
			14320,
			18000,
			22728
		},
		new int[20]
		{
			300,
			325,
			350,
			382,
			420,
			458,
			496,
			534,
			579,
			630,
			1332,
			1410,
			1488,
			1566,
			1636,
			1662,
			1712,
			2640,
			2787,
			3000
		},
		new int[20]
		{
			213,
			233,
			256,
			282,
			314,
			351,
			397,
			452,
			521,
			605,
			1420,
			1682,
			2010,
			2424,
			2942,
			3598,
			4426,
			5472,
			6796,
			8474
		},
		new int[20]
		{
			377,
			420,
			472,
			535,
			614,
			712,
			835,
			990,
			1186,
			1436,
			2632,
			3244,
			4029,
			5035,
			6328,
			7992,
			10131,
			12886,
			16435,
			21009
		},
		new int[20]
		{
			472,
			528,
			600,
			688,
			792,
			1380,
			1620,
			1920,
			2292,
			2760,
			3360,
			4104,
			5052,
			6252,
			7764,
			9684,
			12108,
			15192,
			19092,
			24048
		},
		new int[20]
		{
			382,
			445,
			526,
			629,
			761,
			1399,
			1731,
			2163,
			2725,
			3457,
			4413,
			5661,
			7291,
			9426,
			12216,
			15868,
			20649,
			26908,
			35104,
			45837
		}
	};

	/// <summary>
	/// Damage for each skill at the enemy's level, filled by SetDamageSkill; ActiveSkill divides
	/// some entries by the number of damage events the animation fires.
	/// </summary>
	private int[] dmgSkill = new int[8];

	private string[] nameSkill = new string[8]
	{
		"xuanfengzhan",
		"fengshen",
		"tujingjisha",
		"huixuetuteng",
		"sanlianzhan",
		"bengshan",
		"shihunfengmozhan",
		"huanglongzhan"
	};

	/// <summary>
	/// Indexed by typeOfPlayer. Types 6, 7 and 8 also pick their own basic attack animation in
	/// Update.
	/// </summary>
	private string[] nameskinPlayer = new string[9]
	{
		"JS_01",
		"JS_09",
		"JS_03",
		"JS_06",
		"JS_08",
		"JS_05",
		"JS_02",
		"JS_07",
		"JS_04"
	};

	private Vector3 mouseposition;

	public Transform attack;

	private LayerMask a;

	/// <summary>
	/// Result of the latest raycast in Update; the attack events in ActiveSkill reuse it instead of
	/// casting again.
	/// </summary>
	private RaycastHit2D hit;

	public tk2dClippedSprite clipHealth;

	public tk2dTextMesh textMeshHealthMax;

	public tk2dTextMesh textMeshHealthProgress;

	private SkeletonAnimation skeletonPlayer;

	private float mousex;

	private float mousey;

	/// <summary>
	/// Despite the name, this holds the maximum health once SetDataPlayer has run; it caps
	/// BuffHealth and scales the health bar.
	/// </summary>
	private float currentHealth;

	private float distance;

	private float distance2;

	private float Armor;

	private float Armorlittle;

	private float Ratearmor;

	private float RatearmorLittle;

	private int typeOfPlayer;

	/// <summary>
	/// Counts replays of the first skill animation in AnimationComplete; FinishAnim resets it.
	/// </summary>
	private int countSkill1;

	/// <summary>
	/// Counts the skillAttackGENJYURO events in one cast, so that different sounds play on the
	/// first and third.
	/// </summary>
	private int countskill;

	/// <summary>
	/// Health restored every 6 seconds by recoverHealth; stays 0 without the regeneration talent.
	/// </summary>
	private float HealthCooldown;

	private bool isDeath;

	private bool isSkill1;

	private bool isSkill2;

	private bool isTake;

	private bool isAttacking;

	private bool canSkill1;

	private bool canSkill2;

	private GameObject _Tree;

	public GameObject _Player;

	public UIPVPController _UIPVP;

	public CameraPVPController CMR;

	private int damageReceive;

	private int randomblockdamage;

	private int randomCrit;

	private void Start()
	{
		typeOfPlayer = GameManager.idPlayerEnemyPVP;
		skeletonPlayer = GetComponentInChildren<SkeletonAnimation>();
		skeletonPlayer.initialSkinName = nameskinPlayer[typeOfPlayer];
		skeletonPlayer.Reset();
		// Resets bones to the setup pose whenever an animation starts, so poses from a skill
		// animation do not carry into the next one.
		skeletonPlayer.state.Start += delegate
		{
			skeletonPlayer.skeleton.SetToSetupPose();
		};
		skeletonPlayer.state.Complete += AnimationComplete;
		// Damage and effects are driven by named Spine events, so the timing lives in the
		// animation data.
		skeletonPlayer.state.Event += ActiveSkill;
		skeletonPlayer.skeleton.flipX = true;
		CheckSkill();
		SetDataPlayer();
		SetDamageSkill();
		// Starting both timers here makes the first skill ready 2 seconds in and the second 1
		// second in; see countdown and countdown1.
		countdown();
		countdown1();
		// The ray hits every layer except this side's own hero and units and bullets, so the first
		// thing it finds is an opposing target.
		a = (LayerMask)(~((1 << LayerMask.NameToLayer("PlayerPVPEnemy")) | (1 << LayerMask.NameToLayer("UnitPVPEnemy")) | (1 << LayerMask.NameToLayer("Bullet"))));
	}

	private void SetDamageSkill()
	{
		for (int i = 0; i < dmgSkill.Length; i++)
		{
			if (GameManager.levelSkillEnemyPVP[i] > 0)
			{
				// Level n reads column n - 1, as the player's own skills do. An out-of-range level
				// is reset to 1 in GameManager itself, so the lowest table entry is used. A skill
				// whose level is 0 keeps a dmgSkill entry of 0.
				if (DamageAllSkill[i].Length < GameManager.levelSkillEnemyPVP[i])
				{
					GameManager.levelSkillEnemyPVP[i] = 1;
				}
				dmgSkill[i] = DamageAllSkill[i][GameManager.levelSkillEnemyPVP[i] - 1];
			}
		}
	}

	private void SetDataPlayer()
	{
		healthMaxPlayer = GameManager.HpEnemyPVP;
		damagePlayer = GameManager.DamageEnemyPVP;
		Armor = GameManager.ArmorEnemyPVP;
		// Boosted armour used at low health. The talent level indexes the table directly, with no
		// minus one: Armor 2000 with a table value of 50 gives 3000.
		Armorlittle = Armor + Armor * GameManager.InfoTalent2[2][GameManager.levelTalent2EnemyPVP[2]] / 100f;
		if (Armor <= 5000f)
		{
			// Armor 2500 gives 1 − 1/2 = 0.5, so half of each hit gets through.
			Ratearmor = 1f - Armor * 0.0004f / (Armor * 0.0004f + 1f);
			RatearmorLittle = 1f - Armorlittle * 0.0004f / (Armorlittle * 0.0004f + 1f);
		}
		else
		{
			// Flatter curve above 5000. For example, Armor 10000 gives 7 / 8.2 ≈ 0.854, so about
			// 14.6% of the damage gets through.
			Ratearmor = 1f - Armor * 0.0007f / (Armor * 0.0007f + 1.2f);
			// The curve is chosen by Armor alone, so the boosted value uses the same curve even
			// when it passes 5000.
			RatearmorLittle = 1f - Armorlittle * 0.0007f / (Armorlittle * 0.0007f + 1.2f);
		}
		currentHealth = healthMaxPlayer;
		if (GameManager.levelTalent2EnemyPVP[5] > 0)
		{
			// The table value is a factor of max health, truncated to int; a value of 0.02 with
			// 10000 health gives 200 per tick. The first call happens at once, at full health, so
			// it only clamps and shows the effect.
			HealthCooldown = (int)(currentHealth * GameManager.InfoTalent2[5][GameManager.levelTalent2EnemyPVP[5]]);
			recoverHealth();
		}
		// Written once, since the maximum does not change after setup.
		textMeshHealthMax.text = "/ " + currentHealth.ToString();
		textMeshHealthMax.Commit();
	}

	private void recoverHealth()
	{
		BuffHealth(HealthCooldown);
		// Reschedules itself every 6 seconds until get_hit cancels it on death.
		Invoke("recoverHealth", 6f);
	}

	private void CheckSkill()
	{
		// Sets how many clones the skill in row 1 spawns: level 9 to 15 gives 2, 16 and above
		// gives 3, anything lower gives 1.
		if (GameManager.levelSkillEnemyPVP[1] >= 9 && GameManager.levelSkillEnemyPVP[1] < 16)
		{
			maxClone = 2;
		}
		else if (GameManager.levelSkillEnemyPVP[1] >= 16)
		{
			maxClone = 3;
		}
		else
		{
			maxClone = 1;
		}
	}

	private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
	{
		if (skeletonPlayer.AnimationName == nameSkill[0])
		{
			// The first skill replays 22 more times after its first play, 23 plays in all, before
			// the cast ends.
			if (countSkill1 < 22)
			{
				countSkill1++;
				skeletonPlayer.state.SetAnimation(0, nameSkill[0], false);
			}
			else
			{
				FinishAnim();
			}
		}
		else
		{
			FinishAnim();
		}
	}

	private void FinishAnim()
	{
		isAttacking = false;
		isSkill2 = false;
		isSkill1 = false;
		countSkill1 = 0;
		countskill = 0;
		// After each attack or cast, a ready first skill takes priority. The second is only cast
		// while the first is cooling down, and -1 marks an empty slot. This is the only place the
		// AI decides to cast.
		if (canSkill1 && GameManager.skillBattleEnemyPVP[0] != -1)
		{
			OnclickSkill1();
		}
		else if (!canSkill1 && canSkill2 && GameManager.skillBattleEnemyPVP[1] != -1)
		{
			OnclickSkill2();
		}
	}

	private void ActiveSkill(Spine.AnimationState state, int trackIndex, Event e)
	{
		if (e.ToString() == "attack1" || e.ToString() == "attack2")
		{
			if (e.ToString() == "attack1")
			{
				AudioController.Instance.SoundPlayerAttack();
			}
			else
			{
				AudioController.Instance.SoundPlayerAttack2();
			}
			// The target comes from the last Update raycast; with no collider the swing does
			// nothing.
			if (!(hit.collider != null))
			{
				return;
			}
			if (hit.collider.tag == "PlayerPVP")
			{
				hit.collider.gameObject.GetComponent<PlayerPVPController>().get_hitEnemy(damagePlayer, base.gameObject);
			}
			else if (hit.collider.tag == "UnitPVP")
			{
				hit.collider.gameObject.GetComponent<UnitPVPController>().get_hitEnemy(damagePlayer);
			}
			return;
		}
		if (e.ToString() == "attack3")
		{
			AudioController.Instance.SoundPlayerAttackEnd();
			if (hit.collider != null)
			{
				if (hit.collider.tag == "PlayerPVP")
				{
					// Integer math: damagePlayer 25 gives 25 * 3 / 2 = 37 against the hero, while
					// units take plain damage.
					hit.collider.gameObject.GetComponent<PlayerPVPController>().get_hitEnemy(damagePlayer * 3 / 2, base.gameObject);
				}
				else if (hit.collider.tag == "UnitPVP")
				{
					hit.collider.gameObject.GetComponent<UnitPVPController>().get_hitEnemy(damagePlayer);
				}
			}
			CMR.ShakeCamera1();
			return;
		}
		if (e.ToString() == "attackForward")
		{
			AudioController.Instance.SoundPlayerAttack();
			if (hit.collider != null)
			{
				if (hit.collider.tag == "PlayerPVP")
				{
					hit.collider.gameObject.GetComponent<PlayerPVPController>().get_hitEnemy(damagePlayer * 3 / 2, base.gameObject);
				}
				else if (hit.collider.tag == "UnitPVP")
				{
					hit.collider.gameObject.GetComponent<UnitPVPController>().get_hitEnemy(damagePlayer);
				}
			}
			return;
		}
		if (e.ToString() == "attackIronMan")
		{
			AudioController.Instance.SoundPlayerAttackIronMan();
			KillEnemy(6f, damagePlayer * 3 / 2);
			CMR.ShakeCamera1();
		}
		else if (e.ToString() == "attackPanda")
		{
			AudioController.Instance.SoundPlayerAttackPanda();
			KillEnemy(4f, damagePlayer * 3 / 2);
			CMR.ShakeCamera1();
		}
		else if (e.ToString() == "attackUltraMan")
		{
			AudioController.Instance.SoundPlayerAttackUltraMan();
			KillEnemy(6f, damagePlayer * 3 / 2);
			CMR.ShakeCamera1();
		}
		else if (e.ToString() == "skillAttackWhirlWind")
		{
			// This area check hits units on either side within range, but the hero only when on
			// the left.
			KillEnemy2Phia(2.8f, dmgSkill[0] / 25);
		}
		else if (e.ToString() == "skillAttackMirrorMaster")
		{
			AudioController.Instance.SoundPlayerSkillMirror();
			for (int i = 0; i < maxClone; i++)
			{
				// Each clone gets the given percentage of this hero's remaining health, not of its
				// maximum, and of its damage. Remaining 800 with a value of 50 gives clones 400
				// health.
				GameObject gameObject = Object.Instantiate(Resources.Load("UnitPVPEnemy/Clone"), base.transform.position, Quaternion.identity) as GameObject;
				gameObject.GetComponent<UnitPVPEnemyController>().healthMaxUnit = healthMaxPlayer * (float)dmgSkill[1] / 100f;
				gameObject.GetComponent<UnitPVPEnemyController>().damageofUnit = damagePlayer * dmgSkill[1] / 100;
				gameObject.GetComponent<UnitPVPEnemyController>().currentHealth = healthMaxPlayer * (float)dmgSkill[1] / 100f;
				gameObject.GetComponent<UnitPVPEnemyController>().SetclipAgain();
				// Registering the clone in GameManager.Enemy is what lets the other side find and
				// target it.
				GameManager.Enemy.Add(gameObject);
			}
		}
		else if (e.ToString() == "skillAttackRushKill")
		{
			AudioController.Instance.SoundPlayerSkillrush1();
			if (hit.collider != null)
			{
				if (hit.collider.tag == "PlayerPVP")
				{
					hit.collider.gameObject.GetComponent<PlayerPVPController>().get_hitEnemy(damagePlayer, base.gameObject);
				}
				else if (hit.collider.tag == "UnitPVP")
				{
					hit.collider.gameObject.GetComponent<UnitPVPController>().get_hitEnemy(damagePlayer);
				}
			}
		}
		else if (e.ToString() == "skillAttackRushKillEnd")
		{
			AudioController.Instance.SoundPlayerSkillrush2();
			CMR.ShakeCamera1();
			// The skill's table damage is divided across this final event, 1/13 of the value.
			KillEnemy(6f, dmgSkill[2] / 13);
		}
		else if (e.ToString() == "skillAttackHpTotem")
		{
			AudioController.Instance.SoundPlayerSkillHP();
			BuffHealth(dmgSkill[3]);
		}
		else if (e.ToString() == "skillAttackGENJYURO")
		{
			// countskill only selects sounds here, and FinishAnim clears it for the next cast.
			if (countskill == 0)
			{
				AudioController.Instance.SoundPlayerSkillGenYU1();
			}
			else if (countskill == 2)
			{
				AudioController.Instance.SoundPlayerSkillGenYU2();
			}
			countskill++;
			KillEnemy(4.5f, dmgSkill[4] / 3);
		}
		else if (e.ToString() == "skillAttackHillMash1" || e.ToString() == "skillAttackHillMash2" || e.ToString() == "skillAttackHillMash3")
		{
			if (e.ToString() == "skillAttackHillMash1" || e.ToString() == "skillAttackHillMash2")
			{
				AudioController.Instance.SoundPlayerSkillHillmash1();
			}
			else
			{
				AudioController.Instance.SoundPlayerSkillHillmash2();
			}
			// Spawns a projectile just up and left of the hero, pushed toward negative x, carrying
			// a third of the skill damage per event.
			GameObject skill6 = Object.Instantiate(Resources.Load("GamePlay/skill6YUEnemy"), base.transform.position + new Vector3(-0.6f, 0.6f, 0f), Quaternion.identity) as GameObject;
			skill6.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 1200f);
			skill6.GetComponent<BulletController>().damageBl = dmgSkill[5] / 3;
		}
		else if (e.ToString() == "skillAttackSoulSwallow1")
		{
			AudioController.Instance.SoundPlayerSkillSoul();
			for (int j = 0; j < GameManager.AllUnit.Count; j++)
			{
				if ((bool)GameManager.AllUnit[j])
				{
					distance = Vector3.Distance(base.transform.position, GameManager.AllUnit[j].transform.position);
					// Uses full 2D distance, unlike KillEnemy, and pulls each unit on the left to
					// 2.5 units in front of the hero over half a second.
					if (distance < 5.5f && GameManager.AllUnit[j].transform.position.x < base.transform.position.x)
					{
						GameManager.AllUnit[j].gameObject.transform.DOMoveX(base.transform.position.x - 2.5f, 0.5f).SetEase(Ease.Linear);
					}
				}
			}
		}
		else if (e.ToString() == "skillAttackSoulSwallow3")
		{
			KillEnemy(4.5f, dmgSkill[6]);
			CMR.ShakeCamera1();
		}
		else if (e.ToString() == "skillAttackHayCutter1")
		{
			AudioController.Instance.SoundPlayerSkillCutter1();
			KillEnemy(5.5f, dmgSkill[7]);
			CMR.ShakeCamera1();
		}
		else if (e.ToString() == "skillAttackHayCutter2")
		{
			AudioController.Instance.SoundPlayerSkillCutter1();
			KillEnemy(5.5f, dmgSkill[7]);
			CMR.ShakeCamera1();
		}
	}

	private void Update()
	{
		// Shows remaining health; the maximum is shown by textMeshHealthMax.
		textMeshHealthProgress.text = healthMaxPlayer.ToString();
		textMeshHealthProgress.Commit();
		if (!isDeath && !isTake && !GameManager.isWin && !GameManager.isStop && !GameManager.isLose)
		{
			// Casts toward negative x for distanceCanAttack units from the attack point. Once set,
			// isAttacking stops all movement until FinishAnim runs at the end of the animation.
			hit = Physics2D.Raycast(attack.position, -Vector2.right, distanceCanAttack, a);
			if (hit.collider != null && !isSkill1 && !isSkill2)
			{
				isAttacking = true;
				// Types 0 to 5 share the plain attack, and types 6 to 8 each have their own.
				if (typeOfPlayer < 6)
				{
					SetAnim("attack", false);
				}
				else if (typeOfPlayer == 6)
				{
					SetAnim("attackPanda", false);
				}
				else if (typeOfPlayer == 7)
				{
					SetAnim("attackUltraMan", false);
				}
				else if (typeOfPlayer == 8)
				{
					SetAnim("attackIronMan", false);
				}
			}
			else if (!isAttacking && !isSkill1 && !isSkill2)
			{
				if (!isSkill1 && !isSkill2)
				{
					SetAnim("run", true);
				}
				// Moves only while not attacking, in combat or casting, so the hero stops as soon
				// as something is in reach.
				base.transform.Translate(-Vector2.right * speed * Time.deltaTime);
			}
			// The flags are set by OnclickSkill1 and OnclickSkill2, and here they only start the
			// matching animation, facing left.
			if (isSkill1 && !isSkill2)
			{
				skeletonPlayer.skeleton.flipX = true;
				SetAnim(nameSkill[GameManager.skillBattleEnemyPVP[0]], false);
			}
			if (isSkill2 && !isSkill1)
			{
				skeletonPlayer.skeleton.flipX = true;
				SetAnim(nameSkill[GameManager.skillBattleEnemyPVP[1]], false);
			}
		}
		else
		{
			// Stun or pause shows idle and returns; when the other side has lost, the victory loop
			// plays instead.
			if ((isTake || GameManager.isStop) && !isDeath)
			{
				SetAnim("idle", true);
				return;
			}
			if (GameManager.isLose)
			{
				SetAnim("shengli", true);
			}
		}
	}

	private void SetAnim(string nameAnim, bool loop)
	{
		// Calling this every frame does not restart the current animation, because the name check
		// blocks repeats.
		if (skeletonPlayer.AnimationName != nameAnim)
		{
			skeletonPlayer.state.SetAnimation(0, nameAnim, loop);
		}
	}

	public void OnclickSkill1()
	{
		if (!isSkill2 && !isTake)
		{
			isSkill1 = true;
			canSkill1 = false;
			countdown();
			if (GameManager.skillBattleEnemyPVP[0] == 0)
			{
				AudioController.Instance.SoundPlayerSkillWild();
			}
			// Stops any physics drift so the cast plays in place.
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	public void OnclickSkill2()
	{
		if (!isSkill1 && !isTake)
		{
			isSkill2 = true;
			canSkill2 = false;
			countdown1();
			if (GameManager.skillBattleEnemyPVP[1] == 0)
			{
				AudioController.Instance.SoundPlayerSkillWild();
			}
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	private void countdown()
	{
		// Ticks once per second. From 2 it reaches -1 after 2 seconds; after a cast it restarts
		// from 32, so the first skill is ready 32 seconds after OnclickSkill1.
		countdownSkill1--;
		if (countdownSkill1 >= 0)
		{
			Invoke("countdown", 1f);
			return;
		}
		canSkill1 = true;
		// Resets the cooldown length for the next cast, and CancelInvoke clears any leftover
		// scheduled tick.
		countdownSkill1 = 32;
		CancelInvoke("countdown");
	}

	private void countdown1()
	{
		countdownSkill2--;
		// Stops at 1 rather than 0, so from 32 the second skill is ready after 31 seconds, and
		// after 1 second at start-up.
		if (countdownSkill2 >= 1)
		{
			Invoke("countdown1", 1f);
			return;
		}
		canSkill2 = true;
		countdownSkill2 = 32;
		CancelInvoke("countdown1");
	}

	public void get_hit(int damage, GameObject _target)
	{
		bool isCrit = false;
		if (GameManager.levelTalent2EnemyPVP[2] > 0)
		{
			// Compares remaining health with 40% of the maximum: with 1000 max, the boosted armour
			// applies from 400 down.
			if (healthMaxPlayer <= currentHealth * 40f / 100f)
			{
				damageReceive = (int)((float)damage * RatearmorLittle);
			}
			else
			{
				damageReceive = (int)((float)damage * Ratearmor);
			}
		}
		else
		{
			damageReceive = (int)((float)damage * Ratearmor);
		}
		randomCrit = Random.Range(0, 100);
		// randomCrit is 0 to 99, so CritPlayer 20 crits on 80 to 99, a 20% chance; ICDPlayer is
		// the damage percentage applied on a crit.
		if ((float)randomCrit >= 100f - (float)GameManager.CritPlayer)
		{
			damageReceive = damageReceive * GameManager.ICDPlayer / 100;
			isCrit = true;
		}
		if (GameManager.levelTalent2EnemyPVP[3] > 0)
		{
			randomblockdamage = Random.Range(0, 100);
			// A block still goes through the steps below, so a floating 0 is shown.
			if (randomblockdamage < GameManager.InfoTalent2[3][GameManager.levelTalent2EnemyPVP[3]])
			{
				damageReceive = 0;
			}
		}
		if (!isDeath)
		{
			healthMaxPlayer -= damageReceive;
			GameObject gameObject = Object.Instantiate(Resources.Load("systemBlood"), base.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.9f, 2.4f), 0f), Quaternion.identity) as GameObject;
			gameObject.GetComponent<TextmeshBlood>().Blood = damageReceive;
			gameObject.GetComponent<TextmeshBlood>().isCrit = isCrit;
			Object.Instantiate(Resources.Load("GamePlay/EffHit"), base.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.Euler(0f, 0f, Random.Range(0, 360)));
			// Shifts the clipped health bar left by the share of maximum lost: 150 damage at 1000
			// max moves it by 0.15.
			clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x - (float)damageReceive / currentHealth, 0f, 1f, 1f);
		}
		if (healthMaxPlayer <= 0f && !isDeath)
		{
			isDeath = true;
			CancelInvoke("recoverHealth");
			healthMaxPlayer = 0f;
			SetAnim("dead2", true);
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			// DOTween.KillAll stops every tween in the scene, not only this object's, before the
			// PVP result is shown.
			DOTween.KillAll();
			_UIPVP.WinPVP();
		}
		if (!isDeath)
		{
			if (GameManager.levelTalent2EnemyPVP[1] > 0 && _target != null)
			{
				// Reflects a talent percentage of the raw, pre-armour damage back to the attacker,
				// the player's hero or one of its units. A null _target, as passed from reflected
				// hits, prevents reflection ping-pong.
				if (_target.GetComponent<PlayerPVPController>() != null)
					_target.GetComponent<PlayerPVPController>().get_hitEnemy(damage * (int)GameManager.InfoTalent2[1][GameManager.levelTalent2EnemyPVP[1]] / 100, null);
				else
					_target.GetComponent<UnitPVPController>().get_hitEnemy(damage * (int)GameManager.InfoTalent2[1][GameManager.levelTalent2EnemyPVP[1]] / 100);
			}
			if (GameManager.levelTalent1[2] > 0 && Random.Range(0, 100) < 90)
			{
				// The player's life-steal talent heals the player's hero by a percentage of the
				// raw damage, pre-armour, with a 90% chance per hit.
				_Player.GetComponent<PlayerPVPController>().BuffHealth((int)((float)damage * GameManager.InfoTalent1[2][GameManager.levelTalent1[2]] / 100f));
			}
		}
	}

	public void BuffHealth(float healthBuff)
	{
		healthMaxPlayer += healthBuff;
		Object.Instantiate(Resources.Load("Menu/skill4YU"), base.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
		// Below the maximum the bar moves right by the healed share; otherwise health is clamped
		// and the bar shown full.
		if (healthMaxPlayer < currentHealth)
		{
			clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x + healthBuff / currentHealth, 0f, 1f, 1f);
			return;
		}
		healthMaxPlayer = currentHealth;
		clipHealth.ClipRect = new Rect(0f, 0f, 1f, 1f);
	}

	Coroutine endTaken;
	public void Taken()
	{
		isTake = true;
		if (_Tree != null) Destroy(_Tree);
		_Tree = Object.Instantiate(Resources.Load("GamePlay/Skill2Fu")) as GameObject;
		_Tree.transform.parent = base.transform;
		_Tree.transform.localPosition = Vector3.zero;
		// A new stun restarts the 5-second timer rather than stacking, and replaces the previous
		// visual.
		if (endTaken != null) StopCoroutine(endTaken);
		endTaken = StartCoroutine(EndTaken());
	}

	private IEnumerator EndTaken()
	{
		yield return new WaitForSeconds(5f);
		isTake = false;
		if (_Tree != null)
		{
			Object.Destroy(_Tree);
		}
	}

	private void KillEnemy(float distanceatk, int dmg)
	{
		for (int i = 0; i < GameManager.AllUnit.Count; i++)
		{
			if ((bool)GameManager.AllUnit[i])
			{
				distance = Mathf.Abs(base.transform.position.x - GameManager.AllUnit[i].transform.position.x);
				// Only x distance counts, and only targets at or left of the hero are hit. The
				// hero target always uses a 5.5 reach, whatever distanceatk is.
				if (distance < distanceatk && GameManager.AllUnit[i].transform.position.x <= base.transform.position.x)
				{
					GameManager.AllUnit[i].gameObject.GetComponent<UnitPVPController>().get_hitEnemy(dmg);
				}
			}
		}
		if (_Player != null)
		{
			distance2 = Mathf.Abs(base.transform.position.x - _Player.transform.position.x);
			if (distance2 < 5.5 && _Player.transform.position.x <= base.transform.position.x)
			{
				_Player.GetComponent<PlayerPVPController>().get_hitEnemy(dmg, base.gameObject);
			}
		}
	}

	private void KillEnemy2Phia(float distanceatk, int dmg)
	{
		for (int i = 0; i < GameManager.AllUnit.Count; i++)
		{
			if ((bool)GameManager.AllUnit[i])
			{
				distance = Mathf.Abs(base.transform.position.x - GameManager.AllUnit[i].transform.position.x);
				if (distance < distanceatk)
				{
					GameManager.AllUnit[i].gameObject.GetComponent<UnitPVPController>().get_hitEnemy(dmg);
				}
			}
		}
		if (_Player != null)
		{
			distance2 = Mathf.Abs(base.transform.position.x - _Player.transform.position.x);
			if (distance2 < 5.5 && _Player.transform.position.x <= base.transform.position.x)
			{
				_Player.GetComponent<PlayerPVPController>().get_hitEnemy(dmg, base.gameObject);
			}
		}
	}
}
