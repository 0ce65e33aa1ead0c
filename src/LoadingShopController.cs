/*
 * Shows a random unit card with its skills while the shop scene loads, then opens the Shop scene
 * when a timed bar completes. Start first flips a coin between two unit groups. It then picks a
 * unit within that group, and the unit index decides which of four skill panels (one, two, three
 * or four skills) is switched on. That same index selects rows from the parallel name, image and
 * description tables, in Vietnamese or English by device language. EndLoading runs the same
 * 60-step bar timing as the game loader and always ends in the Shop scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingShopController : MonoBehaviour
{
	/// <summary>
	/// Progress bar that EndLoading moves once per step.
	/// </summary>
	public tk2dClippedSprite clipBar;

	public tk2dSprite spriteSkill1;

	public tk2dSprite spriteSkill2;

	public tk2dSprite spriteHero;

	public tk2dSprite spriteHero1;

	public tk2dSprite sprite1Skill;

	public tk2dSprite[] sprite3Skill;

	public tk2dTextMesh textMeshname;

	public tk2dTextMesh textMesh1Skill;

	public tk2dTextMesh[] textMesh2Skill;

	public tk2dTextMesh[] textMesh3Skill;

	public tk2dTextMesh[] textMesh4Skill;

	public tk2dTextMesh textMesh1DesSkill;

	public tk2dTextMesh[] textMesh2DesSkill;

	public tk2dTextMesh[] textMesh3DesSkill;

	public tk2dTextMesh[] textMesh4DesSkill;

	/// <summary>
	/// 0 selects the first group (nameSoldier1, 13 units) and 1 selects the second (nameSoldier2,
	/// 14 units).
	/// </summary>
	private int randomType;

	/// <summary>
	/// A unit index within the group chosen by randomType; its range is 0 to 12 for group 0 and 0
	/// to 13 for group 1.
	/// </summary>
	private int randomHero;

	public GameObject system1Skill;

	public GameObject system2Skill;

	public GameObject system3Skill;

	public GameObject system4Skill;

	private void Start()
	{
		Time.timeScale = 1f;
		// Clears this GameManager flag before the shop opens; the flag's meaning is defined where
		// GameManager reads it.
		GameManager.isMSGamePlay = false;
		// The integer overload excludes 2, so the only results are 0 and 1, each with equal
		// chance.
		this.randomType = UnityEngine.Random.Range(0, 2);
		if (this.randomType == 0)
		{
			this.spriteHero.gameObject.SetActive(true);
			// 0 to 12, matching the 13 entries in nameSoldier1 and nameImageHero1.
			this.randomHero = UnityEngine.Random.Range(0, 13);
			this.textMeshname.text = this.nameSoldier1[this.randomHero];
			this.textMeshname.Commit();
			this.spriteHero.SetSprite(this.nameImageHero1[this.randomHero]);
			// The two-skill tables have 12 rows, so units 0 to 11 use them; unit 12 falls through
			// to the four-skill panel.
			if (this.randomHero < 12)
			{
				// Each two-skill row has two entries, so textMesh2Skill must have no more than two
				// elements and textMesh2DesSkill at least as many as textMesh2Skill.
				this.system2Skill.SetActive(true);
				this.spriteSkill1.SetSprite(this.nameImageskill1[this.randomHero]);
				this.spriteSkill2.SetSprite(this.nameImageskill2[this.randomHero]);
				// The loop count comes from textMesh2Skill alone; textMesh2DesSkill is indexed
				// with the same i.
				for (int i = 0; i < this.textMesh2Skill.Length; i++)
				{
					if (Application.systemLanguage == SystemLanguage.Vietnamese)
					{
						this.textMesh2Skill[i].text = this.name2skillVN[this.randomHero][i];
						this.textMesh2DesSkill[i].text = this.des2skillVN[this.randomHero][i];
					}
					else
					{
						this.textMesh2Skill[i].text = this.name2skillEN[this.randomHero][i];
						this.textMesh2DesSkill[i].text = this.des2skillEN[this.randomHero][i];
					}
					this.textMesh2Skill[i].Commit();
				}
			}
			else
			{
				// Reached only for unit 12 of group 0; its four skills come from fixed
				// one-dimensional tables, so the unit index is not used here.
				this.system4Skill.SetActive(true);
				// The four-skill tables hold four entries, so textMesh4Skill must have no more
				// than four elements and textMesh4DesSkill at least as many.
				for (int j = 0; j < this.textMesh4Skill.Length; j++)
				{
					if (Application.systemLanguage == SystemLanguage.Vietnamese)
					{
						this.textMesh4Skill[j].text = this.name4skillVN[j];
						this.textMesh4DesSkill[j].text = this.des4skillVN[j];
					}
					else
					{
						this.textMesh4Skill[j].text = this.name4skillEN[j];
						this.textMesh4DesSkill[j].text = this.des4skillEN[j];
					}
					this.textMesh4Skill[j].Commit();
				}
			}
		}
		else
		{
			this.spriteHero1.gameObject.SetActive(true);
			// 0 to 13, matching the 14 entries in nameSoldier2 and nameImageHero2.
			this.randomHero = UnityEngine.Random.Range(0, 14);
			this.textMeshname.text = this.nameSoldier2[this.randomHero];
			this.textMeshname.Commit();
			this.spriteHero1.SetSprite(this.nameImageHero2[this.randomHero]);
			// Units 0 to 11 have one skill each from the 12-entry single-skill tables; units 12
			// and 13 go to the three-skill panel.
			if (this.randomHero < 12)
			{
				this.system1Skill.SetActive(true);
				this.sprite1Skill.SetSprite(this.nameImage1skill[this.randomHero]);
				if (Application.systemLanguage == SystemLanguage.Vietnamese)
				{
					this.textMesh1Skill.text = this.name1skillVN[this.randomHero];
					this.textMesh1DesSkill.text = this.des1skillVN[this.randomHero];
				}
				else
				{
					this.textMesh1Skill.text = this.name1skillEN[this.randomHero];
					this.textMesh1DesSkill.text = this.des1skillEN[this.randomHero];
				}
				this.textMesh1Skill.Commit();
			}
			else
			{
				// Example: unit 13 gives row 13 - 12 = 1, so it reads the second row of every
				// three-skill table.
				this.system3Skill.SetActive(true);
				// Each three-skill row has three entries, so sprite3Skill must have no more than
				// three elements, and textMesh3Skill and textMesh3DesSkill need at least as many.
				for (int k = 0; k < this.sprite3Skill.Length; k++)
				{
					this.sprite3Skill[k].SetSprite(this.nameImage3skill[this.randomHero - 12][k]);
					if (Application.systemLanguage == SystemLanguage.Vietnamese)
					{
						this.textMesh3Skill[k].text = this.name3skillVN[this.randomHero - 12][k];
						this.textMesh3DesSkill[k].text = this.des3skillVN[this.randomHero - 12][k];
					}
					else
					{
						this.textMesh3Skill[k].text = this.name3skillEN[this.randomHero - 12][k];
						this.textMesh3DesSkill[k].text = this.des3skillEN[this.randomHero - 12][k];
					}
					this.textMesh3Skill[k].Commit();
				}
			}
		}
		// Starts the bar only after the chosen panel has been filled.
		base.StartCoroutine(this.EndLoading());
	}

	private IEnumerator EndLoading()
	{
		int i = 0;
		// 60 waits of 0.02 seconds plus the final 0.5 seconds give about 1.7 seconds of scaled
		// time, which is why Start resets timeScale to 1 first.
		while (i < 60)
		{
			yield return new WaitForSeconds(0.02f);
			// Adds 0.0165 to the rectangle's x on each step, 0.99 in total; the other three values
			// stay fixed.
			this.clipBar.ClipRect = new Rect(this.clipBar.ClipRect.x + 0.0165f, 0f, 1f, 1f);
			i++;
		}
		yield return new WaitForSeconds(0.5f);
		// Unlike the game loader, this always opens the Shop scene.
		SceneManager.LoadScene("Shop");
		yield break;
	}

	/// <summary>
	/// Group 0 display names, index-aligned with nameImageHero1; the first 12 also line up with the
	/// two-skill tables.
	/// </summary>
	private string[] nameSoldier1 = new string[]
	{
		"Iron Bull",
		"Wise Prodigy",
		"Fancy Prophet",
		"Jade Warrior",
		"Fast Shaman",
		"Shaden",
		"Frost",
		"Messy Devil",
		"Venom",
		"Sparks",
		"Frozenstar",
		"Moon Halo",
		"Spitfire"
	};

	/// <summary>
	/// Group 1 display names, index-aligned with nameImageHero2; the first 12 line up with the
	/// single-skill tables and the last two with the three-skill tables.
	/// </summary>
	private string[] nameSoldier2 = new string[]
	{
		"Quick Raccoon",
		"Silver Wolf",
		"Dark Archer",
		"Cool Slayer",
		"Heavy Step",
		"Nightleaf",
		"Gecko",
		"Star Sentinel",
		"Huge Fighter",
		"Royal Devil",
		"Mammoth Bear",
		"Prince of Darkness",
		"Incognito",
		"Gorgeous Guard"
	};

	/// <summary>
	/// Thirteen portrait sprite names for group 0, in nameSoldier1 order.
	/// </summary>
	private string[] nameImageHero1 = new string[]
	{
		"PicDes_TaurenChieftain",
		"PicDes_Thrall",
		"PicDes_Malfurion",
		"PicDes_Hellscream",
		"PicDes_Guldan",
		"PicDes_Anubarak",
		"PicDes_KelThuzad",
		"PicDes_DreadLord",
		"PicDes_Kiljaeden",
		"PicDes_Alysrazor",
		"PicDes_Jaina",
		"PicDes_Tyrande",
		"PicDes_Ragnaros"
	};

	/// <summary>
	/// Fourteen portrait sprite names for group 1, in nameSoldier2 order.
	/// </summary>
	private string[] nameImageHero2 = new string[]
	{
		"PicDes_Grunt",
		"PicDes_Raider",
		"PicDes_Archer",
		"PicDes_Shaman",
		"PicDes_MountainGiant",
		"PicDes_Treant",
		"PicDes_Ghost",
		"PicDes_Rotundjere",
		"PicDes_Infernal",
		"PicDes_DoomGuard",
		"PicDes_TeddyBear",
		"PicDes_Illidan",
		"PicDes_Naaru",
		"PicDes_Uther"
	};

	/// <summary>
	/// First-skill icons for group 0 units 0 to 11, paired with nameImageskill2 at the same index.
	/// </summary>
	private string[] nameImageskill1 = new string[]
	{
		"TaurenChieftain_Skill1",
		"Thrall_Skill1",
		"Malfurion_Skill1",
		"SkillIcon1_Hellscream",
		"SkillIcon1_Guldan",
		"SkillIcon1_Anubarak",
		"SkillIcon1_KelThuzad",
		"SkillIcon1_DreadLord",
		"SkillIcon1_Kiljaeden",
		"SkillIcon1_Alysrazor",
		"Jaina_Skill1",
		"Tyrande_Skill1"
	};

	/// <summary>
	/// Second-skill icons for group 0 units 0 to 11.
	/// </summary>
	private string[] nameImageskill2 = new string[]
	{
		"TaurenChieftain_Skill2",
		"Thrall_Skill2",
		"Malfurion_Skill2",
		"SkillIcon2_Hellscream",
		"SkillIcon2_Guldan",
		"SkillIcon2_Anubarak",
		"SkillIcon2_KelThuzad",
		"SkillIcon2_DreadLord",
		"SkillIcon2_Kiljaeden",
		"SkillIcon2_Alysrazor",
		"Jaina_Skill2",
		"Tyrande_Skill2"
	};

	/// <summary>
	/// Single-skill icons for group 1 units 0 to 11.
	/// </summary>
	private string[] nameImage1skill = new string[]
	{
		"SkillIcon_Grunt",
		"SkillIcon_Raider",
		"SkillIcon_Archer",
		"SkillIcon_Shaman",
		"SkillIcon_MountainGiant",
		"SkillIcon_Treant",
		"SkillIcon_Ghost",
		"SkillIcon_Rotundjere",
		"SkillIcon_Infernal",
		"SkillIcon_DoomGuard",
		"SkillIcon_MiniBear",
		"Illidan_Skill1"
	};

	/// <summary>
	/// Two rows of three icons, reached through unit index minus 12, so row 0 is group 1 unit 12
	/// and row 1 is unit 13.
	/// </summary>
	private string[][] nameImage3skill = new string[][]
	{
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

	/// <summary>
	/// Single-skill names for group 1 units 0 to 11, in the same order as name1skillEN.
	/// </summary>
	private string[] name1skillVN = new string[]
	{
		"Rìu Khát Máu",
		"Tiếng sói tru",
		"Nhất tiễn xạ",
		"Sức mạnh của sấm sét",
		"Cây khổng lồ",
		"Sức mạnh của tự nhiên",
		"Quả cầu lửa",
		"Triệu hồi lính xương",
		"Hòn đá xanh",
		"Thanh kiếm ác quỷ",
		"Gấu bạo chúa",
		"Biến Ảnh"
	};

	private string[] name1skillEN = new string[]
	{
		"Bloodthirsty Axe",
		"Howl",
		"Accurate shot",
		"The Power of Thunder",
		"Giant Tree",
		"Force of Nature",
		"Fire ball",
		"Summon Skeleton",
		"Crazy Stone",
		"Demon Blade",
		"Bear Tyrant",
		"Angry Devils"
	};

	/// <summary>
	/// Single-skill descriptions for group 1 units 0 to 11, paired by index with the name tables
	/// above.
	/// </summary>
	private string[] des1skillVN = new string[]
	{
		"Quân lính tộc Orc, dùng rìu để tấn công kẻ thù phía trước!",
		"Cưỡi Sói tinh anh của tộc Orc và tấn công kẻ thù bằng dao phay!",
		"Cung thủ tộc Elf thực sự là cơn ác mộng với đối phương trên chiến trường!",
		"Là một pháp sư bóng tối, triệu tập các tia sét để tấn công kẻ thù.",
		"Vạm vỡ, khổng lồ, cầm theo 1 khúc cây khổng lồ tấn công đối thủ.",
		"Sử dụng năng lượng tự nhiên để hồi phục máu cho đồng minh.",
		"Ném quả cầu lửa gây bỏng cho đối thủ.",
		"Triệu hồi một chiến binh xương để chiến đấu cho nó.",
		"Sinh ra từ đá hỗn mang, chiến đấu với sức mạnh thần bí.",
		"Lính địa ngục được phái đến tiêu diệt tất cả cuộc sống.",
		"Đánh bại kẻ thù với hai chân trước.",
		"Hóa thân thành quỷ và gia tăng tấn công"
	};

	private string[] des1skillEN = new string[]
	{
		"Orc's soldier, use axe to attack the front enemy!",
		"Orc Wolf elite riding and attack enemies with machetes.",
		"Night Elf is a nightmare of the enemy on the battlefield.",
		"A shaman, summon lightning to attack enemies.",
		"Burly, giant, attacking the enemy with a big tree.",
		"Use natural energy to heal allies!",
		"Throw fireballs burn the enemy.",
		"With the dark spell to summon a skeleton warrior to fight.",
		"An elite warrior born from the pure energy.",
		"Hell demon with eyes is eager to kill all life.",
		"Hit the enemy with his paws.",
		" - Full of energy into the devil and increase attack damage."
	};

	/// <summary>
	/// Twelve rows of two skill names for group 0 units 0 to 11; each row's order matches the icons
	/// in nameImageskill1 and nameImageskill2.
	/// </summary>
	private string[][] name2skillVN = new string[][]
	{
		new string[]
		{
			"Địa Chấn",
			"Tái Sinh"
		},
		new string[]
		{
			"Lôi động",
			"Tam trụ"
		},
		new string[]
		{
			"Triệu hồi",
			"Trói Buộc"
		},
		new string[]
		{
			"Tiếng thét",
			"Cuồng bạo"
		},
		new string[]
		{
			"Nguyền Rủa",
			"Triệu tập"
		},
		new string[]
		{
			"Ẩn thân",
			"Báo thù"
		},
		new string[]
		{
			"Tường băng vĩnh cửu",
			"Ban phước"
		},
		new string[]
		{
			"Đền tội",
			"Ảo ảnh"
		},
		new string[]
		{
			"Trò chơi tử thần",
			"Đốt cháy"
		},
		new string[]
		{
			"Bão lửa",
			"Mệnh lệnh phượng hoàng"
		},
		new string[]
		{
			"Mưa băng thạch",
			"Biến Thú"
		},
		new string[]
		{
			"Mưa sao băng",
			" Nhất Tiễn"
		}
	};

	/// <summary>
	/// English counterpart of name2skillVN, with the same row and column layout.
	/// </summary>
	private string[][] name2skillEN = new string[][]
	{
		new string[]
		{
			"Seism",
			"Revival"
		},
		new string[]
		{
			"Lightning Bash",
			"Exorcism"
		},
		new string[]
		{
			"Summon",
			"Enchain"
		},
		new string[]
		{
			"Scream",
			"Fury"
		},
		new string[]
		{
			"Curse",
			"Calling of Demonic Anger"
		},
		new string[]
		{
			"Camouflage",
			"Restoration"
		},
		new string[]
		{
			"Ice Defence",
			"Bless"
		},
		new string[]
		{
			"Atone",
			"Imitation"
		},
		new string[]
		{
			"The Death Game",
			"Kindle"
		},
		new string[]
		{
			"Tornado",
			"Supernova"
		},
		new string[]
		{
			"Ice Shower",
			"Curse"
		},
		new string[]
		{
			"Meteor Shower",
			"Blast"
		}
	};

	/// <summary>
	/// Descriptions laid out exactly like name2skillVN, so entry [unit][i] describes skill name
	/// [unit][i].
	/// </summary>
	private string[][] des2skillVN = new string[][]
	{
		new string[]
		{
			"Đập mạnh xuống đất gây sát thương khủng khiếp về phía trước.",
			"Tái sinh và phục hồi nguyên vẹn sinh lực"
		},
		new string[]
		{
			"Triệu tập các luồng sét trên bầu trời gây sát thương diện rộng",
			"Triệu hồi 3 vật tổ hỗ trợ: Hồi máu, phòng thủ, tấn công"
		},
		new string[]
		{
			"Khi thấp máu, hóa gấu và tăng phỏng thủ bản thân",
			" Triệu hồi dây trói khiến đối phương không thể di chuyển."
		},
		new string[]
		{
			"Hét lớn gây sát thương và giảm phòng thủ đối phương.",
			"Tấn công đối thủ một đòn chí mạng. Kẻ thù càng yếu máu thiệt hại càng lớn."
		},
		new string[]
		{
			"Trói hồn đối phương, càng xa sát thương gây ra càng nhỏ.",
			"Triệu hồi linh hồn chiến binh đá từ bầu trời để tấn công đối phương."
		},
		new string[]
		{
			"Chui xuống đất và tấn công kẻ địch xuyên qua mặt đất.",
			"Triệu hồi đàn ruồi tấn công người chơi với hiệu ứng hồi máu cho bản thân."
		},
		new string[]
		{
			"Tạo bức tường băng miễn nhiễm với tất cả sát thương trừ ultimate của người chơi có thể phá vỡ.",
			"Tấn công kẻ thù và gây sát thương dựa trên số máu tối đa của mục tiêu."
		},
		new string[]
		{
			"Gây sát thương cho kẻ địch nằm trong phạm vi tấn công.",
			"Gọi 1 linh hồn ác quỷ của người chơi ra để tấn công người chơi."
		},
		new string[]
		{
			"Tạo ra 2 Admiralty, trong khoảng thời gian cố định nếu không thể chui vào Admiralty bạn có thể bị giết chết.",
			"Tấn công kẻ địch trong một khu vực. "
		},
		new string[]
		{
			"Tạo 2 bức tường lửa, vỗ cánh và đẩy người chơi ra xa.",
			"Tạo một quả trứng phượng hoàng, sau một vài giây quả trứng sẽ nở thành phượng hoàng con để tấn công đối phương."
		},
		new string[]
		{
			"Triệu hồi cơn mưa sao băng gây thiệt hại phép thuật trong khu vực bị ảnh hưởng.",
			"Biến 1 kẻ địch thành heo, heo không thể tấn công."
		},
		new string[]
		{
			"Mưa sao băng, gây thiệt hại trong một khu vực.",
			"Bắn 1 mũi tên gây sát thương lớn trên đường thẳng."
		}
	};

	/// <summary>
	/// English counterpart of des2skillVN, with the same layout.
	/// </summary>
	private string[][] des2skillEN = new string[][]
	{
		new string[]
		{
			"Hit the ground causing damage to the front.",
			"Regeneration body, restore max health."
		},
		new string[]
		{
			"Summon lightning from the sky, causing wide arena damage.",
			"Summons 3 totems: blood, defense, flames to auxiliary prophet."
		},
		new string[]
		{
			"When his health is low, transform into bear and increased defense.",
			"Summon the vine to rope and attack the enemy."
		},
		new string[]
		{
			"Shout soon, reduce the scope of the enemy's armor.",
			"The weak enemy of a fatal blow, the lower the blood, the greater the harm."
		},
		new string[]
		{
			"Connect the enemy soul, the farther away from smaller the damage.",
			"Summon Hellfire from the sky to attack enemy."
		},
		new string[]
		{
			"Dun to drill into the ground, sent the ground puncture attack.",
			"Summon a flying beetle with a vampire effect to attack the player."
		},
		new string[]
		{
			"Immune to all physical and magic damage, only Player ultimate can be broken.",
			"Inflict damage based on maximum health to enemies within range."
		},
		new string[]
		{
			"Inflicts damage to enemies within range.",
			"Turned into a terrible dark player to attack."
		},
		new string[]
		{
			"On the full range of the enemy caused by killing, into the Admiralty can protect you.",
			"Attack on the enemy within the scope of damage."
		},
		new string[]
		{
			"Call the two sides of the firewall and flapping their wings to push the enemy.",
			"Call the Phoenix egg, and hatched in few seconds to attack the small Phoenix."
		},
		new string[]
		{
			"Summon Blizzard, the enemies within the range of attacks caused by many magic damage.",
			"The enemy into a weak little pig, pig can't attack."
		},
		new string[]
		{
			"Arrow Starlight, causing damage to enemies within range.",
			"Shoot an arrow, the enemies on the line causing huge damage."
		}
	};

	/// <summary>
	/// Three-skill names, indexed by unit minus 12 and then by skill position.
	/// </summary>
	private string[][] name3skillVN = new string[][]
	{
		new string[]
		{
			"Nhất Chỉ",
			"Mắt Quỷ",
			"Vũ diệu phục sinh"
		},
		new string[]
		{
			"Giáng Thần",
			"Cường Lực",
			"Thiên Sách"
		}
	};

	private string[][] name3skillEN = new string[][]
	{
		new string[]
		{
			"Life Beam",
			"Evil Eye",
			"Calling of Absorbtion"
		},
		new string[]
		{
			"Invisibility",
			"Execute",
			"Curse of Acid"
		}
	};

	/// <summary>
	/// Three-skill descriptions, laid out like name3skillVN.
	/// </summary>
	private string[][] des3skillVN = new string[][]
	{
		new string[]
		{
			"Chiếu 1 tia laser gây sát thương mạnh mẽ cho quân địch.",
			"Tạo quả cầu phép thuật gây sát thương cho kẻ địch trúng phải.",
			"Hồi phục các kỹ năng của người chơi."
		},
		new string[]
		{
			"Tăng máu và phòng thủ cho người chơi và Paladin.",
			"Vung cây búa và gây sát thương cho địch xung quanh.",
			"Hồi máu cho đồng minh."
		}
	};

	private string[][] des3skillEN = new string[][]
	{
		new string[]
		{
			"Release the golden laser to attack the enemy.",
			"Release the magic circle to attack the enemies within range.",
			"So that the protagonist skills and ultimate of player can be immediately release."
		},
		new string[]
		{
			"Greatly enhance the Paladin's attack and defense.",
			"Ground gold aperture, aperture range of all enemies.",
			"Holy Light deals wounded friendly."
		}
	};

	/// <summary>
	/// Four skill names used only by group 0 unit 12, in the same order as name4skillEN.
	/// </summary>
	private string[] name4skillVN = new string[]
	{
		"Nham thạch",
		"Sự trả thù",
		"Ngọn lửa sứ mệnh",
		"Vụ nổ cuối cùng"
	};

	private string[] name4skillEN = new string[]
	{
		"Ferocity",
		"Vengeance",
		"Distraction",
		"Purification"
	};

	/// <summary>
	/// Descriptions for the four skills, paired by index with name4skillVN.
	/// </summary>
	private string[] des4skillVN = new string[]
	{
		"Triệu hồi vết nứt nham thạch và gây sát thương cho đối phương.",
		"Tạo quả boom hẹn giờ, gây sát thương khi nổ.",
		"Thu thập năng lượng, nạp năng lượng đến khi đầy sẽ gây ra một vụ nổ cực lớn.",
		"Ném búa xuống đất, tạo thêm một ngọn lửa. Nếu ngọn lửa chạm vào cây búa sẽ gây thiệt hại cực lớn."
	};

	private string[] des4skillEN = new string[]
	{
		"Summon the underground lava and causing damage.",
		"Summon time bomb, exploded within the scope of all units.",
		"Aggregate energy inflammatory burst, full-range after the release of full-blow devastating.",
		"Throw the hammer to the ground, call the mobile firewall and flames of the child."
	};
}
