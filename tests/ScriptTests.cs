// Story scripts through GameMainScene: touches, skip, and the branch and fade orders of the script player.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void OpeningPlaysLineByLineOnTouchesThenOpensTheInfoPage()
    {
        using Game game = new Game();
        game.StartGame();
        // With no flags the opening plays; its first line, up after 200 frames, is unchanged 100
        // frames later, so it waits for a touch, and two frames after one another line shows.
        game.Frames(200);
        string first = Game.Find<Text>("m_text").text;
        Assert.NotEqual("", first);
        game.Frames(100);
        Assert.Equal(first, Game.Find<Text>("m_text").text);
        game.Run("touch\nframes 2");
        Assert.NotEqual(first, Game.Find<Text>("m_text").text);
        // Up to ten touches, 120 frames apart, end the opening, which sets FLAG_ID_SCRIPT_001,
        // opens the menu's info page and has the flag in save.bin two frames later.
        for (int i = 0; i < 10 && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001); i++) game.Run("touch\nframes 120");
        Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001));
        Assert.NotNull(GameObject.Find("m_menu/m_window/m_infoPage"));
        game.Frames(2);
        byte[] flags = SaveData.SaveDataFromByte(File.ReadAllBytes(Path.Combine(game.SaveDir, "save.bin"))).flag;
        Assert.True(RenterixMain.GetBitArray(flags, (int)GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001));
    }

    [Fact]
    public void SkipRunsTheHookScriptWithoutTouches()
    {
        using Game game = new Game();
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_FOOK_GET);
        GameMainScene scene = game.StartGame();
        // Two false steps from view 15 reach BG033; the hook used there starts script 3, which
        // OnScriptSkip runs to its end without touches, setting FLAG_ID_SCRIPT_003 and hiding the
        // hook's list object.
        game.Run("call GameMainScene OnWarp 15\ncall GameMainScene OnLRButtonClick false\ncall GameMainScene OnLRButtonClick false");
        Assert.NotNull(GameObject.Find("BG033"));
        game.Run("call m_itemList OnListClick 0\ncall BG033 OnClick 0\ncall GameMainScene OnScriptSkip\nframes 300");
        Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003));
        Assert.False(scene.GetItemListObject((int)GameMainScene.ITEM_ID.ITEM_ID_FOOK).gameObject.activeSelf);
    }

    [Fact]
    public void LanguageBranchJumpsAContinueOrderWaitsAndFadesOfNoTimeEndAtOnce()
    {
        string data = Directory.CreateTempSubdirectory("escape201-data-").FullName;
        Directory.CreateDirectory(Path.Combine(data, "Resources"));
        // Orders count from 0, so CHECK_LANGUAGE_JP 4 jumps to MASK_START in Japanese; in English
        // it runs on to BLACK_OUT 0 and TEXT EN. A text id picks its index in the language's
        // array: EN gives en[0] "english", JP gives jp[1].
        File.WriteAllText(Path.Combine(data, "Resources", "advT.txt"), "CHECK_LANGUAGE_JP 4\nBLACK_OUT 0\nTEXT EN\nEND\nMASK_START\nMASK_CHECK\nFADE_IN 0\nTEXT JP\nEND\n");
        File.WriteAllText(Path.Combine(data, "Resources", "textT.json"), "{ \"id\": [\"EN\", \"JP\"], \"en\": [\"english\", \"masked\"], \"jp\": [\"英語\", \"日本語\"] }");
        using Game game = new Game();
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
        GameMainScene scene = game.StartGame();
        string dataPath = Application.dataPath;
        try
        {
            Application.dataPath = data;
            scene.m_script.SetScript("advT", "textT");
            scene.m_script.StartScript();
            game.Frames(3);
            Assert.Equal("english", scene.m_script.m_text.text);
            Image curtain = Game.Find<Image>("BOMat");
            Assert.True(curtain.enabled && curtain.color.a == 1f);

            RenterixLanguage.g_lang = RenterixLanguage.LANG_ID.LANG_ID_JAPAN;
            scene.m_script.SetScript("advT", "textT");
            scene.m_script.StartScript();
            game.Frames(20);
            // The jump skips the English lines; 20 frames in, MASK_CHECK has the mask up and no
            // text, and 20 more bring FADE_IN 0, which turns the curtain off at once, then TEXT
            // JP.
            Assert.Equal("", scene.m_script.m_text.text);
            Assert.True(GameObject.Find("m_scriptMaskBG") != null);
            game.Frames(20);
            Assert.Equal("日本語", scene.m_script.m_text.text);
            Assert.False(curtain.enabled);
        }
        finally
        {
            // Restores the static dataPath and language so they do not carry past this test.
            Application.dataPath = dataPath;
            RenterixLanguage.g_lang = RenterixLanguage.LANG_ID.LANG_ID_ENGLISH;
        }
    }
}
