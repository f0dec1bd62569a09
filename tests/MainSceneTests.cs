using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : SceneTest
{
    [Fact]
    public void MenuIsInEnglishGivesPotionsOnceAndShowsGoldWithCommas()
    {
        PlayerPrefs.SetFloat("gold", 1234567);
        Start(Scenes.Main);
        Assert.Equal(new[] { "Money: 1,234,567", "[main_ui]", "Title: M G R P G", "Dungeon: Dungeon", "Defense: Defense",
            "Upgrade: Upgrade", "Tools: Tools", "Shop: Shop", "Rank: Rank" }, Screen);
        Assert.Equal(100, PlayerPrefs.GetInt("potion"));
        Start(Scenes.Main);
        Assert.Equal(100, PlayerPrefs.GetInt("potion"));
    }

    [Fact]
    public void MenuAndViewsAreInKoreanUnderAKoreanCulture()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        Start(Scenes.Main);
        Assert.Contains("Dungeon: 요괴처치", Screen);
        Click("Upgrade");
        Host.Frame();
        Assert.Contains("Mastery: 업그레이드", Screen);
        Assert.Contains("Name_text: 도구 1 숙련도", Screen);
        Assert.Contains("CritChanceTitle: 치명타 확률", Screen);
        Click("UpgradeEnd", "Tools");
        Host.Frame();
        Assert.Contains("NowLabel: 현재", Screen);
        Assert.Contains("Before: 공격력 +10%", Screen);
        Click("ToolsEnd", "Defense");
        Host.Frame();
        Assert.Contains("LionName: 사자후", Screen);
        Assert.Contains("skill_name: 분신술", Screen);
    }

    [Fact]
    public void StageSelectOpensOnlyStagesWhosePreviousMonsterDied()
    {
        Start(Scenes.Main);
        Click("Dungeon");
        Assert.Contains("Monster_name_text: Goblin 1", Screen);
        Assert.Contains("Start: - Start -", Screen);
        Assert.DoesNotContain(Screen, l => l.StartsWith("Pre:"));
        Click("Next");
        Assert.Contains("View_stage: 2", Screen);
        Assert.Contains("No_go: You need to catch the previous goblin to enter", Screen);
        Assert.DoesNotContain(Screen, l => l.StartsWith("Start:"));
        PlayerPrefs.SetFloat("die1", 1);
        Click("Pre", "Next");
        Assert.Contains("Start: - Start -", Screen);
        Click("ReadyEnd");
        Assert.DoesNotContain("[game_ready_view]", Screen);

        PlayerPrefs.SetInt("stage", 14);
        Click("Dungeon");
        Assert.Contains("Monster_name_text: Heavenly Soldier", Screen);
        Click("Next");
        Assert.Contains("Monster_name_text: Goblin 15", Screen);
        Assert.DoesNotContain(Screen, l => l.StartsWith("Next:"));
    }

    [Fact]
    public void TouchFiresABulletThatHurtsTheMonsterAndAKillPaysGold()
    {
        Start(Scenes.Main);
        Click("Dungeon", "Start");
        Assert.Contains("Goblin 1 ~", Screen);
        Assert.DoesNotContain("[main_ui]", Screen);
        Host.Wait(1);
        Assert.Equal(0.89f, Find<Image>("HP").fillAmount, 3);
        Click("Touch");
        Host.Wait(0.1f);
        Assert.Equal(1, Count("[Bullet 1(Clone)]"));
        Host.Wait(0.7f);
        Assert.Equal(0, Count("[Bullet 1(Clone)]"));
        Assert.Contains("UP_text(Clone): 1", Screen);
        Assert.Equal(0.78f, Find<Image>("HP").fillAmount, 3);

        PlayerPrefs.SetFloat("ad0", 100);
        Click("Touch");
        Host.Wait(1);
        Assert.Equal(10f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("die1"));
        Assert.Contains("[HP]", Screen);
        Click("Back");
        Assert.Contains("Dungeon: Dungeon", Screen);
        Assert.DoesNotContain("Goblin 1 ~ 01. idle", Screen);
    }

    [Fact]
    public void WithFullLuckEveryHitIsCritical()
    {
        PlayerPrefs.SetFloat("luck", 100);
        Start(Scenes.Main);
        Click("Dungeon", "Start");
        Host.Wait(0.8f);
        Assert.Contains("Lucky_text(Clone): 2", Screen);
        Assert.Equal(1 - 1.65f / 10, Find<Image>("HP").fillAmount, 3);
    }

    [Fact]
    public void PowerFillsWhileIdleAndPaysForTheCloneSkill()
    {
        Start(Scenes.Main);
        Click("Dungeon", "Start");
        Host.Wait(2);
        Assert.True(Find<Image>("Gage").fillAmount > 0);
        Click("Skill0");
        Assert.Contains("[NoMp0]", Screen);
        Assert.DoesNotContain("Clone 1 ~ Idle", Screen);

        Click("Potion");
        Assert.Equal(99, PlayerPrefs.GetInt("potion"));
        Click("Skill0");
        Host.Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("skill1"));
        Assert.Equal(0.75f, Find<Image>("Gage").fillAmount, 1);
        PlayerPrefs.SetInt("potion", 0);
        Click("Potion");
        Host.Wait(0.1f);
        Assert.Equal(0.75f, Find<Image>("Gage").fillAmount, 1);

        Click("Touch");
        Host.Wait(0.1f);
        Assert.Equal(2, Count("[Bullet 1(Clone)]"));
        Host.Wait(10);
        Assert.DoesNotContain(Screen, l => l.StartsWith("Clone 1"));
    }

    [Fact]
    public void LionRoarIsLockedUntilTheHeavenlySoldierDiesThenHitsFiftyTimes()
    {
        PlayerPrefs.SetFloat("luck", -1);
        Start(Scenes.Main);
        Click("Dungeon", "Start", "Potion");
        Host.Wait(1);
        Click("Skill1");
        Host.Wait(0.1f);
        Assert.Equal(1f, Find<Image>("Gage").fillAmount, 1);
        Assert.Contains("[Lock1]", Screen);

        PlayerPrefs.SetFloat("die14", 1);
        Click("Skill1");
        Host.Wait(0.5f);
        Assert.Equal(0.5f, Find<Image>("Gage").fillAmount, 1);
        Assert.Contains("skill_text(Clone): 55", Screen);
        // The roar flies on through the monster: it kills it, and again when it comes back inside it.
        Assert.Contains("[Bullet 1(Clone)]", Screen);
        Assert.Equal(20f, PlayerPrefs.GetFloat("gold"));
    }

    [Fact]
    public void SpiritIsLockedUntilSkill3ThenAttacksAloneForTwentySeconds()
    {
        Start(Scenes.Main);
        Click("Dungeon", "Start", "Potion", "Skill2");
        Host.Wait(1);
        Assert.Equal(0, Count("[Bullet 1(Clone)]"));

        PlayerPrefs.SetFloat("skill3", 1);
        Click("Skill2");
        Host.Wait(0.3f);
        Assert.True(Count("[Bullet 1(Clone)]") >= 3);
        Host.Wait(21);
        Assert.Equal(0, Count("[Bullet 1(Clone)]"));
    }

    [Fact]
    public void TutorialShowsOnTheFirstFightUntilDismissed()
    {
        Start(Scenes.Main);
        Click("Dungeon", "Start");
        Assert.Contains("[tutu]", Screen);
        Click("Tutorial", "Back", "Dungeon", "Start");
        Assert.DoesNotContain("[tutu]", Screen);
    }

    [Fact]
    public void MasteryCostsThirteenTimesItsLevel()
    {
        PlayerPrefs.SetFloat("gold", 100);
        Start(Scenes.Main);
        Click("Upgrade");
        Host.Frame();
        Assert.Contains("Name_text: Tool 1's Mastery", Screen);
        Assert.Contains("Price_view: 13", Screen);
        Click("Mastery");
        Assert.Equal(87f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(22.002f, PlayerPrefs.GetFloat("ad0"), 3);
        Assert.Contains("Stat: 22P", Screen);
        Assert.Contains("Price_view: 286", Screen);
        Click("Mastery");
        Assert.Equal(87f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(22.002f, PlayerPrefs.GetFloat("ad0"), 3);
    }

    [Fact]
    public void CriticalUpgradesRaiseLuckAndChargeTheShownPrice()
    {
        PlayerPrefs.SetFloat("gold", 12501);
        Start(Scenes.Main);
        Click("Upgrade");
        Host.Frame();
        Assert.Contains("spack_per: 5%", Screen);
        Assert.Contains("spack_per_price: 1", Screen);
        Assert.Contains("spack_ad_price: 12,500", Screen);
        Click("CritChance");
        Assert.Equal(5.1f, PlayerPrefs.GetFloat("luck"), 3);
        Assert.Equal(12500f, PlayerPrefs.GetFloat("gold"), 1);
        Assert.Contains("spack_per: 5.1%", Screen);
        Click("CritDamage");
        Assert.Equal(52, PlayerPrefs.GetInt("luck_ad"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"), 1);
        Assert.Contains("spack_ad: 52%", Screen);
        PlayerPrefs.SetInt("luck_ad", 1292);
        Click("CritDamage");
        Assert.Equal(1292, PlayerPrefs.GetInt("luck_ad"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"), 1);
    }

    [Fact]
    public void EnhancementSpendsThePriceAndShowsTheResultAfterFourSeconds()
    {
        PlayerPrefs.SetFloat("gold", 1000000);
        Start(Scenes.Main);
        Click("Tools");
        Host.Frame();
        Assert.Contains("Name: Tool 1 [+1]", Screen);
        Assert.Contains("Enhance100: 1,000,000", Screen);
        Assert.Contains("After: Damage +15%", Screen);
        Click("Enhance100");
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Contains("box ~ success", Screen);
        Host.Wait(4.1f);
        Assert.Contains("up_s: Success", Screen);
        Assert.Contains("Name: Tool 1 [+2]", Screen);
        Assert.Contains("After: Damage +20%", Screen);
        Assert.Contains("fail_m: -1 in case of failure", Screen);
        Click("EnhanceOk");
        Assert.DoesNotContain("box ~ success", Screen);
        Click("Enhance15");
        Assert.Equal(2, PlayerPrefs.GetInt("tool0"));
        Assert.DoesNotContain(Screen, l => l.StartsWith("box"));

        PlayerPrefs.SetInt("tool0", 47);
        Host.Frame();
        Assert.Contains("Enhance100: 2,209,000,000", Screen);
        Click("Enhance100");
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(47, PlayerPrefs.GetInt("tool0"));
    }

    [Fact]
    public void TheDelayAndSpecialToolsShowTheirOwnTexts()
    {
        PlayerPrefs.SetInt("tool", 1);
        PlayerPrefs.SetInt("tool1", 2);
        PlayerPrefs.SetFloat("gold", 4000000);
        Start(Scenes.Main);
        Click("Tools");
        Assert.Contains("Before: Delay -72%", Screen);
        Click("Enhance100");
        Host.Wait(4.1f);
        Assert.Contains("After: Delay -70%", Screen);
        PlayerPrefs.SetInt("tool", 5);
        Click("EnhanceOk", "ToolsEnd", "Tools");
        Assert.Contains("Before: Special", Screen);
    }

    [Fact]
    public void AFailedEnhancementLosesALevel()
    {
        PlayerPrefs.SetInt("tool0", 3);
        PlayerPrefs.SetFloat("gold", 90000);
        Random.InitState(1);
        Start(Scenes.Main);
        Click("Tools", "Enhance15");
        Assert.Equal(2, PlayerPrefs.GetInt("tool0"));
        Assert.Contains("box ~ fail", Screen);
        Host.Wait(4.1f);
        Assert.Contains("up_s: Fail", Screen);
    }

    [Fact]
    public void ViewsOpenAndClose()
    {
        Start(Scenes.Main);
        foreach (var view in new[] { "Upgrade:UPView:UpgradeEnd", "Tools:ShopView:ToolsEnd", "Shop:InappView:ShopEnd" }.Select(v => v.Split(':')))
        {
            Click(view[0]);
            Assert.Contains("[" + view[1] + "]", Screen);
            Click(view[2]);
            Assert.DoesNotContain("[" + view[1] + "]", Screen);
        }
        Click("Defense");
        Host.Frame();
        Assert.Contains("[SkillView]", Screen);
        Assert.Contains("[ingame_ui]", Screen);
        Assert.DoesNotContain("[HP]", Screen);
        Assert.DoesNotContain("[Back]", Screen);
        Click("DefenseEnd");
        Assert.Contains("[main_ui]", Screen);
        Assert.DoesNotContain("[SkillView]", Screen);
    }

    [Fact]
    public void RankReportsTheHighScoreAndShowsTheBoard()
    {
        PlayerPrefs.SetFloat("HighScore", 4321);
        Start(Scenes.Main);
        var board = Printed(() => Click("Rank"));
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", board);
        Assert.Contains("1. Local player: 4321", board);
    }

    [Fact]
    public void EscapeQuitsFromTheMenuAndDungeonButNotDefense()
    {
        Start(Scenes.Main);
        Host.Key(KeyCode.Escape);
        Assert.True(Engine.quit);

        Start(Scenes.Main);
        Click("Defense");
        Host.Key(KeyCode.Escape);
        Assert.False(Engine.quit);
        Click("DefenseEnd", "Dungeon", "Start");
        Host.Key(KeyCode.Escape);
        Assert.True(Engine.quit);
    }
}
