/*
 * Parses a Resources TextAsset as a JSON object when constructed; IsReadEnd is false if the asset
 * was not found, and the getters return the string array under the id key or a language key.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

// Renterix ライブラリ：{ "id": [...], "en": [...], "jp": [...] } の JSON リソースを読む
public class RenterixJsonFile
{
    private JObject m_data = null;

    public RenterixJsonFile(string name)
    {
        TextAsset text = Resources.Load<TextAsset>(name);
        if (text != null)
        {
            m_data = JObject.Parse(text.text);
        }
    }

    public bool IsReadEnd()
    {
        return (m_data != null);
    }

    public string[] GetIdArray()
    {
        return GetDataArray("id");
    }

    public string[] GetDataArray(string lang)
    {
        return m_data[lang].ToObject<string[]>();
    }
}
