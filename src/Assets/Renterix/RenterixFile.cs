/*
 * Reads or writes a whole file under Application.persistentDataPath in one call, so IsEnd is true
 * as soon as either call returns. GetData gives the bytes last loaded, or null when the file did
 * not exist. The directory is created before writing so a first save works when it is missing.
 */
using System.IO;
using UnityEngine;

// Renterix ライブラリ：Application.persistentDataPath のファイルを読み書きする
public class RenterixFile
{
    private byte[] m_data = null;
    private bool m_end = false;

    public void LoadFileData(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        m_data = File.Exists(path) ? File.ReadAllBytes(path) : null;
        m_end = true;
    }

    public void SaveFileData(string name, byte[] data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), data);
        m_end = true;
    }

    public bool IsEnd()
    {
        return m_end;
    }

    // ファイルがなければ null
    public byte[] GetData()
    {
        return m_data;
    }
}
