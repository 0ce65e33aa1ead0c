/*
 * Drives the stage map, the battle loadout popup and the settings screen through simulated clicks,
 * then checks the GameManager values and scenes each click leaves behind. Each test starts from
 * World.Fresh and sets tutorial progress and other GameManager statics before World.Boot, then
 * reaches the live controllers through World.Find. MapReady and Loadout are shared setups that
 * return a map or a battle popup ready for input. Every test ends by calling World.NoErrors after
 * its assertions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J3 pick a stage, J4 battle loadout, J20 settings.
public class MapTests
{
    static CameraSelectMapController MapReady()
    {
        World.Fresh();
        // Tutorial 10 and key_stage 3 are set before boot so the map opens with that progress;
        // with key_stage 3, stage button 2 accepts a click and button 4 refuses it in the tests
        // below.
        GameManager.Tutorial = 10;
        GameManager.key_stage = 3;
        World.Boot();
        var map = World.Find<CameraSelectMapController>();
        // The first map button is still hidden right after boot; the 2.5 seconds run next lets it
        // show, which the first test asserts before clicking.
        Assert.False(map.AllBtn[0].activeSelf);
        Host.Run(2.5f);
        return map;
    }

    [Fact]
    public void AnUnlockedStageOpensBattleWhichLoadsTheGame()
    {
        var map = MapReady();
        Assert.True(map.AllBtn[0].activeSelf);
        Host.Step();
        // SimulateClick returns true because stage 2 is open, and the battle popup then holds
        // stage 2 and a normal, non-endless game.
        Assert.True(map.AllBtn[2].GetComponent<tk2dUIItem>().SimulateClick());
        var battle = World.Find<BattleController>();
        Assert.NotNull(battle);
        Assert.Equal(2, GameManager.stage);
        Assert.False(GameManager.isEndless);
        // OnclickBattle goes first to LoadingGamePlay, which must reach GamePlay within 3 seconds
        // of run time.
        World.Click(battle.gameObject, "OnclickBattle");
        Host.Step();
        Assert.Equal("LoadingGamePlay", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "GamePlay", 3));
        // The loading screen shows a hero drawn at random, with his items or skills.
        var heroes = Enumerable.Range(0, 20).Select(i =>
        {
            // Reloading the loading scene 20 times and counting the distinct hero names shows the
            // draw is not fixed; one name repeated every time would fail the test.
            Host.LoadScene("LoadingGamePlay");
            Host.Step();
            return World.Find<LoadingGamePlayController>().TextmeshNameHero.text;
        }).Distinct().Count();
        Assert.True(heroes > 1);
        World.NoErrors();
    }

    [Fact]
    public void ALockedStageDoesNothing()
    {
        var map = MapReady();
        Host.Step();
        // Button 4 lies past key_stage 3, so the click returns false, no battle popup opens and
        // stage stays 0.
        Assert.False(map.AllBtn[4].GetComponent<tk2dUIItem>().SimulateClick());
        Assert.Null(World.Find<BattleController>());
        Assert.Equal(0, GameManager.stage);
        World.NoErrors();
    }

    static BattleController Loadout()
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        World.Boot();
        // levelUnit[1] is set after boot and before the map is used, and with it unit box 1
        // accepts a click below while box 2 refuses one.
        GameManager.levelUnit[1] = 1;
        Host.Run(2.5f);
        // Stage0 is tapped by name through World.Act, which opens the battle popup that Loadout
        // returns.
        World.Act("tap Stage0");
        Host.Step();
        return World.Find<BattleController>();
    }

    [Fact]
    public void UnitsAndSkillsArePickedIntoOpenSlotsOnly()
    {
        var battle = Loadout();
        Assert.True(battle.boxUnit[1].GetComponent<tk2dUIItem>().SimulateClick());
        // With one open slot the first click gives {0, -1}; clicking box 0 and then box 1 gives
        // {1, -1}, so only the first entry is filled and the second stays -1.
        Assert.Equal(new[] { 0, -1 }, GameManager.unitBattle);
        Assert.True(battle.boxUnit[0].GetComponent<tk2dUIItem>().SimulateClick());
        Assert.True(battle.boxUnit[1].GetComponent<tk2dUIItem>().SimulateClick());
        Assert.Equal(new[] { 1, -1 }, GameManager.unitBattle);
        Assert.False(battle.boxUnit[2].GetComponent<tk2dUIItem>().SimulateClick());
        // OnclickSkillPicked with index 0 empties the skill lineup to {-1, -1}, and box 0 then
        // fills its first entry again.
        World.Click(battle.gameObject, "OnclickSkillPicked", 0);
        Assert.Equal(new[] { -1, -1 }, GameManager.skillBattle);
        Assert.True(battle.boxSkill[0].GetComponent<tk2dUIItem>().SimulateClick());
        Assert.Equal(new[] { 0, -1 }, GameManager.skillBattle);
        World.NoErrors();
    }

    [Fact]
    public void ASecondSlotIsBoughtThroughTheConfirmBox()
    {
        var battle = Loadout();
        // 400 gems buys the slot exactly: the purchase below leaves totalGem at 0, and the next
        // test shows 399 is refused.
        GameManager.totalGem = 400;
        // Program.Tap gives back a message when a button can't be reached, as the covered-by
        // strings below show; OnclickOK is refused here because no confirm box is open yet.
        Assert.NotNull(Program.Tap(battle.gameObject, "OnclickOK"));
        Assert.True(battle.slotUnit.GetComponent<tk2dUIItem>().SimulateClick());
        Assert.True(battle.Bg_Notifice.activeSelf);
        // What the player sees of the open popups: the stage's rewards and only the confirm box's buttons.
        string shown = World.Log(() => World.Act("look"));
        Assert.Contains("textMeshBonusCoin: " + GameManager.BonusCoinStage[0], shown);
        Assert.Contains("OnclickOK, OnclickNO", shown);
        Assert.DoesNotContain("slotUnit", shown);
        // The box covers the rest of its popup, and the popup the map behind it.
        Assert.Equal("OnclickBuySlotSkill on Menu/Battle(Clone) is covered by Bg_Notifice", Program.Tap(battle.gameObject, "OnclickBuySlotSkill"));
        Assert.NotNull(Program.Tap(battle.gameObject, "OnclickClose"));
        // World.Click calls OnclickOK on the popup directly, confirming the purchase that Tap
        // could not reach a moment earlier.
        World.Click(battle.gameObject, "OnclickOK");
        Assert.Equal("Stage0 is covered by Menu/Battle", Program.Act("tap Stage0", out _));
        Assert.Equal(0, GameManager.totalGem);
        Assert.Equal(2, GameManager.totalUnitBattle);
        // After the purchase the slot button's collider is off, so the slot can't be bought a
        // second time.
        Assert.False(battle.slotUnit.GetComponent<BoxCollider>().enabled);
        Assert.True(battle.boxUnit[1].GetComponent<tk2dUIItem>().SimulateClick());
        // With two slots, picking box 1 now fills the second entry as well: {0, 1}.
        Assert.Equal(new[] { 0, 1 }, GameManager.unitBattle);
        World.NoErrors();
    }

    [Fact]
    public void TooFewGemsOrCoinsShowTheirNoticeAndBuyNothing()
    {
        var battle = Loadout();
        // One gem short of the 400 the slot costs: notice 7 appears and the confirm box stays
        // closed.
        GameManager.totalGem = 399;
        battle.slotUnit.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Equal(7, World.Notice());
        Assert.False(battle.Bg_Notifice.activeSelf);
        Host.Run(3);
        // 699999 coins are too few for the skill slot: notice 6 appears, both slot counts stay 1
        // and the coins are left untouched.
        GameManager.totalCoin = 699999;
        battle.slotSkill.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Equal(6, World.Notice());
        Assert.Equal(1, GameManager.totalUnitBattle);
        Assert.Equal(1, GameManager.totalSkillBattle);
        Assert.Equal(699999, GameManager.totalCoin);
        World.NoErrors();
    }

    [Fact]
    public void SettingsSilenceSoundsAndMuteBattleMusic()
    {
        World.Fresh();
        var menu = World.Boot();
        World.Click(menu.gameObject, "OnclickSetting");
        var setting = World.Find<SettingController>();
        World.Click(setting.gameObject, "OnclickSound");
        // One click each on Sound and Music turns key_sound and key_music to 0.
        World.Click(setting.gameObject, "OnclickMusic");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Equal(0, GameManager.key_music);
        // isPlaying is forced false first, so the assertion reads only what SoundBtnAll does with
        // sound off; after Sound is turned back on, the same call starts it.
        AudioController.Instance.audioSource.isPlaying = false;
        AudioController.Instance.SoundBtnAll();
        Assert.False(AudioController.Instance.audioSource.isPlaying);
        World.Click(setting.gameObject, "OnclickSound");
        AudioController.Instance.SoundBtnAll();
        Assert.True(AudioController.Instance.audioSource.isPlaying);
        // Music is still off, so the gameplay scene opens with its battle music muted.
        Host.LoadScene("GamePlay");
        Assert.True(Battle.UI.BGMusic_GamePlay.mute);
        World.NoErrors();
    }
}
