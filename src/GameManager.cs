using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Global game state and data tables. Every saved field starts at its new-game value, because
/// SaveGameController writes the current value as the default when no save exists yet.
/// </summary>
public static class GameManager
{
    // Live battle objects: enemies (with the PVP opponent and its units) and friendly units.
    public static List<GameObject> Enemy = new List<GameObject>();
    public static List<GameObject> AllUnit = new List<GameObject>();

    // Saved progress.
    public static int rate;
    public static int Tutorial;
    public static int key_sound = 1;
    public static int key_music = 1;
    public static int key_stage;
    public static int key_endless;
    public static int idPlayer;
    public static int totalCoin;
    public static int totalGem;
    // A new game holds what the tutorial's guided taps spend: a stone for the first item upgrade, a
    // talent point and a big EXP potion.
    public static int totalStone = 1;
    public static int totalTalent = 1;
    public static int totalUnitBattle = 1;
    public static int totalSkillBattle = 1;
    public static int levelPlayer = 1;
    public static int FirstTimeStartGame;
    public static int countEnemy;
    public static float ExpPlayer;
    // -1 = hero not bought; hero 0 is owned from the start.
    public static int[] key_Player = { 0, -1, -1, -1, -1, -1, -1, -1, -1 };
    // Item id worn in each of the 5 slots, -1 = empty.
    public static int[] indexPosItem = { -1, -1, -1, -1, -1 };
    public static int[] unitBattle = { 0, -1 };
    public static int[] skillBattle = { 0, -1 };
    // 0 = unit or skill locked; unit 0 and skill 0 are owned from the start.
    public static int[] levelUnit = { 1, 0, 0, 0, 0, 0, 0, 0 };
    public static int[] levelSkill = { 1, 0, 0, 0, 0, 0, 0, 0 };
    public static int[] levelTalent1 = new int[8];
    public static int[] levelTalent2 = new int[8];
    public static int[] levelTalent3 = new int[8];
    // -1 = item not bought in the shop.
    public static int[] IdItem = Enumerable.Repeat(-1, 40).ToArray();
    // [0] big EXP potion, [1] small EXP potion, [2] health potion.
    public static int[] numberItems = { 1, 0, 0 };
    public static int[] numberCraft = new int[40];
    public static int[] star = new int[60];
    // -1 = stage never cleared, so its first clear earns the bonus.
    public static int[] BonusFirstStage = Enumerable.Repeat(-1, 60).ToArray();
    public static int[] progressMision = new int[33];
    public static int[] receiveMision = new int[33];
    public static float[] EXPUnit = new float[8];
    public static bool isVip;
    public static bool isLogin;
    public static string UserID = "";

