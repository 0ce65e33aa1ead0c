/*
 * Runs the popup that spends EXP items on units: it scales in, shows the selected unit's level,
 * EXP and bar from GameManager, and lets the player pick a unit and one of two items. On upgrade
 * it adds EXP, levels up through Tinh, then refreshes itself and SystemUnitController. Tutorial
 * steps place a hint object, tracked in tu, on the upgrade and close buttons.
 */
using UnityEngine;
using DG.Tweening;
public class UpgradeEXPController : MonoBehaviour {
	int IdUnit;
	int IdItemEXP;
	public GameObject board;
	public GameObject selected;
	public GameObject systemUnit;
	public GameObject[] tick;
	public GameObject btnUpgradeExP;
	public tk2dSprite spriteIcon;
	public tk2dTextMesh textMeshLevelSelect;
	public tk2dTextMesh[] textMeshLevelUnit;
	public tk2dTextMesh[] textMeshnumberItem;
	public tk2dTextMesh textMeshMaxEXP;
	public tk2dTextMesh textMeshEXPUnit;
	public tk2dClippedSprite clipEXP;
	public Transform[] posUnit;
	public Transform Icon;
	public Transform btnUpgradeExp;
	public Transform btnClose;
	/// <summary>
	/// Avatar sprites indexed by IdUnit, which starts at 0 and later comes from the IndexController
	/// on a clicked unit.
	/// </summary>
	string[] nameSprite={"Avatar_TaurenChieftain","Avatar_Thrall","Avatar_Malfurion","Avatar_Illidan","Avatar_Tyrande","Avatar_Jaina","Avatar_Naaru_normal","Avatar_Uther_normal"};
	void Start()
	{
		board.transform.localScale = new Vector3(0.1f, 0.1f,0.1f);
		board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear).OnComplete(FinishTutorial);
		SetUnit();
	}
	GameObject tu;
	/// <summary>
	/// Runs when the scale-in finishes, so the hint is placed over the button at its final
	/// position.
	/// </summary>
	void FinishTutorial()
	{
		if (GameManager.Tutorial == 2) {
			tu=Instantiate (Resources.Load ("Tutorial")) as GameObject;
			tu.transform.position = new Vector3 (btnUpgradeExp.position.x, btnUpgradeExp.position.y, -2);
			tu.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			tu.GetComponent<TutorialController> ().systemUpgradeEXP = gameObject;
		}
	}
	public void OnclickClose()
	{
		board.transform.DOScale(new Vector3(0.1f, 0.1f,0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
		// Only at tutorial step 3 with TutorialNoSave 1 does closing remove the hint and tell
		// SystemUnitController the step is done.
		if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1) {
			if (tu != null) {
				Destroy (tu);
			}
			systemUnit.GetComponent<SystemUnitController> ().AfterTutoUpgradeExp ();
		}
	}
	void Delete()
	{
		Destroy (gameObject);
	}
	void SetUnit()
	{
		spriteIcon.SetSprite (nameSprite [IdUnit]);
		textMeshEXPUnit.text = GameManager.EXPUnit [IdUnit].ToString ();
		textMeshEXPUnit.Commit ();
		// Level 0 is shown as level 1 with maxEXPUnit[0], a hidden upgrade button and the bar rect
		// at -1; level 40 hides the button and uses the same rect.
		if (GameManager.levelUnit [IdUnit] != 0) {
			textMeshLevelSelect.text = GameManager.levelUnit [IdUnit].ToString ();
			textMeshLevelSelect.Commit ();
			textMeshMaxEXP.text = GameManager.maxEXPUnit [GameManager.levelUnit [IdUnit] - 1].ToString ();
			textMeshMaxEXP.Commit ();
			if (GameManager.levelUnit [IdUnit] == 40) {
				btnUpgradeExP.SetActive (false);
				clipEXP.ClipRect = new Rect (-1, 0, 1, 1);
			} else {
				btnUpgradeExP.SetActive (true);
				// The bar's x shifts from -1 by EXP over the threshold for the current level,
				// which is stored at index level minus one.
				clipEXP.ClipRect = new Rect (-1 + GameManager.EXPUnit [IdUnit] / GameManager.maxEXPUnit [GameManager.levelUnit [IdUnit] - 1], 0, 1, 1);
			}
		} else {
			textMeshLevelSelect.text = "1";
			textMeshLevelSelect.Commit ();
			textMeshMaxEXP.text = GameManager.maxEXPUnit [0].ToString ();
			textMeshMaxEXP.Commit ();
			btnUpgradeExP.SetActive (false);
			clipEXP.ClipRect = new Rect (-1, 0, 1, 1);
		}
		for(int i=0;i<textMeshLevelUnit.Length;i++)
		{
			if (GameManager.levelUnit [i] != 0) {
				textMeshLevelUnit [i].text = GameManager.levelUnit [i].ToString ();
				textMeshLevelUnit [i].Commit ();
			} else {
				textMeshLevelUnit [i].text = "1";
				textMeshLevelUnit [i].Commit ();
			}
		}
		// Only two item counts exist, matching the two tick objects toggled in OnclickItem.
		for (int i = 0; i < 2; i++) {
			textMeshnumberItem [i].text = "x "+GameManager.numberItems [i].ToString ();
			textMeshnumberItem [i].Commit ();
		}
	}
	void OnclickUnit(tk2dUIItem uiitem)
	{
		IdUnit = uiitem.gameObject.GetComponent<IndexController> ().index;
		SetUnit ();
		selected.transform.parent = posUnit [IdUnit];
		selected.transform.localPosition =Vector3.zero;
	}
	public void OnclickUpgradeExpUnit()
	{
		// An item is spent only when one is left and the unit is under the level 40 cap; item 0
		// adds 5000 EXP, any other item 1000.
		if (GameManager.numberItems [IdItemEXP] > 0 && GameManager.levelUnit [IdUnit] < 40) {
			GameManager.numberItems [IdItemEXP]--;
			if (IdItemEXP == 0) {
				GameManager.EXPUnit [IdUnit] += 5000;
			} else {
				GameManager.EXPUnit [IdUnit] += 1000;
			}
			GameObject _EffEXP = Instantiate (Resources.Load ("Menu/EffEXP")) as GameObject;
			_EffEXP.transform.parent = Icon;
			_EffEXP.transform.localPosition = new Vector3 (0, -0.4f, 0);
			Tinh ();
		}
		if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 10) {
			tu.transform.position = btnClose.position;
		}
	}
	void OnclickItem(tk2dUIItem uiitem)
	{
		IdItemEXP = uiitem.gameObject.GetComponent<IndexController> ().index;
		for (int i = 0; i < 2; i++) {
			if (i == IdItemEXP) {
				tick [i].SetActive (true);
			} else {
				tick [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Rolls excess EXP over one level per call and recurses; e.g. with EXP 7000 and a threshold of
	/// 4000 for the current level, EXP becomes 3000 and the level rises by one before the next
	/// threshold is checked. Reaching 40 zeroes EXP, and the UI and SystemUnitController refresh
	/// once at the end.
	/// </summary>
	void Tinh()
	{
		
		if (GameManager.EXPUnit [IdUnit] >= GameManager.maxEXPUnit [GameManager.levelUnit [IdUnit] - 1] && GameManager.levelUnit [IdUnit] < 40) {
			GameManager.EXPUnit [IdUnit] -= GameManager.maxEXPUnit [GameManager.levelUnit [IdUnit] - 1];
			GameManager.levelUnit [IdUnit]++;
			if (GameManager.levelUnit [IdUnit] == 40) {
				GameManager.EXPUnit [IdUnit] = 0;
			}
			Tinh ();
		} else {
			SetUnit ();
			systemUnit.GetComponent<SystemUnitController> ().SetInfoUnit (IdUnit);
		}
	}
}
