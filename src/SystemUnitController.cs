using System;
using UnityEngine;

public class SystemUnitController : MonoBehaviour
{
	/// <summary>
	/// Each enable resets the panel to unit 0, so a unit picked before the panel was hidden is not
	/// kept. When GameManager.Tutorial is 2, a tutorial marker is spawned, parented to the upgrade
	/// button and placed at z -2 in front of it. It also gets a back-reference to this panel.
	/// </summary>
	private void OnEnable()
	{
		this.SetInfoUnit(0);
		if (GameManager.Tutorial == 2)
		{
			this.tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
			this.tu.transform.parent = this.btnUpgradeExp;
			this.tu.transform.position = new Vector3(this.btnUpgradeExp.position.x, this.btnUpgradeExp.position.y, -2f);
			this.tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			this.tu.GetComponent<TutorialController>().SystemUnitCon = base.gameObject;
		}
	}

	private void OnclickbtnUnit(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundBtnAll();
		// The index from the clicked item's IndexController drives both the preview animation and
		// the stats, so it must be a valid row in every per-unit table below.
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		this.unit.GetComponent<UnitShopAnimController>().SetAnimationUnit("UnitSkeleton/", index);
		this.SetInfoUnit(index);
	}

	/// <summary>
	/// Fills the stat panel for unit id. Skill slot i is shown only when i is below
	/// maxSkillUnit[id]. For example, id 3 shows slot 0 and hides the rest.
	/// </summary>
	public void SetInfoUnit(int id)
	{
		for (int i = 0; i < this.boxSkillUnit.Length; i++)
		{
			if (i < this.maxSkillUnit[id])
			{
				this.boxSkillUnit[i].enabled = true;
				this.spriteSkill[i].gameObject.SetActive(true);
				this.spriteSkill[i].SetSprite(this.nameSpriteSkill[id][i]);
			}
			else
			{
				this.boxSkillUnit[i].enabled = false;
				this.spriteSkill[i].gameObject.SetActive(false);
			}
		}
		this.textMeshEXPUnit.text = GameManager.EXPUnit[id].ToString();
		this.textMeshEXPUnit.Commit();
		// Attack speed is shown as 100 plus the talent value at row 2 of InfoTalent3 for the
		// current talent level.
		this.textMeshIAS.text = (100f + GameManager.InfoTalent3[2][GameManager.levelTalent3[2]]).ToString();
		this.textMeshIAS.Commit();
		if (GameManager.levelUnit[id] != 0)
		{
			// Stats grow linearly with level, then a talent percentage is added and truncated to
			// int. Unit 0 at level 3 gives 69 + 2*18 = 105 damage. With a talent value of 10, 10.5
			// is added as 10, so the result is 115.
			this.damageofUnit = this.BaseDmg[id] + (GameManager.levelUnit[id] - 1) * this.IncreaseDamage[id];
			this.IncreaseDmg = this.damageofUnit * GameManager.InfoTalent3[1][GameManager.levelTalent3[1]] / 100f;
			this.damageofUnit += (int)this.IncreaseDmg;
			// The same rule applies to health. Unit 0 at level 3 gives 2750 + 2*712 = 4174 before
			// the row-6 talent bonus.
			this.healthofUnit = this.BaseHP[id] + (GameManager.levelUnit[id] - 1) * this.IncreaseHealth[id];
			this.IncreaseHP = (int)(this.healthofUnit * GameManager.InfoTalent3[6][GameManager.levelTalent3[6]] / 100f);
			this.healthofUnit += this.IncreaseHP;
			// maxEXPUnit is indexed by level minus one, so level 1 reads entry 0.
			this.textMeshMaxEXP.text = GameManager.maxEXPUnit[GameManager.levelUnit[id] - 1].ToString();
			this.textMeshMaxEXP.Commit();
			this.textMeshLevel.text = GameManager.levelUnit[id].ToString();
			this.textMeshLevel.Commit();
			this.textMeshDamage.text = this.damageofUnit.ToString();
			this.textMeshDamage.Commit();
			this.textMeshHP.text = this.healthofUnit.ToString();
			this.textMeshHP.Commit();
			// Level 40 skips the EXP ratio and uses the same fixed rect as the level-0 branch.
			if (GameManager.levelUnit[id] == 40)
			{
				this.clipEXP.ClipRect = new Rect(-1f, 0f, 1f, 1f);
			}
			else
			{
				this.clipEXP.ClipRect = new Rect(-1f + GameManager.EXPUnit[id] / GameManager.maxEXPUnit[GameManager.levelUnit[id] - 1], 0f, 1f, 1f);
			}
		}
		else
		{
			// Level 0 is shown as level 1: the base stats plus talent bonuses, and maxEXPUnit[0].
			this.IncreaseDmg = this.BaseDmg[id] * GameManager.InfoTalent3[1][GameManager.levelTalent3[1]] / 100f;
			this.damageofUnit = this.BaseDmg[id] + (int)this.IncreaseDmg;
			this.IncreaseHP = (int)(this.BaseHP[id] * GameManager.InfoTalent3[6][GameManager.levelTalent3[6]] / 100f);
			this.healthofUnit = this.BaseHP[id] + this.IncreaseHP;
			this.textMeshMaxEXP.text = GameManager.maxEXPUnit[0].ToString();
			this.textMeshMaxEXP.Commit();
			this.textMeshLevel.text = "1";
			this.textMeshLevel.Commit();
			this.textMeshDamage.text = this.damageofUnit.ToString();
			this.textMeshDamage.Commit();
			this.textMeshHP.text = this.healthofUnit.ToString();
			this.textMeshHP.Commit();
			this.clipEXP.ClipRect = new Rect(-1f, 0f, 1f, 1f);
		}
	}

