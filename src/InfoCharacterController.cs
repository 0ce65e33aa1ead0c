/*
 * Fills an info panel for one unit, picked by randomType and randomHero, which must be set before
 * Start runs. Start first anchors the a and b objects under the scene objects tagged pointMidR and
 * pointMidL. It then picks one of three layouts by randomType and, within each, one sub-panel by
 * the range randomHero falls in. Names, sprite names, skill names and descriptions come from
 * parallel string tables indexed by randomHero. Each text takes its Vietnamese or English table
 * from Application.systemLanguage. OnclickClose destroys both anchored objects and the panel
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class InfoCharacterController : MonoBehaviour
{
    /// <summary>
    /// Chooses the layout in Start: 0 uses the nameSoldier1 tables, 1 the nameSoldier2 tables, and
    /// any other value the nameHero tables. This class reads it only in Start, so changing it
    /// afterwards has no effect.
    /// </summary>
    public int randomType;
    /// <summary>
    /// This is the row index into the tables that randomType selects, and its range also picks the
    /// sub-panel. It must be below the chosen name table's length (13, 14 or 10), or the lookup
    /// throws IndexOutOfRangeException.
    /// </summary>
    public int randomHero;
    /// <summary>
    /// Sub-panel roots. Each run of Start activates exactly one of these seven, chosen by
    /// randomType and the range of randomHero, and none of them is deactivated here.
    /// </summary>
    public GameObject systemSkill;
    public GameObject systemSkill2;
    public GameObject systemItem;
    public GameObject system1Skill;
    public GameObject system2Skill;
    public GameObject system3Skill;
    public GameObject system4Skill;
    /// <summary>
    /// Skill icons for the two-skill panel of type 0, taken from nameImageskill1 and
    /// nameImageskill2.
    /// </summary>
    public tk2dSprite spriteSkill1;
    public tk2dSprite spriteSkill2;
    /// <summary>
    /// Portraits, one per layout: spriteHero for type 0, spriteHero1 for type 1, spriteHero2 for
    /// the rest. Only the one for the current type is activated.
    /// </summary>
    public tk2dSprite spriteHero;
    public tk2dSprite spriteHero1;
    public tk2dSprite spriteHero2;
    /// <summary>
    /// sprite1Skill shows the single icon of the type 1 one-skill panel. Each entry of sprite3Skill
    /// takes column i of a nameImage3skill row, so the array can hold at most three entries.
    /// </summary>
    public tk2dSprite sprite1Skill;
    public tk2dSprite[] sprite3Skill;
    public tk2dTextMesh textMeshname;
    public tk2dTextMesh textMesh1Skill;
    /// <summary>
    /// These loops run over the mesh array's own length, so each array can be no longer than the
    /// matching string rows: 2 for the two-skill tables, 3 for the three-skill tables and 4 for the
    /// four-skill tables. Each Des array is read with the same i, so it must be at least as long as
    /// its name array.
    /// </summary>
    public tk2dTextMesh[] textMesh2Skill;
    public tk2dTextMesh[] textMesh3Skill;
    public tk2dTextMesh[] textMesh4Skill;
    public tk2dTextMesh textMesh1DesSkill;
    public tk2dTextMesh[] textMesh2DesSkill;
    public tk2dTextMesh[] textMesh3DesSkill;
    public tk2dTextMesh[] textMesh4DesSkill;

    /// <summary>
    /// Each entry takes column i of a nameItem row, so at most five entries can be filled.
    /// </summary>
    public tk2dSprite[] spriteIconItem;

    /// <summary>
    /// Filled from nameSkillVN or nameSkillEN by position, so at most four entries.
    /// </summary>
    public tk2dTextMesh[] textMeshSkill;

    /// <summary>
    /// Used only in the last type-2 branch, where both texts are literals written in Start rather
    /// than table lookups.
    /// </summary>
    public tk2dTextMesh textMeshSkillBlackSword;
    public tk2dTextMesh textMeshDesBlackSword;

    /// <summary>
    /// Filled from the two-column IncreaseItem rows, so at most two entries.
    /// </summary>
    public tk2dTextMesh[] textMeshIncreaseItem;

    /// <summary>
    /// Found by tag in Start. A scene object with each tag must exist then, because
    /// FindGameObjectWithTag returns null otherwise and the following .transform read throws.
    /// </summary>
    private GameObject pointMidR;
    private GameObject pointMidL;
    /// <summary>
    /// These are moved out of this object's hierarchy in Start, so destroying the panel alone would
    /// not remove them.
    /// </summary>
    public GameObject a;
    public GameObject b;

    /// <summary>
    /// Display names for type 0, one per randomHero from 0 to 12. nameImageHero1 holds the portrait
    /// sprite names in the same order.
    /// </summary>
    string[] nameSoldier1 = new string[13] {"Iron Bull", "Wise Prodigy" ,"Fancy Prophet" ,"Jade Warrior" ,"Fast Shaman" ,"Shaden" ,"Frost" ,"Messy Devil" ,"Venom" ,"Sparks" ,"Frozenstar" ,"Moon Halo" ,"Spitfire"};
    /// <summary>
    /// Display names for type 1, one per randomHero from 0 to 13. nameImageHero2 holds the portrait
    /// sprite names in the same order.
    /// </summary>
    string[] nameSoldier2 = new string[14] {"Quick Raccoon","Silver Wolf","Dark Archer","Cool Slayer","Heavy Step","Nightleaf","Gecko","Star Sentinel","Huge Fighter","Royal Devil","Mammoth Bear","Prince of Darkness","Incognito","Gorgeous Guard"};
   
    string[] nameImageHero1 = new string[13] {"PicDes_TaurenChieftain","PicDes_Thrall","PicDes_Malfurion","PicDes_Hellscream","PicDes_Guldan","PicDes_Anubarak","PicDes_KelThuzad","PicDes_DreadLord","PicDes_Kiljaeden","PicDes_Alysrazor","PicDes_Jaina","PicDes_Tyrande","PicDes_Ragnaros"};
    string[] nameImageHero2 = new string[14] {"PicDes_Grunt","PicDes_Raider","PicDes_Archer","PicDes_Shaman","PicDes_MountainGiant","PicDes_Treant","PicDes_Ghost","PicDes_Rotundjere","PicDes_Infernal","PicDes_DoomGuard","PicDes_TeddyBear","PicDes_Illidan","PicDes_Naaru","PicDes_Uther"};

    /// <summary>
    /// These hold 12 entries, so they cover type 0 heroes 0..11 only. Hero 12 shows the four-skill
    /// panel instead.
    /// </summary>
    string[] nameImageskill1 = new string[12] { "TaurenChieftain_Skill1", "Thrall_Skill1", "Malfurion_Skill1", "SkillIcon1_Hellscream", "SkillIcon1_Guldan", "SkillIcon1_Anubarak", "SkillIcon1_KelThuzad", "SkillIcon1_DreadLord", "SkillIcon1_Kiljaeden", "SkillIcon1_Alysrazor", "Jaina_Skill1", "Tyrande_Skill1" };
    string[] nameImageskill2 = new string[12] { "TaurenChieftain_Skill2", "Thrall_Skill2", "Malfurion_Skill2", "SkillIcon2_Hellscream", "SkillIcon2_Guldan", "SkillIcon2_Anubarak", "SkillIcon2_KelThuzad", "SkillIcon2_DreadLord", "SkillIcon2_Kiljaeden", "SkillIcon2_Alysrazor", "Jaina_Skill2", "Tyrande_Skill2" };

    /// <summary>
    /// One skill icon name per type 1 hero from 0 to 11, the same range that selects the one-skill
    /// panel.
    /// </summary>
    string[] nameImage1skill = new string[12] { "SkillIcon_Grunt", "SkillIcon_Raider", "SkillIcon_Archer", "SkillIcon_Shaman", "SkillIcon_MountainGiant", "SkillIcon_Treant", "SkillIcon_Ghost", "SkillIcon_Rotundjere", "SkillIcon_Infernal", "SkillIcon_DoomGuard", "SkillIcon_MiniBear", "Illidan_Skill1" };
    /// <summary>
    /// Two rows, for type 1 heroes 12 and 13. Start reaches them with randomHero - 12, so row 0 is
    /// hero 12 and row 1 is hero 13.
    /// </summary>
    string[][] nameImage3skill = new string[2][] { new string[3] {"Naaru_Skill1", "Naaru_Skill2", "Naaru_Skill3" }, new string[3] { "Uther_Skill1", "Uther_Skill2", "Uther_Skill3" } };

    /// <summary>
    /// The VN and EN arrays are parallel: entry n is the same skill in Vietnamese or English. The
    /// des1skill pair follows the same order.
    /// </summary>
    string[] name1skillVN = new string[12] { "Rìu Khát Máu", "Tiếng sói tru", "Nhất tiễn xạ", "Sức mạnh của sấm sét", "Cây khổng lồ", "Sức mạnh của tự nhiên", "Quả cầu lửa", "Triệu hồi lính xương", "Hòn đá xanh", "Thanh kiếm ác quỷ", "Gấu bạo chúa", "Biến Ảnh" };
    string[] name1skillEN = new string[12] { "Bloodthirsty Axe", "Howl", "Accurate shot", "The Power of Thunder", "Giant Tree", "Force of Nature", "Fire ball", "Summon Skeleton", "Crazy Stone", "Demon Blade", "Bear Tyrant", "Angry Devils" };
    
    string[] des1skillVN = new string[12] { "Quân lính tộc Orc, dùng rìu để tấn công kẻ thù phía trước!", "Cưỡi Sói tinh anh của tộc Orc và tấn công kẻ thù bằng dao phay!", "Cung thủ tộc Elf thực sự là cơn ác mộng với đối phương trên chiến trường!", "Là một pháp sư bóng tối, triệu tập các tia sét để tấn công kẻ thù.", "Vạm vỡ, khổng lồ, cầm theo 1 khúc cây khổng lồ tấn công đối thủ.", "Sử dụng năng lượng tự nhiên để hồi phục máu cho đồng minh.", "Ném quả cầu lửa gây bỏng cho đối thủ.", "Triệu hồi một chiến binh xương để chiến đấu cho nó.", "Sinh ra từ đá hỗn mang, chiến đấu với sức mạnh thần bí.", "Lính địa ngục được phái đến tiêu diệt tất cả cuộc sống.", "Đánh bại kẻ thù với hai chân trước.", "Hóa thân thành quỷ và gia tăng tấn công" };
    string[] des1skillEN = new string[12] { "Orc's soldier, use axe to attack the front enemy!", "Orc Wolf elite riding and attack enemies with machetes.", "Night Elf is a nightmare of the enemy on the battlefield.", "A shaman, summon lightning to attack enemies.", "Burly, giant, attacking the enemy with a big tree.", "Use natural energy to heal allies!", "Throw fireballs burn the enemy.", "With the dark spell to summon a skeleton warrior to fight.", "An elite warrior born from the pure energy.", "Hell demon with eyes is eager to kill all life.", "Hit the enemy with his paws.", " - Full of energy into the devil and increase attack damage." };

    /// <summary>
    /// Names for the third layout, ten entries for randomHero 0..9. nameImageHero is its parallel
    /// portrait table.
    /// </summary>
    string[] nameHero = new string[10] {"Copper Sword", "Star Sword", "Samurai","Monkey King","Ninja Turtle","Panda","Superman","Iron Man","Fabulous Sword","Dark Sword" };
    string[] nameImageHero = new string[10] { "PicDes_EdgeMaster", "PicDes_JediMasterYoda", "PicDes_GENJYURO", "PicDes_MonkeyKing", "PicDes_NinjaTurtles", "PicDes_Panda", "PicDes_Ultraman", "PicDes_IronMan", "PicDes_BladeMaster", "PicDes_DarkBladeMaster" };

    /// <summary>
    /// One row of two skills per type 0 hero from 0 to 11, read as [randomHero][i] with i running
    /// over textMesh2Skill. The EN and description tables use the same shape.
    /// </summary>
    string[][] name2skillVN = new string[12][] {new string[2] {"Địa Chấn","Tái Sinh" },
                                                new string[2] { "Lôi động", "Tam trụ" },
                                                new string[2] { "Triệu hồi", "Trói Buộc" },
                                                new string[2] { "Tiếng thét", "Cuồng bạo" },
                                                new string[2] { "Nguyền Rủa", "Triệu tập" },
                                                new string[2] { "Ẩn thân", "Báo thù" },
                                                new string[2] { "Tường băng vĩnh cửu", "Ban phước" },
                                                new string[2] { "Đền tội", "Ảo ảnh" },
                                                new string[2] { "Trò chơi tử thần", "Đốt cháy" },
                                                new string[2] { "Bão lửa", "Mệnh lệnh phượng hoàng" },
                                                new string[2] { "Mưa băng thạch", "Biến Thú" },
                                                new string[2] { "Mưa sao băng", " Nhất Tiễn" }};

    string[][] name2skillEN = new string[12][] {new string[2] {"Seism","Revival" },
                                                new string[2] { "Lightning Bash","Exorcism" },
                                                new string[2] { "Summon", "Enchain" },
                                                new string[2] { "Scream","Fury" },
                                                new string[2] { "Curse", "Calling of Demonic Anger" },
                                                new string[2] { "Camouflage","Restoration" },
                                                new string[2] { "Ice Defence", "Bless"},
                                                new string[2] { "Atone","Imitation" },
                                                new string[2] { "The Death Game", "Kindle" },
                                                new string[2] { "Tornado", "Supernova" },
                                                new string[2] { "Ice Shower", "Curse" },
                                                new string[2] { "Meteor Shower", "Blast" } };

    string[][] des2skillVN = new string[12][] {
                                              new string[2] { "Đập mạnh xuống đất gây sát thương khủng khiếp về phía trước.", "Tái sinh và phục hồi nguyên vẹn sinh lực" },
                                              new string[2] { "Triệu tập các luồng sét trên bầu trời gây sát thương diện rộng", "Triệu hồi 3 vật tổ hỗ trợ: Hồi máu, phòng thủ, tấn công" },
                                              new string[2] { "Khi thấp máu, hóa gấu và tăng phỏng thủ bản thân", " Triệu hồi dây trói khiến đối phương không thể di chuyển." },
                                              new string[2] { "Hét lớn gây sát thương và giảm phòng thủ đối phương.", "Tấn công đối thủ một đòn chí mạng. Kẻ thù càng yếu máu thiệt hại càng lớn." },
                                              new string[2] { "Trói hồn đối phương, càng xa sát thương gây ra càng nhỏ.", "Triệu hồi linh hồn chiến binh đá từ bầu trời để tấn công đối phương." },
                                              new string[2] { "Chui xuống đất và tấn công kẻ địch xuyên qua mặt đất.", "Triệu hồi đàn ruồi tấn công người chơi với hiệu ứng hồi máu cho bản thân." },
                                              new string[2] { "Tạo bức tường băng miễn nhiễm với tất cả sát thương trừ ultimate của người chơi có thể phá vỡ.", "Tấn công kẻ thù và gây sát thương dựa trên số máu tối đa của mục tiêu." },
                                              new string[2] { "Gây sát thương cho kẻ địch nằm trong phạm vi tấn công.", "Gọi 1 linh hồn ác quỷ của người chơi ra để tấn công người chơi." },
                                              new string[2] { "Tạo ra 2 Admiralty, trong khoảng thời gian cố định nếu không thể chui vào Admiralty bạn có thể bị giết chết.", "Tấn công kẻ địch trong một khu vực. " },
                                              new string[2] { "Tạo 2 bức tường lửa, vỗ cánh và đẩy người chơi ra xa.", "Tạo một quả trứng phượng hoàng, sau một vài giây quả trứng sẽ nở thành phượng hoàng con để tấn công đối phương." },
                                              new string[2] { "Triệu hồi cơn mưa sao băng gây thiệt hại phép thuật trong khu vực bị ảnh hưởng.", "Biến 1 kẻ địch thành heo, heo không thể tấn công." },
                                              new string[2] { "Mưa sao băng, gây thiệt hại trong một khu vực.", "Bắn 1 mũi tên gây sát thương lớn trên đường thẳng." }
                                              };
                                            

    string[][] des2skillEN = new string[12][] {
                                              new string[2] { "Hit the ground causing damage to the front.", "Regeneration body, restore max health." },
                                              new string[2] { "Summon lightning from the sky, causing wide arena damage.", "Summons 3 totems: blood, defense, flames to auxiliary prophet." },
                                              new string[2] { "When his health is low, transform into bear and increased defense.", "Summon the vine to rope and attack the enemy." },
                                              new string[2] { "Shout soon, reduce the scope of the enemy's armor.", "The weak enemy of a fatal blow, the lower the blood, the greater the harm." },
                                              new string[2] { "Connect the enemy soul, the farther away from smaller the damage.", "Summon Hellfire from the sky to attack enemy." },
                                              new string[2] { "Dun to drill into the ground, sent the ground puncture attack.", "Summon a flying beetle with a vampire effect to attack the player." },
                                              new string[2] { "Immune to all physical and magic damage, only Player ultimate can be broken.", "Inflict damage based on maximum health to enemies within range." },
                                              new string[2] { "Inflicts damage to enemies within range.", "Turned into a terrible dark player to attack." },
                                              new string[2] { "On the full range of the enemy caused by killing, into the Admiralty can protect you.", "Attack on the enemy within the scope of damage." },
                                              new string[2] { "Call the two sides of the firewall and flapping their wings to push the enemy.", "Call the Phoenix egg, and hatched in few seconds to attack the small Phoenix." },
                                              new string[2] { "Summon Blizzard, the enemies within the range of attacks caused by many magic damage.", "The enemy into a weak little pig, pig can't attack." },
                                              new string[2] { "Arrow Starlight, causing damage to enemies within range.", "Shoot an arrow, the enemies on the line causing huge damage." }
                                              };

    /// <summary>
    /// Rows 0 and 1 match type 1 heroes 12 and 13, read with randomHero - 12. Each row has three
    /// skills, matching nameImage3skill.
    /// </summary>
    string[][] name3skillVN = new string[2][] { new string[3] {"Nhất Chỉ", "Mắt Quỷ", "Vũ diệu phục sinh" },
                                                new string[3] { "Giáng Thần", "Cường Lực",  "Thiên Sách"  } };

    string[][] name3skillEN = new string[2][] { new string[3] {"Life Beam", "Evil Eye", "Calling of Absorbtion" },
                                                new string[3] { "Invisibility", "Execute", "Curse of Acid" } };

    string[][] des3skillVN = new string[2][] { new string[3] {"Chiếu 1 tia laser gây sát thương mạnh mẽ cho quân địch.", "Tạo quả cầu phép thuật gây sát thương cho kẻ địch trúng phải.", "Hồi phục các kỹ năng của người chơi." },
                                               new string[3] { "Tăng máu và phòng thủ cho người chơi và Paladin.", "Vung cây búa và gây sát thương cho địch xung quanh.",  "Hồi máu cho đồng minh." } };

    string[][] des3skillEN = new string[2][] { new string[3] {"Release the golden laser to attack the enemy.", "Release the magic circle to attack the enemies within range.", "So that the protagonist skills and ultimate of player can be immediately release." },
                                               new string[3] { "Greatly enhance the Paladin's attack and defense.", "Ground gold aperture, aperture range of all enemies.", "Holy Light deals wounded friendly." } };

    /// <summary>
    /// These are not indexed by hero: the four-skill panel shows the same four entries for any type
    /// 0 hero from 12 up.
    /// </summary>
    string[] name4skillVN = new string[4] { "Nham thạch", "Sự trả thù", "Ngọn lửa sứ mệnh", "Vụ nổ cuối cùng" };
    string[] name4skillEN = new string[4] { "Ferocity", "Vengeance", "Distraction", "Purification" };

    string[] des4skillVN = new string[4] { "Triệu hồi vết nứt nham thạch và gây sát thương cho đối phương.", "Tạo quả boom hẹn giờ, gây sát thương khi nổ.", "Thu thập năng lượng, nạp năng lượng đến khi đầy sẽ gây ra một vụ nổ cực lớn.", "Ném búa xuống đất, tạo thêm một ngọn lửa. Nếu ngọn lửa chạm vào cây búa sẽ gây thiệt hại cực lớn." };
    string[] des4skillEN = new string[4] { "Summon the underground lava and causing damage.", "Summon time bomb, exploded within the scope of all units.", "Aggregate energy inflammatory burst, full-range after the release of full-blow devastating.", "Throw the hammer to the ground, call the mobile firewall and flames of the child." };

    /// <summary>
    /// Used only for the third layout's hero 8, with entry i going to textMeshSkill[i].
    /// </summary>
    string[] nameSkillVN = new string[4] { "Bách Biến", " Kiếm Khí", "Bạo Vũ", "Giáng Long"};
    string[] nameSkillEN = new string[4] { "Plunge", "Gash", "Thrust", "Wrath"};

    /// <summary>
    /// Eight rows for third-layout heroes 0..7, each holding five item sprite names in the same
    /// slot order.
    /// </summary>
    string[][] nameItem = new string[8][] {   new string[5] { "EdgeMaster_Weapon" , "EdgeMaster_UpperBody" , "EdgeMaster_Flag" , "EdgeMaster_LowerBody" , "EdgeMaster_Decoration" },
                                               new string[5] { "JediMasterYoda_Weapon" , "JediMasterYoda_UpperBody" , "JediMasterYoda_Flag" , "JediMasterYoda_LowerBody" , "JediMasterYoda_Decoration"},
                                               new string[5] { "GENJYURO_Weapon" , "GENJYURO_UpperBody" , "GENJYURO_Flag" , "GENJYURO_LowerBody" , "GENJYURO_Decoration" },
                                               new string[5] { "MonkeyKing_Weapon" , "MonkeyKing_UpperBody" , "MonkeyKing_Flag" , "MonkeyKing_LowerBody" , "MonkeyKing_Decoration" },
                                               new string[5] { "NinjaTurtles_Weapon" , "NinjaTurtles_UpperBody" , "NinjaTurtles_Flag" , "NinjaTurtles_LowerBody" , "NinjaTurtles_Decoration" },
                                               new string[5] { "Panda_Weapon" , "Panda_UpperBody" , "Panda_Flag" , "Panda_LowerBody" , "Panda_Decoration"  },
                                               new string[5] { "Ultraman_Weapon" , "Ultraman_UpperBody" , "Ultraman_Flag" , "Ultraman_LowerBody" , "Ultraman_Decoration"   },
                                               new string[5] { "IronMan_Weapon" , "IronMan_UpperBody" , "IronMan_Flag" , "IronMan_LowerBody" , "IronMan_Decoration"   }};

    /// <summary>
    /// Two bonus lines per third-layout hero from 0 to 7, parallel between VN and EN and in the
    /// same row order as nameItem.
    /// </summary>
    string[][] IncreaseItemVN = new string[8][] {  new string[2] { "+ 20% Máu", "+ 10% ICD" },
                                               new string[2] { "+ 10% IAS", "+ 20% ICD" },
                                               new string[2] { "+ 5% Trí Mạng", "+ 10% IAS" },
                                               new string[2] { "+ 10% Sát Thương", "+ 20% Máu" },
                                               new string[2] { "+ 10% Sát Thương", "+ 10% Thủ" },
                                               new string[2] { "+ 30% Máu", "+ 10% Thủ" },
                                               new string[2] { "+ 15% Sát Thương", "+ 5% Trí Mạng" },
                                               new string[2] { "+ 25% Sát Thương", "+ 10% Thủ" }};

    string[][] IncreaseItemEN = new string[8][] {  new string[2] { "+ 20% Health", "+ 10% ICD" },
                                               new string[2] { "+ 10% IAS", "+ 20% ICD" },
                                               new string[2] { "+ 5% Crit", "+ 10% IAS" },
                                               new string[2] { "+ 10% Damage", "+ 20% Health" },
                                               new string[2] { "+ 10% Damage", "+ 10% Armor" },
                                               new string[2] { "+ 30% Health", "+ 10% Armor" },
                                               new string[2] { "+ 15% Damage", "+ 5% Crit" },
                                               new string[2] { "+ 25% Damage", "+ 10% Armor" }};


    private void Start()
    {
        pointMidR = GameObject.FindGameObjectWithTag("pointMidR");
        pointMidL = GameObject.FindGameObjectWithTag("pointMidL");
        // Assigning transform.parent keeps the world position, so localPosition is zeroed
        // afterwards to place each object exactly on its anchor.
        a.transform.parent = pointMidR.transform;
        a.transform.localPosition = Vector3.zero;
        b.transform.parent = pointMidL.transform;
        b.transform.localPosition = Vector3.zero;


        // Type 0 branch: heroes 0..11 get the two-skill panel and hero 12 gets the shared
        // four-skill panel.
        if (randomType == 0 )
        {
            spriteHero.gameObject.SetActive(true);
            textMeshname.text = nameSoldier1[randomHero];
            textMeshname.Commit();
            spriteHero.SetSprite(nameImageHero1[randomHero]);

            // For example, randomHero 5 shows row 5 of the two-skill tables, while randomHero 12
            // falls to the else branch because those tables have only 12 rows.
            if (randomHero < 12)
            {
                system2Skill.SetActive(true);
                spriteSkill1.SetSprite(nameImageskill1[randomHero]);
                spriteSkill2.SetSprite(nameImageskill2[randomHero]);
                for (int i = 0; i < textMesh2Skill.Length; i++)
                {
                    // Any system language other than Vietnamese falls through to the English
                    // tables.
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMesh2Skill[i].text = name2skillVN[randomHero][i];
                        textMesh2DesSkill[i].text = des2skillVN[randomHero][i];
                    }
                    else
                    {
                        textMesh2Skill[i].text = name2skillEN[randomHero][i];
                        textMesh2DesSkill[i].text = des2skillEN[randomHero][i];
                    }
                    textMesh2Skill[i].Commit();

                }
            }
            else
            {
                // This branch indexes only by i, so every hero that reaches it sees the same four
                // skills.
                system4Skill.SetActive(true);
                for (int i = 0; i < textMesh4Skill.Length; i++)
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMesh4Skill[i].text = name4skillVN[i];
                        textMesh4DesSkill[i].text = des4skillVN[i];
                    }
                    else
                    {
                        textMesh4Skill[i].text = name4skillEN[i];
                        textMesh4DesSkill[i].text = des4skillEN[i];
                    }
                    textMesh4Skill[i].Commit();
                }
            }

        }
        else if(randomType == 1)
        {
            spriteHero1.gameObject.SetActive(true);
            textMeshname.text = nameSoldier2[randomHero];
            textMeshname.Commit();
            spriteHero1.SetSprite(nameImageHero2[randomHero]);

            if (randomHero < 12)
            {
                system1Skill.SetActive(true);
                sprite1Skill.SetSprite(nameImage1skill[randomHero]);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    textMesh1Skill.text = name1skillVN[randomHero];
                    textMesh1DesSkill.text = des1skillVN[randomHero];
                }
                else
                {
                    textMesh1Skill.text = name1skillEN[randomHero];
                    textMesh1DesSkill.text = des1skillEN[randomHero];
                }        
                textMesh1Skill.Commit();
            }
            else
            {
                // Subtracting 12 turns hero 12 or 13 into row 0 or 1 of the three-skill tables.
                // For example, randomHero 13 reads row 1 of nameImage3skill, name3skill and
                // des3skill.
                system3Skill.SetActive(true);
                for (int i = 0; i < sprite3Skill.Length; i++)
                {
                    sprite3Skill[i].SetSprite(nameImage3skill[randomHero - 12][i]);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMesh3Skill[i].text = name3skillVN[randomHero - 12][i];
                        textMesh3DesSkill[i].text = des3skillVN[randomHero - 12][i];
                    }
                    else
                    {
                        textMesh3Skill[i].text = name3skillEN[randomHero - 12][i];
                        textMesh3DesSkill[i].text = des3skillEN[randomHero - 12][i];
                    }
                    textMesh3Skill[i].Commit();
                }
            }
        }
        else
        {
            // Any randomType other than 0 or 1 lands here: heroes 0..7 show the item panel, hero 8
            // the skill list, and every other value the fixed-text panel.
            spriteHero2.gameObject.SetActive(true);
            textMeshname.text = nameHero[randomHero];
            textMeshname.Commit();
            spriteHero2.SetSprite(nameImageHero[randomHero]);
            if (randomHero < 8)
            {
                systemItem.SetActive(true);
                for (int i = 0; i < spriteIconItem.Length; i++)
                {
                    // The hero's row supplies the item sprites. For example, randomHero 2 reads
                    // nameItem[2][0..4], one per icon slot.
                    spriteIconItem[i].SetSprite(nameItem[randomHero][i]);
                }
                for (int i = 0; i < textMeshIncreaseItem.Length; i++)
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMeshIncreaseItem[i].text = IncreaseItemVN[randomHero][i];
                    }
                    else
                    {
                        textMeshIncreaseItem[i].text = IncreaseItemEN[randomHero][i];
                    }
                    textMeshIncreaseItem[i].Commit();
                }
            }
            else if(randomHero == 8)
            {
                systemSkill.SetActive(true);
                for (int i = 0; i < textMeshSkill.Length; i++)
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMeshSkill[i].text = nameSkillVN[i];
                    }
                    else
                    {
                        textMeshSkill[i].text = nameSkillEN[i];
                    }
                    textMeshSkill[i].Commit();
                }
            }
            else
            {
                // The texts here are literals in the code, not entries from the tables above.
                systemSkill2.SetActive(true);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    textMeshSkillBlackSword.text = "Ảo ảnh";
                    textMeshDesBlackSword.text = "Một kẻ tội đồ bán linh hồn cho quỷ";
                }
                else
                {
                    textMeshSkillBlackSword.text ="Imitation";
                    textMeshDesBlackSword.text = "Turned into a terrible dark player to attack.";
                }
            }
        }
    }
    private void OnclickClose()
    {
        // a and b were moved under the tagged anchors in Start and are no longer children of this
        // object, so they must be destroyed separately or they would stay in the scene.
        Destroy(a);
        Destroy(b);
        Destroy(gameObject);
    }


}
