// Stand-in for the game maker's banner server (https://banner-server.example/adv/unity/), which MyBanner asks
// for its banner. It answers the banner request with the JSON MyBanner reads and serves a blank PNG as the image.
// Usage: dotnet run --project stubs/BannerServer -- [PORT]   (default 5080; stops on Ctrl+C or end of input)
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Main builds the image once, starts the listener and a background thread running Serve, then
/// waits for Ctrl+C or the end of standard input and closes the listener. Serve leaves its loop
/// when GetContext throws after that close. Each banner request gets a JSON object of three strings
/// built from the ID and LANG query values, and every .png path under /adv/unity/ gets the same
/// white 320 by 50 image.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        byte[] png = BlankPng(320, 50);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
        new Thread(() => Serve(listener, png)) { IsBackground = true }.Start();
        Console.WriteLine("BannerServer listening on http://127.0.0.1:" + port + "/");
        stop.WaitOne();
        listener.Close();
    }

    static void Serve(HttpListener listener, byte[] png)
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string path = context.Request.Url.AbsolutePath, id = context.Request.QueryString["ID"];
            if (path == "/adv/unity/" && context.Request.QueryString["TYPE"] == "myBanner" && !string.IsNullOrEmpty(id))
            {
                Dictionary<string, string> answer = new Dictionary<string, string>
                {
                    ["banner"] = id + "_" + context.Request.QueryString["LANG"] + ".png",
                    ["google"] = "https://play.google.com/store/apps/details?id=com.ValtaNor." + id,
                    ["url"] = "https://banner-server.example/app/" + id,
                };
                Send(context, 200, "application/json", Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer)));
            }
            else if (path.StartsWith("/adv/unity/") && path.EndsWith(".png"))
                Send(context, 200, "image/png", png);
            else
                Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
        }
    }

    static void Send(HttpListenerContext context, int status, string type, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.Close(body, false);
    }

    // An opaque white RGBA image: signature, IHDR, IDAT (zlib of filter-0 rows), IEND.
    static byte[] BlankPng(int width, int height)
    {
        byte[] row = new byte[1 + width * 4];
        Array.Fill(row, (byte)0xFF, 1, width * 4);
        MemoryStream raw = new MemoryStream();
        using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        byte[] ihdr = { 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };// 8 bits, RGBA
        BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
        BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
        Chunk(png, "IHDR", ihdr);
        Chunk(png, "IDAT", raw.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        byte[] body = new byte[4 + data.Length];
        Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
        Array.Copy(data, 0, body, 4, data.Length);
        byte[] n = new byte[4], crc = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(n, data.Length);
        BinaryPrimitives.WriteUInt32BigEndian(crc, Crc32(body));
        s.Write(n); s.Write(body); s.Write(crc);
    }

    static uint Crc32(byte[] data)
    {
        uint crc = 0xFFFFFFFF;
        foreach (byte b in data)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        return ~crc;
    }
}
