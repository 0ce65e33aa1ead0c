/*
 * Plays the tutorial and the encyclopedia as a new player would, with World resetting and booting
 * the game and TapUntil pressing the tutorial hand. The tutorial test goes from the first screen
 * into GamePlay, through the battle, and on until Tutorial is 10 with TutorialNoSave 0, then
 * checks what each guided tap changed. The book test switches tabs and opens one hero's info.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J21 tutorial, J27 encyclopedia.
public class TutorialTests
{
    // Taps the hand on screen until the chapter is reached, and returns the chapters seen.
    static System.Collections.Generic.List<int> TapUntil(System.Func<bool> done)
    {
        var chapters = new System.Collections.Generic.List<int>();
        // At most 80 rounds of 0.6 s, so a hand that never reaches the goal stops the loop.
        for (int i = 0; i < 80 && !done(); i++)
        {
            var hand = World.Find<TutorialController>();
            // A chapter is recorded only when the click was handled and Tutorial differs from the
            // last entry; an empty list gives 0, so chapter 0 is never recorded and repeated taps
            // in one chapter add it once.
            if (hand != null && hand.Hand.GetComponent<tk2dUIItem>().SimulateClick() && chapters.LastOrDefault() != GameManager.Tutorial)
                chapters.Add(GameManager.Tutorial);
            Host.Run(0.6f);
        }
        return chapters;
    }

    [Fact]
    public void ANewPlayerFollowsTheHandFromStage1ThroughEveryChapter()
    {
        World.Fresh();
        World.Boot();
        Host.Run(2.5f);
        TapUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GamePlay");
        // The battle starts with one unit placed and two enemies.
        Assert.Equal(new[] { 0, -1 }, GameManager.unitBattle);
        Assert.Equal(2, GameManager.Enemy.Count);
        TapUntil(() => GameManager.Tutorial == 1);
        Assert.True(GameManager.isStop);
        Assert.True(GameManager.Enemy.Count >= 4);
        // Nine seconds let more enemies arrive; the 100000-damage hit then ends the battle so the
        // remaining chapters follow.
        Host.Run(9);
        Battle.Fort.get_hit(100000);
        var chapters = TapUntil(() => GameManager.Tutorial == 10 && GameManager.TutorialNoSave == 0);
        // Chapters 1 to 10 each appeared, in order.
        Assert.Equal(Enumerable.Range(1, 10), chapters);
        // Each guided tap did what it shows: the skill, the unit's EXP potion, the talent point, the item upgrade, the five items.
        Assert.Equal(2, GameManager.levelSkill[0]);
        Assert.Equal(0, GameManager.numberItems[0]);
        Assert.True(GameManager.levelUnit[0] > 1);
        Assert.Equal(1, GameManager.levelTalent1.Sum() + GameManager.levelTalent2.Sum() + GameManager.levelTalent3.Sum());
        Assert.Equal(0, GameManager.totalTalent);
        Assert.Equal(1, DataController.GetListItemByID(0).levelUpgrade);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, GameManager.indexPosItem);
        World.NoErrors();
    }

    [Fact]
    public void TheBookSwitchesTabsAndOpensAHerosInfo()
    {
        World.Fresh();
        var menu = World.Boot();
        World.Click(menu.gameObject, "OnclickbtnRight", 4);
        var book = World.Find<BookController>();
        World.Click(book.gameObject, "OnclickBtnBook", 2);
        // Tab 2 shows its page and its on button while page 0 and tab 2's off button hide.
        Assert.True(book.systemBook[2].activeSelf && book.BtnOn[2].activeSelf);
        Assert.False(book.systemBook[0].activeSelf || book.btnOFF[2].activeSelf);
        World.Click(book.gameObject, "OnclickBtnBook", 0);
        // Hero0-3 opens the Jade Warrior's info with its two-skill panel shown and filled.
        World.Act("tap Hero0-3");
        Host.Step();
        var info = World.Find<InfoCharacterController>();
        Assert.Equal("Jade Warrior", info.textMeshname.text);
        Assert.True(info.system2Skill.activeSelf);
        Assert.NotEqual("", info.textMesh2Skill[0].text);
        Assert.Equal("pointMidR", info.a.transform.parent.name);
        World.NoErrors();
    }
}
