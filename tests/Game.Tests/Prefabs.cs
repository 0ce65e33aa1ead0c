// The prefabs the tested jobs instantiate, as the editor would hold them: the game's classes with blank art and their buttons.
using UnityEngine;

public static class Prefabs
{
    static void Add<T>(string path, int length = 8, params (string, int)[] lengths) where T : MonoBehaviour
    {
        Host.Prefab(path, () => Scenes.Add<T>(path, length, lengths).gameObject);
    }

    public static void Register()
    {
        Add<NotificeController>("Notifice");
        Add<Connection>("LoadingConnection");
        Add<SettingController>("Menu/Setting", 2);
        Host.Prefab("Menu/Battle", () =>
        {
            var b = Scenes.Add<BattleController>("Battle", 8, ("UnitSelected", 2), ("SkillSelected", 2));
            for (int i = 0; i < 8; i++)
            {
                Scenes.Button(b.boxUnit[i].gameObject, b.gameObject, "OnclickSelectUnit", i);
                Scenes.Button(b.boxSkill[i].gameObject, b.gameObject, "OnclickSelectSkill", i);
            }
            Scenes.Button(b.slotUnit.gameObject, b.gameObject, "OnclickBuySlotUnit");
            Scenes.Button(b.slotSkill.gameObject, b.gameObject, "OnclickBuySlotSkill");
            b.Bg_Notifice.SetActive(false);
            return b.gameObject;
        });
        Host.Prefab("Menu/6", () =>
        {
            var e = Scenes.Add<EndLessController>("Endless", 6);
            for (int i = 1; i < 6; i++) e.Map[i].enabled = false;
            e.Question.SetActive(false);
            return e.gameObject;
        });
        Host.Scene("LoadingGamePlay", () => Scenes.Add<LoadingGamePlayController>("LoadingGamePlay", 4));
    }
}
