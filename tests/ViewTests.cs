// The player reaches the game, and QuizData moves between the views (walls, zoom, back, hint, warp, saved view).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks movement between GameMainScene views through harness commands. The current view is
/// recognised by which BGxxx object can be found. Most tests set FLAG_ID_SCRIPT_001 before
/// StartGame. The first test leaves it unset and expects opening text in m_text after 200 frames.
/// The save test runs two Game instances one after the other that share a save directory.
/// </summary>
public class ViewTests
{
    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden view counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    [Fact]
    public void NewGameOpensOnTheFirstViewWithTheOpeningScript()
    {
        using Game game = new Game();
        game.StartGame();
        Assert.True(Shown("BG001"));
        Assert.Contains("[scene] GameMainScene", game.Output);
        // Gives the opening script 200 frames to write its first text.
        game.Frames(200);
        Assert.NotEqual("", Game.Find<Text>("m_text").text);
    }

    [Fact]
    public void WallsTurnZoomAndBack()
    {
        using Game game = new Game();
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
        game.StartGame();
        Assert.Null(GameObject.Find("GameMainScene/m_backButton"));
        // From BG001, a true click goes to BG009. Two false clicks then pass BG001 and reach
        // BG002, so true and false turn in opposite directions around the walls.
        game.Run("call GameMainScene OnLRButtonClick true");
        Assert.True(Shown("BG009"));
        game.Run("call GameMainScene OnLRButtonClick false\ncall GameMainScene OnLRButtonClick false");
        Assert.True(Shown("BG002"));
        Assert.False(Shown("BG001") || Shown("BG009"));
        // Two true clicks from BG002 pass BG001 and land on BG009. Clicking area 1 there zooms
        // into BG011, which shows the back button and removes the left button.
        game.Run("call GameMainScene OnLRButtonClick true\ncall GameMainScene OnLRButtonClick true\ncall BG009 OnClick 1");
        Assert.True(Shown("BG011"));
        Assert.True(Shown("GameMainScene/m_backButton"));
        Assert.Null(GameObject.Find("GameMainScene/m_leftButton"));
        game.Run("call GameMainScene OnBackButtonClick");
        Assert.True(Shown("BG009"));
        // After going back, the stored view number follows the view on screen, which is 9.
        Assert.Equal(9, GlobalData.GetBgNo());
    }

    [Fact]
    public void HintViewShowsItsHintAndWarpGoesToItsView()
    {
        using Game game = new Game();
        GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
        game.StartGame();
        Assert.Null(GameObject.Find("m_hintButton"));
        // Warp 1 followed by one true click reaches BG009. Clicking area 1 zooms to BG011, and
        // clicking area 0 there opens BG012, a view with a hint button.
        game.Run("call GameMainScene OnWarp 1\ncall GameMainScene OnLRButtonClick true\ncall BG009 OnClick 1\ncall BG011 OnClick 0");
        Assert.True(Shown("BG012"));
        Assert.True(Shown("m_hintButton"));
        game.Run("call GameMainScene OnClickHintButton\nframes 40");
        Assert.Equal(GlobalData.GetStringData("ST_HINT_002"), Game.Find<Text>("WindowText").text);
        game.Run("call GameMainScene OnWarpButton");
        Assert.True(Shown("m_warpBG"));
        Assert.Null(GameObject.Find("m_warpButtonGroup1"));
        // Choosing warp 15 closes the warp screen and shows that view.
        game.Run("call GameMainScene OnWarp 15");
        Assert.True(Shown("BG015"));
        Assert.Null(GameObject.Find("m_warpBG"));
    }

    [Fact]
    public void SavedViewIsShownOnTheNextStart()
    {
        string dir;
        using (Game game = new Game())
        {
            dir = game.SaveDir;
            GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
            GameMainScene scene = game.StartGame();
            game.Run("call GameMainScene OnLRButtonClick true\ncall BG009 OnClick 1");
            // Saves while BG011 is shown. The two frames run before this Game is disposed.
            scene.StartGameSave();
            game.Frames(2);
        }
        // A second Game opened on the same directory must start on the saved view, not on BG001.
        using (Game game = new Game(dir))
        {
            game.StartGame();
            Assert.True(Shown("BG011"));
        }
    }
}
