/*
 * Shows a random hero card while the game scene loads, then opens that scene once a timed progress
 * bar finishes. Start picks a hero index from 0 to 9. That one index selects a row in every
 * per-hero table and decides which of three panels to switch on: item bonuses, a four-skill list,
 * or a fixed skill text. Start then launches EndLoading, which advances the bar in 60 steps and
 * loads GamePlay or GamePVP depending on typeLoading. Vietnamese text is used when the device
 * language is Vietnamese, and English otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingGamePlayController : MonoBehaviour
{
	/// <summary>
	/// Progress bar whose clip rectangle EndLoading shifts on each of its 60 steps.
	/// </summary>
	public tk2dClippedSprite clipBar;

	public tk2dSprite[] spriteIconItem;

	public tk2dSprite spriteHero;

	public tk2dTextMesh[] textMeshSkill;

	public tk2dTextMesh textMeshSkillBlackSword;

	public tk2dTextMesh TextmeshNameHero;

	public tk2dTextMesh textMeshDesBlackSword;

	public tk2dTextMesh[] textMeshIncreaseItem;

	public GameObject systemSkill;

	public GameObject systemSkill2;

	public GameObject systemItem;

	/// <summary>
	/// Set once in Start to a value from 0 to 9, and used as the row index into every hero table
	/// below.
	/// </summary>
	private int randomHero;

	/// <summary>
	/// Scene selector read only by EndLoading: 0 loads GamePlay, and any other value loads GamePVP.
	/// </summary>
	public int typeLoading;

	private void Start()
	{
		// WaitForSeconds in EndLoading runs on scaled time, so a time scale of 0 carried over from
		// a paused scene would stall the bar; resetting it to 1 keeps the loader moving.
		Time.timeScale = 1f;
		// The integer overload excludes its upper bound, so this yields 0 to 9, matching the ten
		// entries in nameImageHero and nameHero.
		this.randomHero = UnityEngine.Random.Range(0, 10);
		this.spriteHero.SetSprite(this.nameImageHero[this.randomHero]);
		this.TextmeshNameHero.text = this.nameHero[this.randomHero];
		this.TextmeshNameHero.Commit();
		// nameItem and both bonus tables have only eight rows, so only heroes 0 to 7 may reach
		// this branch; hero 8 gets the skill panel and hero 9 the fixed text.
		if (this.randomHero < 8)
		{
			this.systemItem.SetActive(true);
			// Each nameItem row holds five names, so spriteIconItem must have no more than five
			// elements.
			for (int i = 0; i < this.spriteIconItem.Length; i++)
			{
				this.spriteIconItem[i].SetSprite(this.nameItem[this.randomHero][i]);
			}
			// Each bonus row holds two strings, so textMeshIncreaseItem must have no more than two
			// elements.
			for (int j = 0; j < this.textMeshIncreaseItem.Length; j++)
			{
				if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					this.textMeshIncreaseItem[j].text = this.IncreaseItemVN[this.randomHero][j];
				}
				else
				{
					this.textMeshIncreaseItem[j].text = this.IncreaseItemEN[this.randomHero][j];
				}
				this.textMeshIncreaseItem[j].Commit();
			}
		}
		else if (this.randomHero == 8)
		{
			this.systemSkill.SetActive(true);
			// The skill name tables hold four entries, so textMeshSkill must have no more than
			// four elements.
			for (int k = 0; k < this.textMeshSkill.Length; k++)
			{
				if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					this.textMeshSkill[k].text = this.nameSkillVN[k];
				}
				else
				{
					this.textMeshSkill[k].text = this.nameSkillEN[k];
				}
				this.textMeshSkill[k].Commit();
			}
		}
		else
		{
			// Reached only for hero 9, whose texts are literals here rather than table rows.
			this.systemSkill2.SetActive(true);
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textMeshSkillBlackSword.text = "Ảo ảnh";
				this.textMeshDesBlackSword.text = "Một kẻ tội đồ bán linh hồn cho quỷ.";
			}
			else
			{
				this.textMeshSkillBlackSword.text = "Imitation";
				this.textMeshDesBlackSword.text = "Turned into a terrible dark player to attack.";
			}
			this.textMeshSkillBlackSword.Commit();
			this.textMeshDesBlackSword.Commit();
		}
		// Starts the timer only after the panel text is committed, so the card is filled in before
		// the bar begins to move.
		base.StartCoroutine(this.EndLoading());
	}

	private IEnumerator EndLoading()
	{
		// 60 steps of 0.02 seconds take about 1.2 seconds of scaled time, and the pause of 0.5
		// seconds after the loop brings the total to roughly 1.7 seconds before the scene
		// switches.
		for (int i = 0; i < 60; i++)
		{
			yield return new WaitForSeconds(0.02f);
			// Only x changes, by 0.0165 per step, so after 60 steps x has grown by 0.99; y, width
			// and height stay fixed at 0, 1 and 1.
			this.clipBar.ClipRect = new Rect(this.clipBar.ClipRect.x + 0.0165f, 0f, 1f, 1f);
		}
		yield return new WaitForSeconds(0.5f);
		if (this.typeLoading == 0)
		{
			SceneManager.LoadScene("GamePlay");
		}
		else
		{
			SceneManager.LoadScene("GamePVP");
		}
		yield break;
	}

	/// <summary>
	/// Ten sprite names in hero order, paired index for index with nameHero.
	/// </summary>
	private string[] nameImageHero = new string[]
	{
		"PicDes_EdgeMaster",
		"PicDes_JediMasterYoda",
		"PicDes_GENJYURO",
		"PicDes_MonkeyKing",
		"PicDes_NinjaTurtles",
		"PicDes_Panda",
		"PicDes_Ultraman",
		"PicDes_IronMan",
		"PicDes_BladeMaster",
		"PicDes_DarkBladeMaster"
	};

	/// <summary>
	/// Eight rows of five sprite names, one row for each hero from 0 to 7; there is no row for
	/// heroes 8 and 9.
	/// </summary>
	private string[][] nameItem = new string[][]
	{
		new string[]
		{
			"EdgeMaster_Weapon",
			"EdgeMaster_UpperBody",
			"EdgeMaster_Flag",
			"EdgeMaster_LowerBody",
			"EdgeMaster_Decoration"
		},
		new string[]
		{
			"JediMasterYoda_Weapon",
			"JediMasterYoda_UpperBody",
			"JediMasterYoda_Flag",
			"JediMasterYoda_LowerBody",
			"JediMasterYoda_Decoration"
		},
		new string[]
		{
			"GENJYURO_Weapon",
			"GENJYURO_UpperBody",
			"GENJYURO_Flag",
			"GENJYURO_LowerBody",
			"GENJYURO_Decoration"
		},
		new string[]
		{
			"MonkeyKing_Weapon",
			"MonkeyKing_UpperBody",
			"MonkeyKing_Flag",
			"MonkeyKing_LowerBody",
			"MonkeyKing_Decoration"
		},
		new string[]
		{
			"NinjaTurtles_Weapon",
			"NinjaTurtles_UpperBody",
			"NinjaTurtles_Flag",
			"NinjaTurtles_LowerBody",
			"NinjaTurtles_Decoration"
		},
		new string[]
		{
			"Panda_Weapon",
			"Panda_UpperBody",
			"Panda_Flag",
			"Panda_LowerBody",
			"Panda_Decoration"
		},
		new string[]
		{
			"Ultraman_Weapon",
			"Ultraman_UpperBody",
			"Ultraman_Flag",
			"Ultraman_LowerBody",
			"Ultraman_Decoration"
		},
		new string[]
		{
			"IronMan_Weapon",
			"IronMan_UpperBody",
			"IronMan_Flag",
			"IronMan_LowerBody",
			"IronMan_Decoration"
		}
	};

	/// <summary>
	/// Eight rows of two bonus strings, in the same hero order as IncreaseItemEN so that either
	/// language shows the same bonus.
	/// </summary>
	private string[][] IncreaseItemVN = new string[][]
	{
		new string[]
		{
			"+ 20% Máu",
			"+ 10% ICD"
		},
		new string[]
		{
			"+ 10% IAS",
			"+ 20% ICD"
		},
		new string[]
		{
			"+ 5% Trí Mạng",
			"+ 10% IAS"
		},
		new string[]
		{
			"+ 10% Sát Thương",
			"+ 20% Máu"
		},
		new string[]
		{
			"+ 10% Sát Thương",
			"+ 10% Thủ"
		},
		new string[]
		{
			"+ 30% Máu",
			"+ 10% Thủ"
		},
		new string[]
		{
			"+ 15% Sát Thương",
			"+ 5% Trí Mạng"
		},
		new string[]
		{
			"+ 25% Sát Thương",
			"+ 10% Thủ"
		}
	};

	private string[][] IncreaseItemEN = new string[][]
	{
		new string[]
		{
			"+ 20% Health",
			"+ 10% ICD"
		},
		new string[]
		{
			"+ 10% IAS",
			"+ 20% ICD"
		},
		new string[]
		{
			"+ 5% Crit",
			"+ 10% IAS"
		},
		new string[]
		{
			"+ 10% Damage",
			"+ 20% Health"
		},
		new string[]
		{
			"+ 10% Damage",
			"+ 10% Armor"
		},
		new string[]
		{
			"+ 30% Health",
			"+ 10% Armor"
		},
		new string[]
		{
			"+ 15% Damage",
			"+ 5% Crit"
		},
		new string[]
		{
			"+ 25% Damage",
			"+ 10% Armor"
		}
	};

	/// <summary>
	/// Four skill names, shown only for hero 8, in the same order as nameSkillEN.
	/// </summary>
	private string[] nameSkillVN = new string[]
	{
		"Bách Biến",
		" Kiếm Khí",
		"Bạo Vũ",
		"Giáng Long"
	};

	private string[] nameSkillEN = new string[]
	{
		"Plunge",
		"Gash",
		"Thrust",
		"Wrath"
	};

	private string[] nameHero = new string[]
	{
		"Copper Sword",
		"Star Sword",
		"Samurai",
		"Monkey King",
		"Ninja Turtle",
		"Panda",
		"Superman",
		"Iron Man",
		"Fabulous Sword",
		"Dark Sword"
	};
}
