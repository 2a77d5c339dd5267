// The title: into the game, to the credits and back, and My banner against the stand-in banner server.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests the title screen through the Game harness, which takes newline-separated "call" and
/// "frames" commands and collects lines such as "[open]" and "[sound]" in Output. The first test
/// goes from the title to the credits, back to the title and then into the main scene. The banner
/// tests point the banner host at a loopback port through UnityWebRequest.HostMap. In one test a
/// BannerServer process listens on that port, and in the other nothing does. Each banner test
/// removes the mapping in finally, so it is cleared even when an assertion fails.
/// </summary>
public class TitleTests
{
    [Fact]
    public void TitleGoesToGameAndToCreditsAndBack()
    {
        using Game game = new Game();
        game.WaitFor<TitleScene>("TitleScene");
        game.Frames(40);
        Assert.Equal("Start", Game.Find<Text>("TitleStartText").text);
        Assert.Contains("[sound] BGM BGM_TITLE", game.Output);
        game.Run("call TitleScene OnCreditClick\nframes 40");
        game.WaitFor<CreditScene>("CreditScene");
        // Once the credits are up, the title object must be gone, because the scenes replace each
        // other.
        Assert.Null(GameObject.Find("TitleScene"));
        Assert.NotEqual("", Game.Find<Text>("PresentedText").text);
        // Link index 2 is the one expected to write the "[open]" line checked below. The back
        // click then returns to the title.
        game.Run("frames 40\ncall CreditScene OnLinkClick 2\ncall CreditScene OnBackClick\nframes 40");
        Assert.Contains("[open] https://www.ac-illust.com", game.Output);
        game.WaitFor<TitleScene>("TitleScene");
        game.Frames(40);
        game.Run("call TitleScene OnStartClick\nframes 40");
        game.WaitFor<GameMainScene>("GameMainScene");
        Assert.Null(GameObject.Find("TitleScene"));
    }

    /// <summary>
    /// Binding to port 0 makes the OS assign an unused loopback port. The port is read and then
    /// released, so it can be handed to the server or left with nothing listening.
    /// </summary>
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void BannerFromTheServerIsShownAndOpensItsAddress()
    {
        int port = FreePort();
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "BannerServer.dll " + port)
        {
            WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        using Process server = Process.Start(info);
        // Blocks until the server writes its first output line, so the game is not created before
        // the server has printed it.
        server.StandardOutput.ReadLine();
        // Requests to the banner host now reach the local server on the chosen port.
        UnityWebRequest.HostMap["banner-server.example"] = "127.0.0.1:" + port;
        try
        {
            using Game game = new Game();
            game.WaitFor<TitleScene>("TitleScene");
            RawImage banner = game.WaitFor<RawImage>("MyBannerImage", 30);
            // A width of 320 shows the texture was loaded from the server's response.
            Assert.Equal(320, banner.texture.width);
            game.Run("call MyBannerCanvas OnClick");
            Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.ValtaNor.Escape201", game.Output);
            game.Run("frames 40\ncall TitleScene OnStartClick\nframes 40");
            // After Start is clicked, the banner must not stay over the main scene.
            Assert.Null(GameObject.Find("MyBannerImage"));
        }
        finally
        {
            UnityWebRequest.HostMap.Remove("banner-server.example");
            // Closes the server's standard input, then waits at most 5000 ms for it to exit before
            // the Process is disposed.
            server.StandardInput.Close();
            server.WaitForExit(5000);
        }
    }

    [Fact]
    public void BannerStaysHiddenWhenTheServerCannotBeReached()
    {
        // Nothing is started on this port, so the banner request fails and the error path is
        // tested.
        UnityWebRequest.HostMap["banner-server.example"] = "127.0.0.1:" + FreePort();
        try
        {
            using Game game = new Game();
            game.WaitFor<TitleScene>("TitleScene");
            game.Frames(30);
            Assert.Null(GameObject.Find("MyBannerImage"));
            Assert.Contains("Banner Result Error", game.Output);
        }
        finally
        {
            UnityWebRequest.HostMap.Remove("banner-server.example");
        }
    }
}
