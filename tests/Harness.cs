// Starts the game the way the example does (its scenes, its commands) on a save folder of its own, and keeps
// what the game prints (sounds, opened addresses, ads) for the checks.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public readonly string SaveDir;
    readonly StringWriter m_out = new StringWriter();
    /// <summary>
    /// This is kept so Dispose can restore the console after Output has captured it.
    /// </summary>
    readonly TextWriter m_console = Console.Out;

    // save: a folder that holds an earlier save, or null for a new game
    public Game(string save = null)
    {
        // Game state is static, so each Game clears what the previous one left. For the same
        // reason, tests run one at a time.
        StandIn.Reset();
        RenterixLanguage.g_lang = RenterixLanguage.LANG_ID.LANG_ID_ENGLISH;// テストは英語の文で見る
        GlobalData.SetSaveData(new SaveData());
        SaveDir = save ?? Directory.CreateTempSubdirectory("escape201-").FullName;
        // This is set before Scenes.Setup, so boot reads and writes the save in SaveDir.
        Application.persistentDataPath = SaveDir;
        Console.SetOut(m_out);
        Scenes.Setup();
    }

    public string Output => m_out.ToString();

    public void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Commands.Run(line);
    }

    public void Frames(int n = 1)
    {
        for (int i = 0; i < n; i++) StandIn.RunFrame();
    }

    // 名前のアクティブなオブジェクトが出るまでフレームを回す
    public T WaitFor<T>(string name, int max = 600) where T : Component
    {
        for (int i = 0; i < max; i++)
        {
            GameObject obj = GameObject.Find(name);
            if (obj != null && obj.GetComponent<T>() != null) return obj.GetComponent<T>();
            StandIn.RunFrame();
        }
        // Fails with everything printed so far, to show where the game stopped.
        throw new Exception(name + " did not come:\n" + Output);
    }

    // タイトルの「はじめる」からゲーム画面の最初のフレームまで（フラグは前もって決めておける）
    public GameMainScene StartGame()
    {
        WaitFor<TitleScene>("TitleScene");
        Frames(40);
        Run("call TitleScene OnStartClick");
        GameMainScene scene = WaitFor<GameMainScene>("GameMainScene");
        Frames(60);
        return scene;
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(m_console);
        StandIn.Reset();
    }
}
