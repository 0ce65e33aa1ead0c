/*
 * Loads and saves the game's persistent state with ES2, mapping each GameManager static field and
 * DataController.ItemBags to its own key. A single instance survives scene loads; on its first
 * Awake it runs LoadGame and then LoadData, and it saves everything again when the app is paused
 * or quits. The Get helpers read a key and, if the key does not exist yet, first write the
 * caller's current value, so the first launch seeds storage with GameManager's in-code values.
 * SaveAllGame and LoadGame are static and list the same keys, so other classes can save at any
 * time.
 */
using UnityEngine;

public class SaveGameController : MonoBehaviour
{
    public static SaveGameController instance;
    void Awake()
    {
        // Any later instance destroys itself before loading, so stored state is read into the
        // statics only once.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
        // LoadGame fills the scalar and array statics; LoadData then replaces the item list.
        LoadGame();
        LoadData();
    }

    /// <summary>
    /// Thin wrappers over ES2.Save; the matching Get helpers call them to seed a missing key.
    /// </summary>
    static void SaveInt(int value, string key)
    {
        ES2.Save(value, key);
    }
    /// <summary>
    /// Example: on first launch with no "totalCoin" key and GameManager.totalCoin at 0, it writes 0
    /// and returns 0; later launches return the stored value and ignore the passed one.
    /// </summary>
    static int GetInt(int value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveInt(value, key);
        }
        // Reads back from storage even right after seeding, so the returned value is always the
        // stored one.
        return ES2.Load<int>(key);
    }

    static void SaveFloat(float value, string key)
    {
        ES2.Save(value, key);
    }
    static float GetFloat(float value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveFloat(value, key);
        }
        return ES2.Load<float>(key);
    }

    static void SaveArrayInt(int[] value, string key)
    {
        ES2.Save(value, key);
    }
    /// <summary>
    /// The loaded array replaces the in-code one wholesale, so its length is the saved length, not
    /// the default's.
    /// </summary>
    static int[] GetArrayInt(int[] value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveArrayInt(value, key);
        }
        return ES2.LoadArray<int>(key);
    }

    static void SaveArrayFloat(float[] value, string key)
    {
        ES2.Save(value, key);
    }
    static float[] GetArrayFloat(float[] value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveArrayFloat(value, key);
        }
        return ES2.LoadArray<float>(key);
    }

    static void SaveBoolean(bool value, string key)
    {
        ES2.Save(value, key);
    }
    static bool GetBoolean(bool value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveBoolean(value, key);
        }
        return ES2.Load<bool>(key);
    }

    static void SaveString(string value, string key)
    {
        ES2.Save(value, key);
    }
    static string GetString(string value, string key)
    {
        if (!ES2.Exists(key))
        {
            SaveString(value, key);
        }
        return ES2.Load<string>(key);
    }
    /// <summary>
    /// Saves only when pausing starts (statusPause true), not on resume.
    /// </summary>
    void OnApplicationPause(bool statusPause)
    {
        if (statusPause)
        {
            SaveAllGame();
        }
    }

    public void LoadData()
    {
        // The item list lives under the ItemBags tag of its own file; when missing, the current
        // list is written so later loads find it.
        if (ES2.Exists("myfileDota.txt?tag=ItemBags"))
            DataController.ItemBags = ES2.LoadList<ItemController>("myfileDota.txt?tag=ItemBags");
        else
            ES2.Save(DataController.ItemBags, "myfileDota.txt?tag=ItemBags");
    }

    void OnApplicationQuit()
    {
        // Also saved on quit, so anything changed after the last pause is written too.
        SaveAllGame();
    }
    /// <summary>
    /// Each key here must match the one LoadGame reads; a field added to only one of the two lists
    /// is either saved and never loaded, or always comes back as its first seeded value.
    /// </summary>
    public static void SaveAllGame()
    {
        SaveInt(GameManager.rate, "rate");
        SaveInt(GameManager.Tutorial, "Tutorial");
        SaveInt(GameManager.key_sound, "key_sound");
        SaveInt(GameManager.key_music, "key_music");
        SaveInt(GameManager.key_stage, "key_stage");
        SaveInt(GameManager.key_endless, "key_endless");
        SaveInt(GameManager.idPlayer, "idPlayer");
        SaveInt(GameManager.totalCoin, "totalCoin");
        SaveInt(GameManager.totalGem, "totalGem");
        SaveInt(GameManager.totalStone, "totalStone");
        SaveInt(GameManager.totalTalent, "totalTalent");
        SaveInt(GameManager.totalUnitBattle, "totalUnitBattle");
        SaveInt(GameManager.totalSkillBattle, "totalSkillBattle");
        SaveInt(GameManager.levelPlayer, "levelPlayer");
        SaveInt(GameManager.FirstTimeStartGame, "FirstTimeStartGame");
        SaveInt(GameManager.countEnemy, "countEnemy");
        SaveFloat(GameManager.ExpPlayer, "ExpPlayer");
        SaveArrayInt(GameManager.key_Player, "key_Player");
        SaveArrayInt(GameManager.indexPosItem, "indexPosItem");
        SaveArrayInt(GameManager.unitBattle, "unitBattle");
        SaveArrayInt(GameManager.skillBattle, "skillBattle");
        SaveArrayInt(GameManager.levelUnit, "levelUnit");
        SaveArrayInt(GameManager.levelSkill, "levelSkill");
        SaveArrayInt(GameManager.levelTalent1, "levelTalent1");
        SaveArrayInt(GameManager.levelTalent2, "levelTalent2");
        SaveArrayInt(GameManager.levelTalent3, "levelTalent3");
        SaveArrayInt(GameManager.IdItem, "IdItem");
        SaveArrayInt(GameManager.numberItems, "numberItems");
        SaveArrayInt(GameManager.numberCraft, "numberCraft");
        SaveArrayInt(GameManager.star, "star");
        SaveArrayInt(GameManager.BonusFirstStage, "BonusFirstStage");
        SaveArrayInt(GameManager.progressMision, "progressMision");
        SaveArrayInt(GameManager.receiveMision, "receiveMision");
        SaveArrayFloat(GameManager.EXPUnit, "EXPUnit");
        SaveBoolean(GameManager.isVip, "isVip");
        SaveBoolean(GameManager.isLogin, "isLogin");
        SaveString(GameManager.UserID, "UserID");
        // Written with the same file and tag LoadData reads, so both share one stored item list.
        ES2.Save(DataController.ItemBags, "myfileDota.txt?tag=ItemBags");
    }
    /// <summary>
    /// Runs from Awake before LoadData; values assigned to GameManager before that point only serve
    /// as seeds for keys not yet stored.
    /// </summary>
    public static void LoadGame()
    {
        GameManager.rate = GetInt(GameManager.rate, "rate");
        GameManager.Tutorial = GetInt(GameManager.Tutorial, "Tutorial");
        GameManager.key_sound = GetInt(GameManager.key_sound, "key_sound");
        GameManager.key_music = GetInt(GameManager.key_music, "key_music");
        GameManager.key_stage = GetInt(GameManager.key_stage, "key_stage");
        GameManager.key_endless = GetInt(GameManager.key_endless, "key_endless");
        GameManager.idPlayer = GetInt(GameManager.idPlayer, "idPlayer");
        GameManager.totalCoin = GetInt(GameManager.totalCoin, "totalCoin");
        GameManager.totalGem = GetInt(GameManager.totalGem, "totalGem");
        GameManager.totalStone = GetInt(GameManager.totalStone, "totalStone");
        GameManager.totalTalent = GetInt(GameManager.totalTalent, "totalTalent");
        GameManager.totalUnitBattle = GetInt(GameManager.totalUnitBattle, "totalUnitBattle");
        GameManager.totalSkillBattle = GetInt(GameManager.totalSkillBattle, "totalSkillBattle");
        GameManager.levelPlayer = GetInt(GameManager.levelPlayer, "levelPlayer");
        GameManager.FirstTimeStartGame = GetInt(GameManager.FirstTimeStartGame, "FirstTimeStartGame");
        GameManager.countEnemy = GetInt(GameManager.countEnemy, "countEnemy");
        GameManager.ExpPlayer = GetFloat(GameManager.ExpPlayer, "ExpPlayer");
        GameManager.key_Player = GetArrayInt(GameManager.key_Player, "key_Player");
        GameManager.indexPosItem = GetArrayInt(GameManager.indexPosItem, "indexPosItem");
        GameManager.unitBattle = GetArrayInt(GameManager.unitBattle, "unitBattle");
        GameManager.skillBattle = GetArrayInt(GameManager.skillBattle, "skillBattle");
        GameManager.levelUnit = GetArrayInt(GameManager.levelUnit, "levelUnit");
        GameManager.levelSkill = GetArrayInt(GameManager.levelSkill, "levelSkill");
        GameManager.levelTalent1 = GetArrayInt(GameManager.levelTalent1, "levelTalent1");
        GameManager.levelTalent2 = GetArrayInt(GameManager.levelTalent2, "levelTalent2");
        GameManager.levelTalent3 = GetArrayInt(GameManager.levelTalent3, "levelTalent3");
        GameManager.IdItem = GetArrayInt(GameManager.IdItem, "IdItem");
        GameManager.numberItems = GetArrayInt(GameManager.numberItems, "numberItems");
        GameManager.numberCraft = GetArrayInt(GameManager.numberCraft, "numberCraft");
        GameManager.star = GetArrayInt(GameManager.star, "star");
        GameManager.BonusFirstStage = GetArrayInt(GameManager.BonusFirstStage, "BonusFirstStage");
        GameManager.progressMision = GetArrayInt(GameManager.progressMision, "progressMision");
        GameManager.receiveMision = GetArrayInt(GameManager.receiveMision, "receiveMision");
        GameManager.EXPUnit = GetArrayFloat(GameManager.EXPUnit, "EXPUnit");
        // Booleans and the user ID follow the same seed-then-load rule; isLogin and UserID are
        // read by SaveServerController before any upload.
        GameManager.isVip = GetBoolean(GameManager.isVip, "isVip");
        GameManager.isLogin = GetBoolean(GameManager.isLogin, "isLogin");
        GameManager.UserID = GetString(GameManager.UserID, "UserID");
    }
}
