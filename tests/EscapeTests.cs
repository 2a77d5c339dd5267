// The escape itself, through GameMainScene and the views as the example builds them: drawers and their locks, the
// item list, items used on views, the hook, the locks, the clear and the candle cards, and the ad banners.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = GlobalData.FLAG_ID;

public class EscapeTests
{
    // 前の場面のフラグを立ててゲーム画面まで進む
    static GameMainScene Play(Game game, params F[] flags)
    {
        // The opening script sets FLAG_ID_SCRIPT_001 when it ends, so setting it here lets
        // StartGame reach the views without playing it; every flag is set before StartGame so the
        // game screen starts with them.
        GlobalData.SetFlag(F.FLAG_ID_SCRIPT_001);
        foreach (F flag in flags) GlobalData.SetFlag(flag);
        return game.StartGame();
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so this is false for a hidden object as well as a
    /// missing one; the tests pass slashed names as parent/child paths.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string TextOf(string name) => Game.Find<Text>(name).text;
    static string Info => TextOf("m_infoText");

    /// <summary>
    /// Reads save.bin back from disk, so it proves a flag was written to the save and not only set
    /// in memory.
    /// </summary>
    static bool Saved(Game game, F flag) =>
        RenterixMain.GetBitArray(SaveData.SaveDataFromByte(File.ReadAllBytes(Path.Combine(game.SaveDir, "save.bin"))).flag, (int)flag);

    /// <summary>
    /// Steps a story script through n touches, with 90 frames run after each.
    /// </summary>
    static void Touches(Game game, int n)
    {
        for (int i = 0; i < n; i++) game.Run("touch\nframes 90");
    }

    [Fact]
    public void DrawerOpensAfterItsLockGivesItsItemAndALockedOneLeadsToItsLock()
    {
        using Game game = new Game();
        // With BG012 cleared, view 11's lower drawer opens, but only after 40 frames, by which
        // time its open state is saved.
        Play(game, F.FLAG_ID_BG012_CLEAR);
        game.Run("call GameMainScene OnWarp 11");
        Assert.False(Shown("m_hikidashi0"));
        game.Frames(40);
        Assert.True(Shown("BG011/m_hikidashi0/m_hikidashiItem0"));
        Assert.True(Saved(game, F.FLAG_ID_BG011_DOWN_OPEN));

        // Taking the drawer's item puts Item001 in the first slot and its picture 001 under
        // m_itemParent, hides it in the drawer and saves FLAG_ID_BG011_DOWN_ITEM.
        game.Run("call BG011 OnClick 0\nframes 40");
        Assert.True(Shown("Slot0/Item001"));
        Assert.True(Shown("m_itemParent/001"));
        Assert.False(Shown("m_hikidashiItem0"));
        Assert.True(Saved(game, F.FLAG_ID_BG011_DOWN_ITEM));

        // The centre drawer is still locked, so tapping it moves to its lock view BG013 instead of
        // opening it.
        game.Run("call BG011 OnClick 1");
        Assert.True(Shown("BG013"));
        Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG011_CENTER_OPEN));
    }

    [Fact]
    public void ItemListSelectsOpensClosesAndPagesPastFour()
    {
        using Game game = new Game();
        // Five found items and four slots a page: Item005 sits in Slot3, Item006 is on the next
        // page, and the right button is enabled because that page exists.
        GameMainScene scene = Play(game, F.FLAG_ID_BG011_DOWN_ITEM, F.FLAG_ID_BG011_CENTER_ITEM, F.FLAG_ID_BG011_UP_ITEM,
            F.FLAG_ID_BG007_ITEM, F.FLAG_ID_BG034_CENTER_ITEM);
        Assert.True(Shown("Slot3/Item005"));
        Assert.False(Shown("Item006"));
        Assert.True(Game.Find<Button>("m_itemList/m_rightButton").interactable);

        // A first tap on a slot only selects it; a second tap on the selected slot opens the
        // detail window with its picture and info text, and a third closes it.
        game.Run("call m_itemList OnListClick 1");
        Assert.True(Shown("Slot1/m_selectImage"));
        Assert.False(scene.IsDetailWindowOpen());
        game.Run("call m_itemList OnListClick 1\nframes 40");
        Assert.True(scene.IsDetailWindow());
        Assert.True(Shown("m_itemParent/002"));
        Assert.Equal(GlobalData.GetStringData("ST_INFO_002"), Info);
        game.Run("call m_itemList OnListClick 1\nframes 40");
        Assert.False(scene.IsDetailWindowOpen());

        // On page two the selected item keeps its selection though its mark is not shown, and a
        // tap on the empty Slot1 changes nothing, so ITEM_ID_PARTS2 from Slot1 of page one stays
        // selected.
        game.Run("call m_itemList OnLRButtonClick false");
        Assert.True(Shown("Slot0/Item006"));
        Assert.False(Shown("Item001"));
        Assert.False(Shown("m_selectImage"));// 選んだアイテムはこのページにない
        game.Run("call m_itemList OnListClick 1");// 空きの枠は何もしない
        Assert.Equal(GameMainScene.ITEM_ID.ITEM_ID_PARTS2, scene.GetSelectItem());
        // With two pages, false again returns to page one with the mark back on Slot1, and true
        // from there wraps round to page two.
        game.Run("call m_itemList OnLRButtonClick false");
        Assert.True(Shown("Slot0/Item001"));
        Assert.True(Shown("Slot1/m_selectImage"));
        game.Run("call m_itemList OnLRButtonClick true");
        Assert.True(Shown("Slot0/Item006"));
    }

    [Fact]
    public void RopeOnBG001StartsScript2AndItsEndIsSaved()
    {
        using Game game = new Game();
        // FLAG_ID_BG007_ITEM gives Item005 in slot 0; using it on BG001 spends it and starts
        // script 2, which three touches end, setting and saving FLAG_ID_SCRIPT_002.
        Play(game, F.FLAG_ID_BG007_ITEM);
        game.Run("call m_itemList OnListClick 0\ncall BG001 OnClick\nframes 60");
        Assert.False(Shown("Item005"));
        Touches(game, 3);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_SCRIPT_002));
        Assert.True(Saved(game, F.FLAG_ID_SCRIPT_002));
    }

    [Fact]
    public void ItemsUsedOnTheirViewsSetTheirFlagsAndTheWrongItemShowsTheInfo()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_BG006_SET_PEN, F.FLAG_ID_BG035_LEFT_ITEM);
        // Item004 used on the wrong view shows ST_INFO_100 and stays listed; used on BG002 it is
        // spent and FLAG_ID_BG002_SET_ITEM is saved.
        game.Run("call m_itemList OnListClick 0\ncall BG001 OnClick");
        Assert.Equal(GlobalData.GetStringData("ST_INFO_100"), Info);
        Assert.True(Shown("Slot0/Item004"));

        game.Run("call GameMainScene OnWarp 2\ncall m_itemList OnListClick 0\ncall BG002 OnClick 0\nframes 40");
        Assert.False(Shown("Item004"));
        Assert.True(Saved(game, F.FLAG_ID_BG002_SET_ITEM));

        game.Run("call GameMainScene OnWarp 37\ncall BG037 OnClick");
        // With nothing selected, BG037 shows the info text numbered by INFO_TEXT_037_NO_ITEM,
        // padded to three digits; Item012, then in slot 0, used there plays the crash sound, is
        // spent and sets FLAG_ID_BG037_SET_ITEM.
        Assert.Equal(GlobalData.GetStringData("ST_INFO_" + INFO_TEXT.INFO_TEXT_037_NO_ITEM.ToString("000")), Info);
        game.Run("call m_itemList OnListClick 0\ncall BG037 OnClick\nframes 70");
        Assert.Contains("[sound] SE GLOBAL_SE_CRASH_NO", game.Output);
        Assert.False(Shown("Item012"));
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG037_SET_ITEM));
    }

    [Fact]
    public void RopeAndNeedleMakeTheHookInTheDetailWindow()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_BG034_LEFT_ITEM, F.FLAG_ID_BG034_RIGHT_ITEM);
        Assert.True(Shown("Slot0/Item007"));
        Assert.False(Game.Find<Button>("m_itemList/m_rightButton").interactable);
        // Both items fit on one page, so the right button is off. Tapping picture 007 with only
        // itself selected makes no hook; with Item005 in Slot1 selected, the tap removes both and
        // puts Item014 in slot 0 and the detail window, saving FLAG_ID_FOOK_GET.
        game.Run("call m_itemList OnListClick 0\ncall m_itemList OnListClick 0\nframes 40\ncall 007 OnClick");
        Assert.False(GlobalData.IsFlag(F.FLAG_ID_FOOK_GET));
        game.Run("call m_itemList OnListClick 1\ncall 007 OnClick\nframes 5");
        Assert.False(Shown("Item007"));
        Assert.False(Shown("Item005"));
        Assert.True(Shown("Slot0/Item014"));
        Assert.True(Shown("m_itemParent/014"));
        Assert.True(Saved(game, F.FLAG_ID_FOOK_GET));
    }

    [Fact]
    public void ImageAndTextLocksClearOnlyOnTheRightAnswer()
    {
        using Game game = new Game();
        Play(game);
        game.Run("call GameMainScene OnWarp 12");
        // Taps 3, 0, 0, 1, 2 leave image 0 at m_img0_2 without solving; three more taps on 3 solve
        // it, playing the clear sound at once while BG012 stays, and only after 60 frames is the
        // flag set and BG011 shown.
        foreach (int n in new[] { 3, 0, 0, 1, 2 }) game.Run("call BG012 OnClick " + n);
        game.Frames(70);
        Assert.True(Shown("m_img0/m_img0_2"));
        Assert.DoesNotContain("GLOBAL_SE_CLEAR_NO", game.Output);
        Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG012_CLEAR));
        game.Run("call BG012 OnClick 3\ncall BG012 OnClick 3\ncall BG012 OnClick 3");
        Assert.Contains("[sound] SE GLOBAL_SE_CLEAR_NO", game.Output);
        Assert.True(Shown("BG012"));
        game.Frames(60);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG012_CLEAR));
        Assert.True(Shown("BG011"));

        int from = game.Output.Length;
        game.Run("call GameMainScene OnWarp 13");
        // Output is checked only from here, since BG012 already printed the clear sound. Six taps
        // on 0, three on 1 and six on 2 show 6 on m_text0 and m_text2 and stay wrong; a seventh
        // tap on 2 clears the lock.
        foreach (int n in new[] { 0, 0, 0, 0, 0, 0, 1, 1, 1, 2, 2, 2, 2, 2, 2 }) game.Run("call BG013 OnClick " + n);
        game.Frames(70);
        Assert.Equal("6", TextOf("m_text0"));
        Assert.Equal("6", TextOf("m_text2"));
        Assert.DoesNotContain("GLOBAL_SE_CLEAR_NO", game.Output.Substring(from));
        Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG013_CLEAR));
        game.Run("call BG013 OnClick 2\nframes 60");
        Assert.Contains("[sound] SE GLOBAL_SE_CLEAR_NO", game.Output.Substring(from));
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG013_CLEAR));
        Assert.True(Shown("BG011"));
    }

    [Fact]
    public void AViewChangeLowersTheClickBlockerThatALockOrAnItemRaised()
    {
        using Game game = new Game();
        GameMainScene scene = Play(game, F.FLAG_ID_BG035_LEFT_ITEM);
        game.Run("call GameMainScene OnWarp 13");
        foreach (int n in new[] { 0, 0, 0, 0, 0, 0, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2 }) game.Run("call BG013 OnClick " + n);
        // The six, three and seven taps clear BG013 and raise m_clickNgObject; the change to BG011
        // 60 frames later lowers it.
        Assert.True(scene.m_clickNgObject.activeSelf);
        game.Frames(60);
        Assert.True(Shown("BG011"));
        Assert.False(scene.m_clickNgObject.activeSelf);

        game.Run("call GameMainScene OnWarp 37\ncall m_itemList OnListClick 0\ncall BG037 OnClick\nframes 70");
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG037_SET_ITEM));
        // Using the BG035 item on BG037 raises the blocker again and it is still up after 70
        // frames; leaving the view by the back button lowers it.
        Assert.True(scene.m_clickNgObject.activeSelf);
        game.Run("call GameMainScene OnBackButtonClick");
        Assert.False(scene.m_clickNgObject.activeSelf);
    }

    [Fact]
    public void BG029SequenceClearsOnTheLastSixTaps()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_SCRIPT_004);
        game.Run("call GameMainScene OnWarp 29");
        foreach (int n in new[] { 1, 0, 1, 0, 1, 1 }) game.Run("call BG029 OnClick " + n);
        // The lock is expected to clear on the last six taps: after 1, 0, 1, 0, 1, 1 nothing
        // clears, and tap 0 makes the last six 0, 1, 0, 1, 1, 0, which clears it and moves to
        // BG025, whose fourth opening is flagged 70 frames later.
        Assert.DoesNotContain("GLOBAL_SE_CLEAR_NO", game.Output);
        game.Run("call BG029 OnClick 0\nframes 60");
        Assert.Contains("[sound] SE GLOBAL_SE_CLEAR_NO", game.Output);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG029_CLEAR));
        Assert.True(Shown("BG025"));
        game.Frames(70);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG025_OPEN4));
    }

    [Fact]
    public void LightsOfBG019AndBG020SumTo19AndFreeACardThatCounts()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001);
        Assert.Equal("0", TextOf("m_cardNumText"));
        // Taps 0 and 2 on BG019 light m_light1 and m_light5 but not m_light3, and BG020 then shows
        // 11; tap 1 adds 1 (to 12), tap 2 adds 7 (to 19), and 19 plays the clear sound and saves
        // FLAG_ID_BG020_CLEAR.
        game.Run("call GameMainScene OnWarp 19\ncall BG019 OnClick 0\ncall BG019 OnClick 2");
        Assert.True(Shown("m_light1") && Shown("m_light5") && !Shown("m_light3"));
        game.Run("call GameMainScene OnWarp 20");
        Assert.Equal("11", TextOf("BG020/m_text"));
        game.Run("call BG020 OnClick 1");
        Assert.Equal("12", TextOf("BG020/m_text"));
        Assert.DoesNotContain("GLOBAL_SE_CLEAR_NO", game.Output);
        game.Run("call BG020 OnClick 2\nframes 40");
        Assert.Equal("19", TextOf("BG020/m_text"));
        Assert.Contains("[sound] SE GLOBAL_SE_CLEAR_NO", game.Output);
        Assert.True(Saved(game, F.FLAG_ID_BG020_CLEAR));

        game.Run("call GameMainScene OnWarp 20");
        Assert.True(Shown("BG020/m_card"));
        // The card now shown on BG020 is taken by tap 4: it hides, the count goes from 0 to 1,
        // picture 021 shows and FLAG_ID_BG020_ITEM is saved.
        game.Run("call BG020 OnClick 4\nframes 40");
        Assert.False(Shown("BG020/m_card"));
        Assert.Equal("1", TextOf("m_cardNumText"));
        Assert.True(Shown("m_itemParent/021"));
        Assert.True(Saved(game, F.FLAG_ID_BG020_ITEM));
    }

    [Fact]
    public void BG054ShowsOneBasketAtATime()
    {
        using Game game = new Game();
        Play(game);
        game.Run("call GameMainScene OnWarp 54\ncall BG054 OnClick 1");
        Assert.True(Shown("m_kago1"));
        // Tapping 3 shows m_kago3 and hides m_kago1, and tapping the shown basket's number again
        // hides it.
        game.Run("call BG054 OnClick 3");
        Assert.True(Shown("m_kago3") && !Shown("m_kago1"));
        game.Run("call BG054 OnClick 3");
        Assert.False(Shown("m_kago3"));
    }

    [Fact]
    public void SealCubeTurnsPeelsAndTakesBackSealsAndClearsBG056()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001);
        game.Run("call GameMainScene OnWarp 56");
        Assert.Equal(GlobalData.GetStringData("ST_INFO_112"), Info);
        game.Run("call BG056 OnClick 0");
        Assert.True(Shown("m_seal0/m_seal0_5"));
        // 表を 1 色（黄）にする：回す、はがす、貼る
        game.Run("call BG056 OnClick 8\ncall BG056 OnClick 0\ncall BG056 OnClick 19");
        // The peeled seal becomes Item015 in slot 0, counted X1 and shown in the detail window;
        // the next five taps peel another, giving X2.
        Assert.False(Shown("m_seal7/m_seal7_0"));
        Assert.Equal("X1", TextOf("Slot0/Item015/m_text"));
        Assert.True(Shown("m_itemParent/015"));
        foreach (int n in new[] { 2, 2, 1, 7, 17 }) game.Run("call BG056 OnClick " + n);
        Assert.Equal("X2", TextOf("Item015/m_text"));
        // Taps 4 and 13 add Item016 in Slot1; with Item015 selected, tap 13 puts a seal back
        // (m_seal1_0 shows) and lowers the count to X1, and after two taps on 15 Item015 leaves
        // the list.
        game.Run("call BG056 OnClick 4\ncall BG056 OnClick 13");
        Assert.True(Shown("Slot1/Item016"));
        game.Run("call m_itemList OnListClick 0\ncall BG056 OnClick 13");
        Assert.True(Shown("m_seal1/m_seal1_0"));
        Assert.Equal("X1", TextOf("Item015/m_text"));
        game.Run("call BG056 OnClick 15\ncall BG056 OnClick 15");
        Assert.False(Shown("Item015"));
        game.Frames(60);
        // The clear waits for the detail window: 60 frames alone give no clear sound, but closing
        // it and 100 frames set FLAG_ID_BG056_CLEAR, take Item016 and Item018 from the list and
        // move to BG002, whose opening is saved 40 frames later.
        Assert.DoesNotContain("GLOBAL_SE_CLEAR_NO", game.Output);
        game.Run("call GameMainScene CloseDetailWindow\nframes 100");
        Assert.Contains("[sound] SE GLOBAL_SE_CLEAR_NO", game.Output);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG056_CLEAR));
        Assert.False(Shown("Item016") || Shown("Item018"));
        Assert.True(Shown("BG002"));
        game.Frames(40);
        Assert.True(Saved(game, F.FLAG_ID_BG002_OPEN));
    }

    [Fact]
    public void AFrontOfPeeledSealsDoesNotClearBG056()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001);
        game.Run("call GameMainScene OnWarp 56");
        // Tapping 12 through 20, nine taps, leaves Item016 at X3, and closing the detail window
        // then does not clear BG056.
        for (int n = 12; n < 21; n++) game.Run("call BG056 OnClick " + n);
        Assert.Equal("X3", TextOf("Item016/m_text"));
        game.Run("frames 40\ncall GameMainScene CloseDetailWindow\nframes 100");
        Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG056_CLEAR));
        Assert.True(Shown("BG056"));
    }

    [Fact]
    public void Script5ClearsTheGameSavesAndGoesToTitle()
    {
        using Game game = new Game();
        Play(game);
        game.Run("call GameMainScene OnWarp 47\ncall BG047 OnClick 0\nframes 60");
        // Tap 0 on BG047 runs script 5; three touches bring the ST_GAME001 window, whose first
        // button leads to three more touches, an opened address, FLAG_ID_CLEAR set and saved, and
        // the title with the game screen gone.
        Touches(game, 3);
        Assert.Equal(GlobalData.GetStringData("ST_GAME001"), TextOf("WindowText"));
        game.Run("call PurposeWindow OnClickButton0");
        Touches(game, 3);
        Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.ValtaNor.Escape201", game.Output);
        Assert.True(GlobalData.IsFlag(F.FLAG_ID_CLEAR));
        Assert.True(Saved(game, F.FLAG_ID_CLEAR));
        Assert.True(Shown("TitleScene"));
        Assert.Null(GameObject.Find("GameMainScene"));
    }

    [Fact]
    public void EleventhCardPlaysScript7()
    {
        using Game game = new Game();
        Play(game, F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001, F.FLAG_ID_BG002_ITEM, F.FLAG_ID_BG011_UP_ITEM2,
            F.FLAG_ID_BG020_ITEM, F.FLAG_ID_BG021_ITEM, F.FLAG_ID_BG024_ITEM, F.FLAG_ID_BG030_ITEM, F.FLAG_ID_BG034_RIGHT_ITEM2,
            F.FLAG_ID_BG035_CENTER_ITEM2, F.FLAG_ID_BG041_ITEM2, F.FLAG_ID_BG044_ITEM);
        // Ten card flags give a count of 10 and show the card on the game screen; tap 1 on BG047
        // takes the eleventh, and the star sound waits for the detail window to close and three
        // touches, after which FLAG_ID_SCRIPT_SP_002 is saved.
        Assert.True(Shown("GameMainScene/m_card"));
        Assert.Equal("10", TextOf("m_cardNumText"));
        game.Run("call GameMainScene OnWarp 47\ncall BG047 OnClick 1\nframes 60");
        Assert.Equal("11", TextOf("m_cardNumText"));
        Assert.DoesNotContain("GLOBAL_SE_STAR_NO", game.Output);
        game.Run("call GameMainScene CloseDetailWindow\nframes 60");
        Touches(game, 3);
        Assert.Contains("[sound] SE GLOBAL_SE_STAR_NO", game.Output);
        Assert.True(Saved(game, F.FLAG_ID_SCRIPT_SP_002));
    }

    [Fact]
    public void BannersStartInTheGameAndStopOnLeavingToTitle()
    {
        using Game game = new Game();
        game.WaitFor<TitleScene>("TitleScene");
        // Output is cut after the title so only entering the game counts; both banners are shown
        // there, and going back to the title through the menu hides both.
        int from = game.Output.Length;
        Play(game);
        string shown = game.Output.Substring(from);
        Assert.Contains("[ad] nend banner shown", shown);
        Assert.Contains("[ad] google banner Top shown", shown);
        from = game.Output.Length;
        game.Run("call GameMainScene MenuButtonClick\nframes 40\ncall m_menu OnTitleClick\nframes 60");
        string left = game.Output.Substring(from);
        Assert.Contains("[ad] nend banner hidden", left);
        Assert.Contains("[ad] google banner Top hidden", left);
        Assert.Contains("[scene] TitleScene", left);
    }
}
