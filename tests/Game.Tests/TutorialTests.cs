using System.Linq;
using UnityEngine;
using Xunit;

// J21 tutorial, J27 encyclopedia.
public class TutorialTests
{
    [Fact]
    public void EachTapOnTheHandDoesItsMenuStepUntilTheTutorialEnds()
    {
        World.Fresh();
        GameManager.Tutorial = 1;
        GameManager.totalCoin = 1100;
        GameManager.totalStone = 10;
        var chapters = new System.Collections.Generic.List<int>();
        World.Boot();
        Host.Run(2.5f);
        for (int i = 0; i < 60 && !(GameManager.Tutorial == 10 && GameManager.TutorialNoSave == 0); i++)
        {
            var hand = World.Find<TutorialController>();
            Assert.NotNull(hand);
            Assert.True(hand.Hand.GetComponent<tk2dUIItem>().SimulateClick());
            if (chapters.LastOrDefault() != GameManager.Tutorial) chapters.Add(GameManager.Tutorial);
            Host.Run(0.6f);
        }
        Assert.Equal(Enumerable.Range(1, 10), chapters);
        Assert.Equal(0, GameManager.TutorialNoSave);
        Assert.Equal(2, GameManager.levelSkill[0]);
        Assert.Equal(1, DataController.GetListItemByID(0).levelUpgrade);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, GameManager.indexPosItem);
        World.NoErrors();
    }

    [Fact]
    public void TheBookSwitchesTabsAndOpensAHerosInfo()
    {
        World.Fresh();
        World.Boot();
        var book = Scenes.Add<BookController>("Book", 4);
        Host.Step();
        World.Click(book.gameObject, "OnclickBtnBook", 2);
        Assert.True(book.systemBook[2].activeSelf && book.BtnOn[2].activeSelf);
        Assert.False(book.systemBook[0].activeSelf || book.btnOFF[2].activeSelf);
        var hero = new GameObject("hero");
        hero.AddComponent<IndexHeroController>().indexrandomHero = 3;
        Assert.True(Scenes.Button(hero, book.gameObject, "OnclickCharacter").SimulateClick());
        Host.Step();
        var info = World.Find<InfoCharacterController>();
        Assert.Equal("Jade Warrior", info.textMeshname.text);
        Assert.True(info.system2Skill.activeSelf);
        Assert.NotEqual("", info.textMesh2Skill[0].text);
        Assert.Equal("pointMidR", info.a.transform.parent.name);
        World.NoErrors();
    }
}