    // Talent values by [talent][level]; level 0 is no bonus.
    // Tree 1: attack %, push-back %, life steal %, heal % of a kill, attack speed %, crit damage %, crit rate %, ultimate seconds.
    public static float[][] InfoTalent1 = {
        new float[] { 0, 5, 10, 15, 20, 25, 30 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 2, 4, 6 }, new float[] { 0, 5, 10 },
        new float[] { 0, 5, 10 }, new float[] { 0, 10, 20, 30 }, new float[] { 0, 2, 4, 6 }, new float[] { 0, 2 } };
    // Tree 2: HP %, reflect %, armour % under 40 % HP, block %, heal % of a dead unit, regeneration (fraction), armour %, revive seconds.
    public static float[][] InfoTalent2 = {
        new float[] { 0, 5, 10, 15, 20, 25, 30 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 10, 20, 30 }, new float[] { 0, 5, 10 },
        new float[] { 0, 5, 10 }, new float[] { 0, 0.02f, 0.04f, 0.06f }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 2 } };
    // Tree 3: seconds off the summon cooldown, unit damage %, unit attack speed %, seconds off the first summon,
    // extra unit lifetime seconds, unit defence %, unit HP %, death explosion.
    public static float[][] InfoTalent3 = {
        new float[] { 0, 2, 4, 6, 8, 10, 12 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 2, 4 },
        new float[] { 0, 2, 4 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 5, 10, 15 }, new float[] { 0, 1 } };

    // Item id = level * 5 + type. Main stat by type: 0 ATK, 1 armour, 2 armour, 3 HP, 4 ATK; second: crit, HP, IAS, ICD, crit.
    static readonly int[] baseMain = { 20, 30, 15, 200, 10 };
    static readonly int[] baseSecond = { 2, 100, 3, 5, 2 };
    // Main stat by upgrade level 0..20; [id][0] is the item's base main stat.
    public static int[][] DataInfoItem = Enumerable.Range(0, 40).Select(id =>
        Enumerable.Range(0, 21).Select(lv => baseMain[id % 5] * (id / 5 + 1) * (10 + lv) / 10).ToArray()).ToArray();
    // Main and second stat at 1, 2 and 3 stars.
    public static int[][] DataInfoItemUpStar1 = Enumerable.Range(0, 40).Select(id =>
        new[] { 2, 3, 5 }.Select(h => baseMain[id % 5] * (id / 5 + 1) * h / 2).ToArray()).ToArray();
    public static int[][] DataInfoItemUpStar2 = Enumerable.Range(0, 40).Select(id =>
        Enumerable.Range(1, 3).Select(s => baseSecond[id % 5] * (id / 5 + 1) * s).ToArray()).ToArray();

    // EXP needed to leave a level (index = level - 1), and the rewards of each stage.
    public static int[] maxExpPLayer = Enumerable.Range(0, 40).Select(i => 100 + 50 * i).ToArray();
    public static int[] maxEXPUnit = Enumerable.Range(0, 40).Select(i => 1000 + 500 * i).ToArray();
    public static int[] BonusEXPStage = Enumerable.Range(0, 60).Select(i => 50 + 10 * i).ToArray();
    public static int[] BonusCoinStage = Enumerable.Range(0, 60).Select(i => 200 + 50 * i).ToArray();
    public static int[] BonusCoinEndless = Enumerable.Range(0, 60).Select(i => 300 + 50 * i).ToArray();

    // Sprite names of the 8 item sets, by level.
    static readonly string[] sets = { "EdgeMaster", "JediMasterYoda", "GENJYURO", "MonkeyKing", "NinjaTurtles", "Panda", "Ultraman", "IronMan" };
    public static string[] namespriteWeapon = sets.Select(s => s + "_Weapon").ToArray();
    public static string[] namespriteArmor = sets.Select(s => s + "_UpperBody").ToArray();
    public static string[] namespriteLeg = sets.Select(s => s + "_LowerBody").ToArray();
    public static string[] namespriteFlag = sets.Select(s => s + "_Flag").ToArray();
    public static string[] namespriteHead = sets.Select(s => s + "_Decoration").ToArray();
    // Fragment sprite of each item id.
    public static string[] nameSpiteAllItem = Enumerable.Range(0, 40).Select(id =>
        new[] { namespriteWeapon, namespriteArmor, namespriteLeg, namespriteFlag, namespriteHead }[id % 5][id / 5]).ToArray();

    // Mission titles by slot (MenuShopController.maxOfMission holds the goals).
    public static string[] nameMissionEN = {
        "Reach hero level 10", "Reach hero level 20", "Reach hero level 30", "Reach hero level 40",
        "Clear stage 10", "Clear stage 20", "Clear stage 30", "Clear stage 40", "Clear stage 50", "Clear stage 60",
        "Reach a 450 combo", "Defeat the final boss", "Defeat boss 13", "Defeat boss 14", "Defeat boss 15",
        "Spend 500000 coins", "Spend 800 gems", "Lose 10 battles", "Upgrade an item to +20", "Use the ultimate 100 times",
        "Summon unit 1 150 times", "Summon unit 2 150 times", "Summon unit 3 150 times", "Summon unit 4 150 times",
        "Summon unit 5 150 times", "Summon unit 6 150 times", "Summon unit 7 150 times", "Summon unit 8 150 times",
        "Kill 500 enemies", "Kill 1000 enemies", "Kill 5000 enemies", "Kill 10000 enemies", "Kill 20000 enemies" };
    public static string[] nameMissionVN = {
        "Đạt cấp 10", "Đạt cấp 20", "Đạt cấp 30", "Đạt cấp 40",
        "Qua màn 10", "Qua màn 20", "Qua màn 30", "Qua màn 40", "Qua màn 50", "Qua màn 60",
        "Đạt 450 combo", "Hạ trùm cuối", "Hạ trùm 13", "Hạ trùm 14", "Hạ trùm 15",
        "Tiêu 500000 vàng", "Tiêu 800 kim cương", "Thua 10 trận", "Nâng vật phẩm lên +20", "Dùng tuyệt kỹ 100 lần",
        "Gọi lính 1 150 lần", "Gọi lính 2 150 lần", "Gọi lính 3 150 lần", "Gọi lính 4 150 lần",
        "Gọi lính 5 150 lần", "Gọi lính 6 150 lần", "Gọi lính 7 150 lần", "Gọi lính 8 150 lần",
        "Diệt 500 quái", "Diệt 1000 quái", "Diệt 5000 quái", "Diệt 10000 quái", "Diệt 20000 quái" };

    // Battle and session state (not saved).
    public static int TutorialNoSave;
    public static int stage;
    public static int stageEndless;
    public static bool isEndless;
    public static bool isWin;
    public static bool isLose;
    public static bool isStop;
    public static bool isWild;
    public static bool isMSGamePlay;
    public static int countAds;
    public static int BonusGift;
    public static int indexShop;
    public static int[] progressMissionStage = new int[8];

    // Hero stats computed from level, items and talents.
    public static float HpPlayer;
    public static int DamagePlayer;
    public static int ArmorPlayer;
    public static int IASPlayer;
    public static int ICDPlayer;
    public static float CritPlayer;

    // PVP: the player on the server and the chosen opponent.
    public static string Myname;
    public static string MyCountry;
    public static string avatar;
    public static int MyRanking;
    // PVP energy: a new account's, as the server gives it.
    public static int numberBattle = 10;
    public static int idPlayerEnemyPVP;
    public static int levelPlayerEnemy;
    public static int rankPlayerEnemy;
    public static string yourNamePVP;
    public static string yourCountryPVP;
    public static float HpEnemyPVP;
    public static int DamageEnemyPVP;
    public static int ArmorEnemyPVP;
    public static int IASEnemyPVP;
    public static int ICDEnemyPVP;
    public static float CritEnemyPVP;
    public static int[] levelSkillEnemyPVP = new int[8];
    public static int[] levelUnitEnemyPVP = new int[8];
    public static int[] levelTalent1EnemyPVP = new int[8];
    public static int[] levelTalent2EnemyPVP = new int[8];
    public static int[] levelTalent3EnemyPVP = new int[8];
    public static int[] unitBattleEnemyPVP = { -1, -1 };
    public static int[] skillBattleEnemyPVP = { -1, -1 };
}
