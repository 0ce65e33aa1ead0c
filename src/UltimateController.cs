/*
 * Fills the ultimate gauge one step a second over 32 steps by moving clipUltimate's clip rect, and
 * shows FIRE once it is full. Reset empties the gauge after use, Recover fills it at once, and
 * when Tutorial is 0 the gauge starts full.
 */
using UnityEngine;

public class UltimateController : MonoBehaviour
{
	public GameObject BGUltimate;

	public GameObject FIRE;

	public tk2dClippedSprite clipUltimate;

	private int countUltimate;

	private void Start()
	{
		countUltimate = 0;
		if (GameManager.Tutorial == 0)
		{
			countUltimate = 32;
		}
		CountTime();
	}

	private void CountTime()
	{
		countUltimate++;
		if (countUltimate < 32)
		{
			clipUltimate.ClipRect = new Rect(0f, -1f + countUltimate / 32f, 1f, 1f);
		}
		if (countUltimate >= 32)
		{
			countUltimate = 32;
			FIRE.SetActive(true);
			clipUltimate.ClipRect = new Rect(0f, 0f, 1f, 1f);
		}
		// Schedules itself every second with no end, so after Reset the gauge starts filling again
		// by itself.
		Invoke("CountTime", 1f);
	}

	public void Ultimate()
	{
		GameManager.isStop = true;
		BGUltimate.SetActive(true);
	}

	public void Reset()
	{
		FIRE.SetActive(false);
		countUltimate = 0;
		clipUltimate.ClipRect = new Rect(0f, -1f, 1f, 1f);
	}

	public void Recover()
	{
		FIRE.SetActive(true);
		clipUltimate.ClipRect = new Rect(0f, 0f, 1f, 1f);
		countUltimate = 32;
	}
}
