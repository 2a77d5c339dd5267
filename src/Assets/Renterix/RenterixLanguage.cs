/*
 * Chooses Japanese on a Japanese device and English otherwise, and maps that choice to the jp or
 * en key of the text files.
 */
using UnityEngine;

// Renterix ライブラリ：言語
public static class RenterixLanguage
{
    public enum LANG_ID
    {
        LANG_ID_JAPAN,
        LANG_ID_ENGLISH
    }

    // 端末の言語から決める
    public static LANG_ID g_lang = (Application.systemLanguage == SystemLanguage.Japanese) ? LANG_ID.LANG_ID_JAPAN : LANG_ID.LANG_ID_ENGLISH;

    // 文字列データの言語名
    public static string GetLanguageName()
    {
        if (g_lang == LANG_ID.LANG_ID_JAPAN) return "jp";
        return "en";
    }
}
