// Boot: strings, the save (none, saved, broken), the sound settings, and on to the title.
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Reads the exposed mixer parameter of that name behind the main camera's AudioSource; the
    /// tests expect 0 dB for a sound that is on and -80 dB for one that is off.
    /// </summary>
    static float Volume(string name)
    {
        AudioSource source = Game.Find<AudioSource>("MainSceneCamera");
        source.outputAudioMixerGroup.audioMixer.GetFloat(name, out float db);
        return db;
    }

    [Fact]
    public void NewGameLoadsStringsAndGoesToTitle()
    {
        using Game game = new Game();
        // The Game constructor chose English, so after three frames the loading text is compared
        // with the English string; the next assert keeps two empty strings from passing as equal.
        game.WaitFor<BootScene>("BootScene");
        game.Frames(3);
        Assert.Equal(GlobalData.GetStringData("ST_TITLE003"), Game.Find<UnityEngine.UI.Text>("InitText").text);
        Assert.NotEqual("", GlobalData.GetStringData("ST_TITLE003"));
        game.WaitFor<TitleScene>("TitleScene");
        // A new save starts on view 1 with BGM on, which the mixer shows as 0 dB.
        Assert.Equal(1, GlobalData.GetBgNo());
        Assert.Equal(0f, Volume("BGMVolume"));
    }

    [Fact]
    public void SaveHoldsFlagsViewAndSoundAndBootAppliesThem()
    {
        string dir;
        using (Game game = new Game())
        {
            dir = game.SaveDir;
            TitleScene title = game.WaitFor<TitleScene>("TitleScene");
            GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR);
            GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002);
            GlobalData.SetBgNo(33);
            GlobalData.SetBGM(false);
            // StartSaveData writes save.bin into the folder before the first Game is disposed, and
            // the second Game boots from that folder as an earlier save.
            title.StartSaveData();
        }
        using (Game game = new Game(dir))
        {
            game.WaitFor<TitleScene>("TitleScene");
            Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR));
            Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002));
            Assert.False(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG012_CLEAR));
            Assert.Equal(33, GlobalData.GetBgNo());
            Assert.False(GlobalData.GetBGM());
            Assert.True(GlobalData.GetSE());
            Assert.Equal(-80f, Volume("BGMVolume"));
            Assert.Equal(0f, Volume("SEVolume"));
            byte[] bin = File.ReadAllBytes(Path.Combine(dir, "save.bin"));
            // The file begins with a four-byte mark read as 1000; the copy below moves the four
            // bytes after it to the front and zeroes them, giving the older layout, which must
            // still load as view 33.
            Assert.Equal(1000, SaveData.SetByteToInt(bin));
            // 版の印がない前のセーブ：画面番号が 0 番、4～7 番は 0
            System.Array.Copy(bin, 4, bin, 0, 4);
            System.Array.Clear(bin, 4, 4);
            Assert.Equal(33, SaveData.SaveDataFromByte(bin).bgNo);
        }
    }

    [Fact]
    public void BrokenSaveIsToldAndWrittenAnew()
    {
        using Game game = new Game();
        // A save.bin of only four bytes is written before boot reads it; boot is expected to show
        // ST_BOOT001, hold the title back until a touch, then rewrite save.bin at full
        // SaveDataByteSize length.
        File.WriteAllBytes(Path.Combine(game.SaveDir, "save.bin"), new byte[] { 0xE8, 0x03, 0, 0 });
        game.WaitFor<BootScene>("BootScene");
        game.Frames(40);
        Assert.Equal(GlobalData.GetStringData("ST_BOOT001"), Game.Find<UnityEngine.UI.Text>("WindowText").text);
        Assert.Null(GameObject.Find("TitleScene"));
        game.Run("touch\nframes 2");
        game.WaitFor<TitleScene>("TitleScene");
        Assert.Equal(SaveData.SaveDataByteSize(), File.ReadAllBytes(Path.Combine(game.SaveDir, "save.bin")).Length);
    }
}
