/*
 * Runs the ultimate's timed phase: a clipped sprite drains as a countdown bar while a coroutine
 * waits out the same duration, then frees enemies, resets trail, ultimate and player, clears
 * GameManager.isStop and hides itself.
 */
using UnityEngine;
using System.Collections;

public class BGUltimateController : MonoBehaviour {
	float timeUltimate;
	public PlayerController _Player;
	public tk2dClippedSprite clip;
	int count;
	int countMax;
	public TrailController trail;
	public UltimateController ultimate;
	void OnEnable()
	{
		timeUltimate = 8+GameManager.InfoTalent1[7][GameManager.levelTalent1[7]];
		// The cast truncates before the multiply at 20 ticks per second, so 8.5 seconds gives 8 *
		// 20 = 160 ticks.
		count = (int)timeUltimate * 20;
		countMax = count;
		CountTime ();
		StartCoroutine (EndUltimate ());
	}
	void CountTime()
	{
		count--;
		clip.ClipRect = new Rect (0, -1f+(1f-((float)count / countMax)), 1, 1);
		if (count > 0) {
			Invoke ("CountTime", 0.05f);
		}
	}
	IEnumerator EndUltimate()
	{
		yield return new WaitForSeconds (timeUltimate);
		for (int i = 0; i < GameManager.Enemy.Count; i++) {
			if (GameManager.Enemy [i]) {
				if (GameManager.Enemy [i].tag == "Enemy" || GameManager.Enemy [i].tag == "Boss") {
					GameManager.Enemy [i].gameObject.GetComponent<EnemyController> ().CompleteUltimate ();
				}
			}
		}
		trail.ResetCount ();
		ultimate.Reset ();
		_Player.ReturnPos ();
		GameManager.isStop = false;
		gameObject.SetActive (false);
	}
}
