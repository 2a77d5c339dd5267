// The memo pad: taps on the image's place on the screen draw its dots; drawn pages are saved as memo0..9.bin
// and come back at the next start.
using System.IO;
using UnityEngine;
using Xunit;

public class MemoTests
{
    [Fact]
    public void DrawnPagesSurviveTheSaveAndTheNextStart()
    {
        string dir;
        using (Game game = new Game())
        {
            dir = game.SaveDir;
            GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
            game.StartGame();
            // 画像は画面の (14, 224) から 512×512：画素 (10, 10) は画面の (54, 264)
            game.Run("call GameMainScene MemoButtonClick\ncall m_memo OnPointerDown 54,264\ncall m_memo OnDrag 134,264");
            game.Run("call m_memo OnNextClick\ncall m_memo OnNextClick\ncall m_memo OnNextClick\ncall m_memo OnPointerDown 34,464\ncall m_memo OnDrag 34,584");
            game.Run("call m_memo OnCloseClick\nframes 12");
            Assert.Null(GameObject.Find("m_memo/m_window"));
            Assert.True(GlobalData.IsMemoSaveFlag());
            for (int i = 0; i < 10; i++) Assert.True(File.Exists(Path.Combine(dir, "memo" + i + ".bin")));
        }
        using (Game game = new Game(dir))
        {
            GameMainScene scene = game.StartGame();
            game.Run("call GameMainScene MemoButtonClick");
            // Buffers are indexed row * 128 + column and read 0 drawn, 1 blank: page 0 has (20,
            // 10) drawn but not (5, 60), page 3 has (5, 75), page 1 is blank, and the shown
            // texture is page 0.
            Assert.Equal(0f, scene.m_memo.GetBuffer(0)[10 * 128 + 20].r);
            Assert.Equal(1f, scene.m_memo.GetBuffer(0)[60 * 128 + 5].r);
            Assert.Equal(0f, scene.m_memo.GetBuffer(3)[75 * 128 + 5].r);
            Assert.Equal(1f, scene.m_memo.GetBuffer(1)[10 * 128 + 20].r);
            Texture2D shown = (Texture2D)Game.Find<UnityEngine.UI.RawImage>("m_image").texture;
            Assert.Equal(0f, shown.GetPixels()[10 * 128 + 20].r);
        }
    }
}
