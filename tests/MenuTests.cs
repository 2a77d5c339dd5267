// The in-game menu: sound settings kept across starts, to the title, and the answers behind the rewarded ad.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Same mixer read as the boot tests: 0 dB with BGM on, -80 dB with it off.
    /// </summary>
    static float BgmVolume()
    {
        Game.Find<AudioSource>("MainSceneCamera").outputAudioMixerGroup.audioMixer.GetFloat("BGMVolume", out float db);
        return db;
    }

    static GameMainScene Start(Game game)
    {
        // FLAG_ID_SCRIPT_001 skips the opening, and the menu is opened at once, so each test
        // starts on the menu page.
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
        GameMainScene scene = game.StartGame();
        game.Run("call GameMainScene MenuButtonClick");
        return scene;
    }

    [Fact]
    public void BgmOffIsSavedAppliedAtTheNextBootAndOnAgainRestoresIt()
    {
        string dir;
        using (Game game = new Game())
        {
            dir = game.SaveDir;
            Start(game);
            Assert.NotNull(GameObject.Find("m_menu/m_window/m_menuPage"));
            // BGM off gives -80 dB within two frames and the ST_MENU003 label; the next boot from
            // the same folder must start off, and a tap brings 0 dB back.
            game.Run("call m_menu OnBGMClick\nframes 2");
            Assert.Equal(-80f, BgmVolume());
            Assert.Equal(GlobalData.GetStringData("ST_MENU003"), Game.Find<Text>("m_bgmText").text);
            game.Run("call m_menu OnCloseClick");
            Assert.Null(GameObject.Find("m_menu/m_window"));
        }
        using (Game game = new Game(dir))
        {
            Start(game);
            Assert.False(GlobalData.GetBGM());
            Assert.Equal(-80f, BgmVolume());
            game.Run("call m_menu OnBGMClick\ncall m_menu OnSEClick");
            Assert.Equal(0f, BgmVolume());
            Assert.False(GlobalData.GetSE());
            game.Run("call m_menu OnTitleClick\nframes 40");
            game.WaitFor<TitleScene>("TitleScene");
        }
    }

    [Fact]
    public void AnswersOpenAfterTheAdAtThePlayersStepAndWithoutAdTheNextTime()
    {
        using Game game = new Game();
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG011_UP_ITEM);
        GameMainScene scene = Start(game);
        // With FLAG_ID_BG011_UP_ITEM set, a rewarded video played to the end opens the answers:
        // flag 0 is set and saved as answer1, the scroll is expected at 0.8941278, which the
        // stub's ScrollRect keeps exactly as set, and expText1 shows ST_ANSWER1_002.
        game.Run("call m_menu OnAnswerClick\nframes 5");
        Assert.Contains("rewarded video played to the end", game.Output);
        Assert.True(GlobalData.IsAnswerFlag(0));
        Assert.True(SaveData.SaveDataFromByte(File.ReadAllBytes(Path.Combine(game.SaveDir, "save.bin"))).answer1);
        Assert.NotNull(GameObject.Find("m_scrollRect/m_scrollContent/Answer1"));
        Assert.Equal(0.8941278f, scene.m_scrollRect.verticalNormalizedPosition);
        Assert.Equal(GlobalData.GetStringData("ST_ANSWER1_002"), Game.Find<Text>("expText1").text);

        game.Run("call m_menu OnAnswerCloseClick");
        Assert.Null(GameObject.Find("m_scrollRect"));
        // Splitting on "rewarded video" counts its lines; the same count after reopening shows no
        // second video played for answers already open.
        int ads = game.Output.Split("rewarded video").Length;
        game.Run("call m_menu OnAnswerClick\nframes 2");
        Assert.Equal(ads, game.Output.Split("rewarded video").Length);
        Assert.NotNull(GameObject.Find("m_scrollRect"));
    }

    [Fact]
    public void WithoutItsKeysTheNendVideoGivesWayToGoogles()
    {
        using Game game = new Game();
        AdClass ad = new AdClass();
        // With the first five strings empty, StartAd and three Update calls are expected to end
        // with the google rewarded video played, the ad stopped and counted a success.
        ad.Init(true, "", "", "", "", "", false, false, "app", "banner", "video");
        ad.StartAd();
        for (int i = 0; i < 3; i++) ad.Update();
        Assert.Contains("google rewarded video played to the end", game.Output);
        Assert.True(ad.IsStopAd() && ad.IsAdSuccess());
    }

    [Fact]
    public void AnswersStayShutWhenTheAdFails()
    {
        using Game game = new Game();
        // StandIn.AdFails makes the video fail, so answer flag 0 stays unset, no answer list opens
        // and ST_MENU012 is shown.
        StandIn.AdFails = true;
        Start(game);
        game.Run("call m_menu OnAnswerClick\nframes 40");
        Assert.False(GlobalData.IsAnswerFlag(0));
        Assert.Null(GameObject.Find("m_scrollRect"));
        Assert.Equal(GlobalData.GetStringData("ST_MENU012"), Game.Find<Text>("WindowText").text);
    }
}
