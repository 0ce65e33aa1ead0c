/*
 * Drives one summon card for the battle slot typeOfCard. Start reads which unit
 * GameManager.unitBattle puts in that slot and sets its icon, or hides the card when the slot
 * holds -1. Outside the tutorial it also locks the card for an opening cooldown. A click spawns
 * that unit at posPlayer, adds it to GameManager.AllUnit and counts it for missions. The card then
 * stays locked, with its collider off and Layermask shown, while the mask's clip rect shrinks once
 * a second.
 */
using System.Collections;
using UnityEngine;

public class UnitCardController : MonoBehaviour
{
	public int typeOfCard;

	private float timeCooldown;

	private float timeCooldownStart;

	public GameObject Layermask;

	public tk2dSprite Sprite;

	public Transform posPlayer;

	private string[] nameIcon = new string[8] { "Icon_TaurenChieftain", "Icon_Thrall", "Icon_Malfurion", "Icon_Illidan", "Icon_Tyrande", "Icon_Jaina", "Icon_Naaru", "Icon_Uther" };

	private int countStart;

	private int count;

	private void Start()
	{
		// Both cooldowns are 40 seconds minus a talent value; a value of 10 gives 30 seconds.
		// Talent 3 sets the opening lock and talent 0 the lock after each summon.
		timeCooldownStart = 40f - GameManager.InfoTalent3[3][GameManager.levelTalent3[3]];
		timeCooldown = 40f - GameManager.InfoTalent3[0][GameManager.levelTalent3[0]];
		count = (int)timeCooldown;
		countStart = (int)timeCooldownStart;
		if (GameManager.unitBattle[typeOfCard] != -1)
		{
			Sprite.SetSprite(nameIcon[GameManager.unitBattle[typeOfCard]]);
			Layermask.GetComponent<tk2dClippedSprite>().SetSprite(nameIcon[GameManager.unitBattle[typeOfCard]]);
			// Cards for units other than 2 and 6 are raised to y 0.66.
			if (GameManager.unitBattle[typeOfCard] != 2 && GameManager.unitBattle[typeOfCard] != 6)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x, 0.66f, 0f);
			}
			if (GameManager.Tutorial != 0)
			{
				StartCoroutine(CooldownBoxStart());
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	public void OnclickCard()
	{
		StartCoroutine(CooldownBox());
		GameObject unit = Object.Instantiate(Resources.Load("Unit/" + GameManager.unitBattle[typeOfCard]), posPlayer.position, Quaternion.identity) as GameObject;
		GameManager.AllUnit.Add(unit);
		// Unit n, from 0 to 7, adds one to mission counter 20 + n.
		switch (GameManager.unitBattle[typeOfCard])
		{
		case 0:
			GameManager.progressMision[20]++;
			break;
		case 1:
			GameManager.progressMision[21]++;
			break;
		case 2:
			GameManager.progressMision[22]++;
			break;
		case 3:
			GameManager.progressMision[23]++;
			break;
		case 4:
			GameManager.progressMision[24]++;
			break;
		case 5:
			GameManager.progressMision[25]++;
			break;
		case 6:
			GameManager.progressMision[26]++;
			break;
		case 7:
			GameManager.progressMision[27]++;
			break;
		}
	}

	private IEnumerator CooldownBox()
	{
		GetComponent<Collider>().enabled = false;
		Layermask.SetActive(true);
		CountTime();
		yield return new WaitForSeconds(timeCooldown);
		Layermask.SetActive(false);
		GetComponent<Collider>().enabled = true;
	}

	private IEnumerator CooldownBoxStart()
	{
		GetComponent<Collider>().enabled = false;
		Layermask.SetActive(true);
		CountTimeStart();
		yield return new WaitForSeconds(timeCooldownStart);
		Layermask.SetActive(false);
		GetComponent<Collider>().enabled = true;
	}

	private void CountTime()
	{
		count--;
		// The int count is divided by a float, so with a 30-second cooldown the rect moves from
		// about -0.033 at count 29 to -1 at count 0. count is then reset so the next summon starts
		// from a full mask.
		Layermask.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, -(1f - count / timeCooldown), 1f, 1f);
		if (count <= 0)
		{
			count = (int)timeCooldown;
			CancelInvoke("CountTime");
		}
		else
		{
			Invoke("CountTime", 1f);
		}
	}

	private void CountTimeStart()
	{
		countStart--;
		// countStart is never reset, since the opening cooldown runs only once.
		Layermask.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, -(1f - countStart / timeCooldownStart), 1f, 1f);
		if (countStart <= 0)
		{
			CancelInvoke("CountTimeStart");
		}
		else
		{
			Invoke("CountTimeStart", 1f);
		}
	}
}
