// The player's typed taps: one command a line (frames, touch, call, show), as Unity's input would pass them on.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    // 1 行の命令を実行する。quit なら false
    public static bool Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped and keep the read loop going, so an
        // input file can hold comments.
        if (line == "" || line.StartsWith("#")) return true;
        // After Trim the line is non-empty, so words[0] always exists; runs of spaces count as one
        // separator.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parse and lookup failures are caught below and printed, so one bad command does not end
        // the loop.
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "frames":
                    // frames with no count advances one frame, and "frames 3" advances three; a
                    // count of zero or less advances none.
                    int n = words.Length > 1 ? int.Parse(words[1]) : 1;
                    for (int i = 0; i < n; i++) StandIn.RunFrame();
                    break;
                case "touch": StandIn.Touch(); break;
                // One frame is run after the call, so per-frame Update code reacts before the next
                // command.
                case "call": Call(words); StandIn.RunFrame(); break;
                case "show": Show(words.Length > 1 ? words[1] : null); break;
                default: Console.WriteLine("? unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown inside the invoked method in a
            // TargetInvocationException, so the inner exception's message is printed.
            Console.WriteLine("? " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        return true;
    }

    // ボタンのタップ：アクティブなオブジェクトのコンポーネントのメソッドを呼ぶ
    static void Call(string[] words)
    {
        if (words.Length < 3) throw new ArgumentException("call NAME METHOD [ARG...]");
        // GameObject.Find returns only active objects, so a button on a hidden view cannot be
        // called.
        GameObject obj = GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]);
        // クリック禁止の板は画面（BG）の上にだけかぶさる
        GameMainScene scene = GameObject.Find("GameMainScene")?.GetComponent<GameMainScene>();
        if (obj.GetComponent<QuizBG>() != null && scene != null && scene.m_clickNgObject.activeSelf)
            throw new ArgumentException(words[1] + " is blocked: the click blocker lies over the view");
        int argc = words.Length - 3;
        // The first public instance method found, going through the components in order, with a
        // matching name and argument count is invoked; overloads with the same count are not told
        // apart by type.
        foreach (Component c in obj.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != words[2] || ps.Length != argc) continue;
                object[] args = new object[argc];
                // Each word is converted to its parameter's declared type, so "call Memo
                // OnPointerDown 10,20" builds a PointerEventData at (10, 20).
                for (int i = 0; i < argc; i++) args[i] = Parse(words[3 + i], ps[i].ParameterType);
                m.Invoke(c, args);
                return;
            }
        }
        throw new ArgumentException("no method " + words[2] + " with " + argc + " argument(s) on " + words[1]);
    }

    static object Parse(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type == typeof(bool)) return bool.Parse(s);
        // The invariant culture makes "0.5" parse the same on any system locale.
        if (type == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
        // Enums take their number, not their name, so "1" becomes the member with value 1.
        if (type.IsEnum) return Enum.ToObject(type, int.Parse(s));
        if (type == typeof(Vector2) || type == typeof(PointerEventData))
        {
            string[] xy = s.Split(',');
            Vector2 pos = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            return type == typeof(Vector2) ? pos : new PointerEventData { position = pos };
        }
        // Any type not matched above is parsed as an int.
        return int.Parse(s);
    }

    // アクティブなオブジェクトの木と文字
    static void Show(string name)
    {
        if (name != null)
        {
            GameObject obj = GameObject.Find(name);
            if (obj == null) Console.WriteLine("? no active object " + name);
            else Print(obj, 0);
            return;
        }
        // Without a name, every root and its active subtree is printed.
        foreach (GameObject root in StandIn.Roots) Print(root, 0);
    }

    static void Print(GameObject obj, int depth)
    {
        // An inactive object hides its whole subtree, as it does on screen.
        if (!obj.activeSelf) return;
        Text text = obj.GetComponent<Text>();
        // Each depth indents two spaces, and newlines in the text print as \n so each object stays
        // on one line.
        string line = new string(' ', depth * 2) + obj.name + (text != null && text.text != "" ? ": \"" + text.text.Replace("\n", "\\n") + "\"" : "");
        // 描かれた画像は黒い点の数
        RawImage raw = obj.GetComponent<RawImage>();
        if (raw != null && raw.texture is Texture2D tex)
            line += " [" + tex.width + "x" + tex.height + ", " + Array.FindAll(tex.GetPixels(), c => c.r < 0.5f).Length + " dark pixels]";
        Console.WriteLine(line);
        foreach (Transform child in obj.transform) Print(child.gameObject, depth + 1);
    }
}