	private void OnclickSkillUnit(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundBtnAll();
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		// Passes the clicked skill index to the preview animation. Index 2 is passed a second
		// time.
		this.unit.GetComponent<UnitShopAnimController>().SetSkill(index);
		if (index == 2)
		{
			this.unit.GetComponent<UnitShopAnimController>().SetSkill(index);
		}
	}

	public void OnclickUpgradeEXP()
	{
		AudioController.Instance.SoundBtnAll();
		// Opens the upgrade panel as a child at local origin and gives it this object, so the
		// panel can refer back here. Clicking also removes the tutorial marker if one was spawned.
		GameObject upgradeEXP = UnityEngine.Object.Instantiate(Resources.Load("Menu/UpgradeEXP")) as GameObject;
		upgradeEXP.transform.parent = base.transform;
		upgradeEXP.transform.localPosition = Vector3.zero;
		upgradeEXP.GetComponent<UpgradeEXPController>().systemUnit = base.gameObject;
		if (this.tu != null)
		{
			UnityEngine.Object.Destroy(this.tu);
		}
	}

	public void AfterTutoUpgradeExp()
	{
		// Forwards the end of the upgrade tutorial to the assigned SkillController.
		this.SkillCon.TutorialFinish();
	}

	public GameObject unit;

	/// <summary>
	/// Parallel with spriteSkill. Both must be at least as long as the largest maxSkillUnit value
	/// used.
	/// </summary>
	public BoxCollider[] boxSkillUnit;

	public tk2dSprite[] spriteSkill;

	public tk2dTextMesh textMeshLevel;

	public tk2dTextMesh textMeshDamage;

	public tk2dTextMesh textMeshHP;

	public tk2dTextMesh textMeshIAS;

	public tk2dTextMesh textMeshEXPUnit;

	public tk2dTextMesh textMeshMaxEXP;

	public tk2dClippedSprite clipEXP;

	private float healthofUnit;

	private int damageofUnit;

	private float IncreaseHP;

	private float IncreaseDmg;

	/// <summary>
	/// The tutorial marker. It is null unless OnEnable ran during tutorial step 2.
	/// </summary>
	private GameObject tu;

	/// <summary>
	/// These per-unit tables are all indexed by unit id, with eight rows each. Each row's length
	/// here equals the matching maxSkillUnit entry, so SetInfoUnit never reads past a row.
	/// </summary>
	private string[][] nameSpriteSkill = new string[][]
	{
		new string[]
		{
			"TaurenChieftain_Skill1",
			"TaurenChieftain_Skill2"
		},
		new string[]
		{
			"Thrall_Skill1",
			"Thrall_Skill2"
		},
		new string[]
		{
			"Malfurion_Skill1",
			"Malfurion_Skill2"
		},
		new string[]
		{
			"Illidan_Skill1"
		},
		new string[]
		{
			"Tyrande_Skill1",
			"Tyrande_Skill2"
		},
		new string[]
		{
			"Jaina_Skill1",
			"Jaina_Skill2"
		},
		new string[]
		{
			"Naaru_Skill1",
			"Naaru_Skill2",
			"Naaru_Skill3"
		},
		new string[]
		{
			"Uther_Skill1",
			"Uther_Skill2",
			"Uther_Skill3"
		}
	};

	private int[] maxSkillUnit = new int[]
	{
		2,
		2,
		2,
		1,
		2,
		2,
		3,
		3
	};

	private int[] IncreaseDamage = new int[]
	{
		18,
		25,
		32,
		38,
		45,
		51,
		126,
		188
	};

	private int[] IncreaseHealth = new int[]
	{
		712,
		446,
		318,
		557,
		1045,
		1122,
		1528,
		3000
	};

	private int[] BaseDmg = new int[]
	{
		69,
		72,
		72,
		75,
		81,
		83,
		155,
		268
	};

	private int[] BaseHP = new int[]
	{
		2750,
		2610,
		2595,
		4072,
		4200,
		4215,
		5826,
		8200
	};

	public Transform btnUpgradeExp;

	public SkillController SkillCon;
}
