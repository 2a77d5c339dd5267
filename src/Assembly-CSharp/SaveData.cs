/*
 * Packs the game's saved settings and progress into a fixed 33-byte record, reads it back, and
 * holds the live copy in a static store. SaveDataToByte writes the fields in a fixed order at
 * fixed offsets, and SaveDataFromByte reads them back in the same order. A record without the
 * version value is accepted by treating offset 0 as the screen number. GlobalData keeps one
 * SaveData instance that its getters and setters read or change; GetSaveBin serializes it and
 * SetSaveData replaces it. GlobalData also loads localized strings once the JSON file reports it
 * has been read, keeping help texts in a separate list keyed by number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// データセーブ用
public class SaveData
{
	/// <summary>
	/// Written first; SaveDataFromByte compares the first four bytes with 1000 to tell this layout
	/// from older records.
	/// </summary>
	public int version = 1000;
	public int bgNo = 1;
	/// <summary>
	/// 20 bytes of event flags, indexed by FLAG_ID through RenterixMain's bit helpers.
	/// </summary>
	public byte[] flag = new byte[20];
	public bool bgm = true;
	public bool se = true;
	public int fps = 1;
	public bool answer1 = false;
	public bool answer2 = false;
	public byte memoSave = 0;

	/// <summary>
	/// Clears only progress, meaning the screen number and the flags; the sound, frame rate, answer
	/// and memo settings are kept.
	/// </summary>
	public void ResetSaveData()
	{
		bgNo = 1;
		for (int i = 0; i < flag.Length; i++) {
			flag [i] = 0;
		}
	}

	/// <summary>
	/// Writes set little-endian at bin_no through bin_no + 3: for example, 1000 (0x3E8) becomes the
	/// bytes 232, 3, 0, 0.
	/// </summary>
	public static void SetByteFromInt(byte[] bin, int set, int bin_no = 0)
	{
		for (int i = 0; i < 4; i++)
		{
			bin[bin_no + i] = (byte)((set >> (i * 8)) & 255);
		}
	}
	
	/// <summary>
	/// Rebuilds the little-endian value; shifting the top byte by 24 restores the sign bit, so
	/// negative values round-trip.
	/// </summary>
	public static int SetByteToInt(byte[] bin, int bin_no = 0)
	{
		int setint = 0;
		for (int i = 0; i < 4; i++)
		{
			setint |= bin[bin_no + i] << (i * 8);
		}
		return setint;
	}
		
	public static int SaveDataByteSize()
	{
		// Layout: 0-3 version, 4-7 screen number, 8 BGM, 9 SE, 10 frame rate, 11 answer bits, 12
		// memo byte, 13-32 flags, 33 bytes in all. Any change here must be matched in both the
		// writer and the reader.
		return 4+4+1+1+1+1+1+20;
	}
	
	public static byte[] SaveDataToByte(SaveData data)
	{
		byte[] bin = new byte[SaveDataByteSize()];
		
		int no = 0;
		SetByteFromInt(bin, data.version, 0);
		no += 4;
		SetByteFromInt(bin, data.bgNo, no);
		no += 4;
		if (data.bgm) {
			bin[no] = 1;
		} else {
			bin[no] = 0;
		}
		no++;
		if (data.se) {
			bin[no] = 1;
		} else {
			bin[no] = 0;
		}
		no++;
		// Only the low 8 bits of fps are kept, so values above 255 do not round-trip.
		bin [no] = (byte)data.fps;
		no++;
		// Bit 0 holds answer1 and bit 1 holds answer2.
		bin [no] = 0;
		if (data.answer1) {
			bin[no] |= (1 << 0);
		}
		if (data.answer2) {
			bin[no] |= (1 << 1);
		}
		no++;
		bin[no] = data.memoSave;
		no++;
		for (int i = 0; i < data.flag.Length; i++)
		{
			bin[no + i] = data.flag[i];
		}
		
		return bin;
	}
	
	public static SaveData SaveDataFromByte(byte[] bin)
	{
		int no = 0;
		int version = SetByteToInt(bin, 0);
		no += 4;
		// A versioned record shorter than 33 bytes is rejected with null, which callers must
		// handle.
		if (version == 1000 && bin.Length < SaveDataByteSize())
		{
			return null;
		}
		
		SaveData data = new SaveData();
		// 版の印がない前のセーブは 0 番に画面番号がある
		data.bgNo = SetByteToInt(bin, (version == 1000) ? no : 0);
		no += 4;
		// From here on, the offsets are the same for both kinds of record.
		if (bin [no] != 0) {
			data.bgm = true;
		} else {
			data.bgm = false;
		}
		no++;
		if (bin [no] != 0) {
			data.se = true;
		} else {
			data.se = false;
		}
		no++;
		// fps reads back in the range 0 to 255.
		data.fps = bin [no];
		no++;
		if ((bin [no] & (1 << 0)) != 0) {
			data.answer1 = true;
		}
		if ((bin [no] & (1 << 1)) != 0) {
			data.answer2 = true;
		}
		no++;
		data.memoSave = bin [no];
		no++;
		for (int i = 0; i < data.flag.Length; i++) {
			data.flag [i] = bin [no + i];
		}

		return data;
	}
}

// グローバルデータ
public static class GlobalData
{
    /// <summary>
    /// The single live record; setters change it in place, and SetSaveData swaps in a different
    /// instance.
    /// </summary>
    private static SaveData g_saveData = new SaveData ();
	// タイトルを初めて起動したか
	private static bool g_titleFirst = true;

	/// <summary>
	/// Each value, from 0 to 82 with FLAG_MAX at 83, is the index handed to the bit helpers over
	/// the saved flag bytes. New entries belong just before FLAG_MAX, because inserting earlier
	/// shifts later indexes and changes the meaning of saved flags.
	/// </summary>
	public enum FLAG_ID
	{
        FLAG_ID_NON = -1,

        FLAG_ID_BG011_UP_OPEN = 0,
		FLAG_ID_BG011_UP_ITEM,
		FLAG_ID_BG011_CENTER_OPEN,
		FLAG_ID_BG011_CENTER_ITEM,
		FLAG_ID_BG011_DOWN_OPEN,
		FLAG_ID_BG011_DOWN_ITEM,

		FLAG_ID_BG012_CLEAR,
		FLAG_ID_BG013_CLEAR,
		FLAG_ID_BG014_CLEAR,

		FLAG_ID_BG006_SET_PARTS1,
		FLAG_ID_BG006_SET_PARTS2,
		FLAG_ID_BG006_SET_PEN,

		FLAG_ID_BG002_SET_ITEM,
		FLAG_ID_BG008_CLEAR,
		FLAG_ID_BG007_OPEN,
		FLAG_ID_BG007_ITEM,

		FLAG_ID_BG036_CLEAR,
		FLAG_ID_BG034_LEFT_OPEN,
		FLAG_ID_BG034_LEFT_ITEM,
		FLAG_ID_BG049_CLEAR,
		FLAG_ID_BG034_CENTER_OPEN,
		FLAG_ID_BG034_CENTER_ITEM,

		FLAG_ID_BG018_SET_ITEM,
		FLAG_ID_BG050_CLEAR,
		FLAG_ID_BG034_RIGHT_OPEN,
		FLAG_ID_BG034_RIGHT_ITEM,

		FLAG_ID_FOOK_GET,
		FLAG_ID_BG039_CLEAR,
		FLAG_ID_BG038_OPEN,
		FLAG_ID_BG038_ITEM,

		FLAG_ID_BG053_CLEAR,
		FLAG_ID_BG035_RIGHT_OPEN,
		FLAG_ID_BG035_RIGHT_ITEM,

		FLAG_ID_BG015_SET_ITEM,
		FLAG_ID_BG052_CLEAR,
		FLAG_ID_BG035_CENTER_OPEN,
		FLAG_ID_BG035_CENTER_ITEM,

		FLAG_ID_BG031_SET_ITEM,
		FLAG_ID_BG051_CLEAR,
		FLAG_ID_BG035_LEFT_OPEN,
		FLAG_ID_BG035_LEFT_ITEM,

		FLAG_ID_BG037_SET_ITEM,
		FLAG_ID_BG025_OPEN1,
		FLAG_ID_BG025_OPEN2,
		FLAG_ID_BG025_OPEN3,
		FLAG_ID_BG025_OPEN4,
		FLAG_ID_BG026_CLEAR,
		FLAG_ID_BG027_CLEAR,
		FLAG_ID_BG028_CLEAR,
		FLAG_ID_BG029_CLEAR,

		FLAG_ID_BG042_CLEAR,
		FLAG_ID_BG041_OPEN,
		FLAG_ID_BG041_ITEM,

		FLAG_ID_BG024_SET_ITEM,
		FLAG_ID_CLEAR,
		FLAG_ID_BG014_CLEAR2,
		FLAG_ID_BG011_UP_OPEN2,
		FLAG_ID_BG011_UP_ITEM2,

		FLAG_ID_BG056_CLEAR,
		FLAG_ID_BG002_OPEN,
		FLAG_ID_BG002_ITEM,
		FLAG_ID_BG020_CLEAR,
		FLAG_ID_BG020_ITEM,
		FLAG_ID_BG021_ITEM,
		FLAG_ID_BG024_ITEM,
		FLAG_ID_BG030_ITEM,

		FLAG_ID_BG057_CLEAR,
		FLAG_ID_BG034_RIGHT_OPEN2,
		FLAG_ID_BG034_RIGHT_ITEM2,

		FLAG_ID_BG058_CLEAR,
		FLAG_ID_BG035_CENTER_OPEN2,
		FLAG_ID_BG035_CENTER_ITEM2,

		FLAG_ID_BG038_ITEM2,
		FLAG_ID_BG041_ITEM2,
		FLAG_ID_BG044_ITEM,
		FLAG_ID_BG047_ITEM,

		FLAG_ID_SCRIPT_001,
		FLAG_ID_SCRIPT_002,
		FLAG_ID_SCRIPT_003,
		FLAG_ID_SCRIPT_004,
		FLAG_ID_SCRIPT_005,

		FLAG_ID_SCRIPT_SP_001,
		FLAG_ID_SCRIPT_SP_002,
		FLAG_MAX
	}

    ///////////////////////////////////////////////////
    // セーブ用のデータを取得
    public static byte[] GetSaveBin()
    {
        return SaveData.SaveDataToByte(g_saveData);
    }

    ///////////////////////////////////////////////////
    // セーブデータの指定
    public static void SetSaveData(SaveData data)
    {
        // Keeps the reference itself, so later setters change the object that was passed in.
        g_saveData = data;
    }

	///////////////////////////////////////////////////
	// BGM処理
	public static void SetBGM(bool bgm)
	{
		g_saveData.bgm = bgm;
	}
	
	public static bool GetBGM()
	{
		return g_saveData.bgm;
	}
	
	///////////////////////////////////////////////////
	// SE処理
	public static void SetSE(bool se)
	{
		g_saveData.se = se;
	}
	
	public static bool GetSE()
	{
		return g_saveData.se;
	}
	
	///////////////////////////////////////////////////
	// 動作FPS処理
	public static void SetFps(int fps)
	{
		g_saveData.fps = fps;
	}
	
	public static int GetFps()
	{
		return g_saveData.fps;
	}

	///////////////////////////////////////////////////
	// イベントフラグ処理
	public static void SetFlag(FLAG_ID no)
	{
		// The enum value is the bit index into the 20-byte flag array.
		RenterixMain.SetBitArray (g_saveData.flag, (int)no);
	}
	
	public static bool IsFlag(FLAG_ID no)
	{
		return RenterixMain.GetBitArray (g_saveData.flag, (int)no);
	}

	///////////////////////////////////////////////////
	// 解答サイトを見たフラグ
	public static void SetAnswerFlag(int no)
	{
		// 0 selects answer1, and any other number selects answer2.
		if (no == 0) {
			g_saveData.answer1 = true;
		} else {
			g_saveData.answer2 = true;
		}
	}
	
	public static bool IsAnswerFlag(int no)
	{
		if (no == 0) {
			return g_saveData.answer1;
		} else {
			return g_saveData.answer2;
		}
	}

	///////////////////////////////////////////////////
	// メモ帳内容を保存したフラグ
	public static void SetMemoSaveFlag()
	{
		// Sets only bit 0, leaving the other bits of memoSave as they were.
		g_saveData.memoSave |= (1<<0);
	}

	public static bool IsMemoSaveFlag()
	{
		return ((g_saveData.memoSave & (1<<0)) != 0);
	}

	///////////////////////////////////////////////////
	// 背景処理
	public static void SetBgNo(int no)
	{
		g_saveData.bgNo = no;
	}
	
	public static int GetBgNo()
	{
		return g_saveData.bgNo;
	}
	
	///////////////////////////////////////////////////
	public static void ResetSaveData()
	{
		g_saveData.ResetSaveData ();
	}
	
	///////////////////////////////////////////////////
	// 起動時のタイトル
	public static void SetTitleFirst()
	{
		// Held only in memory and not in the saved record, so it is true again on each launch.
		g_titleFirst = false;
	}
	
	public static bool IsTitleFirst()
	{
		return g_titleFirst;
	}

	///////////////////////////////////////////////////
	// JSONデータ
	static RenterixJsonFile g_stringDataFile = null;
	static List<StringData> g_helpStringData = new List<StringData>();
	static List<StringData> g_stringData = new List<StringData>();
	
	public static void Init()
	{
		// Creates the reader for the string data file; IsLoad must be polled until it returns true
		// before lookups find anything.
		g_stringDataFile = new RenterixJsonFile ("string");
	}

	public static bool IsLoad()
	{
		// Parsing happens once: after the file has been read, its arrays are copied into the lists
		// and the reader is dropped, so later calls return true straight from this count check.
		if (g_stringData.Count <= 0) {
			if (g_stringDataFile == null) {
				return false;
			}
			if (g_stringDataFile.IsReadEnd()) {
				string[] idStringArray = g_stringDataFile.GetIdArray ();
				// The data column is chosen by the current language name.
				string language = RenterixLanguage.GetLanguageName ();
				string[] dataStringArray = g_stringDataFile.GetDataArray (language);
                g_stringDataFile = null;
                for (int i = 0; i < idStringArray.Length; i++) {
					// Ids that start with ST_HELP are keyed by the three digits after the prefix,
					// so ST_HELP012 gives 12; all other ids keep their text key.
					if (idStringArray[i].IndexOf("ST_HELP") == 0) {
						g_helpStringData.Add (new StringData (int.Parse(idStringArray[i].Substring(7, 3)), dataStringArray[i]));
					} else {
						g_stringData.Add (new StringData (idStringArray[i], dataStringArray[i]));
					}
				}
			} else {
				return false;
			}
		}
		return true;
	}

	public static string GetStringData(string id)
	{
		for (int i = 0; i < g_stringData.Count; i++) {
			if ((string)g_stringData[i].id == id) {
				return g_stringData [i].data;
			}
		}
		// A missing id gives an empty string rather than null.
		return "";
	}

	public static string GetHelpStringData(int id)
	{
		for (int i = 0; i < g_helpStringData.Count; i++) {
			if ((int)g_helpStringData[i].id == id) {
				return g_helpStringData [i].data;
			}
		}
		return "";
	}

	/// <summary>
	/// id holds a string for normal texts and a boxed int for help texts, matching the casts in the
	/// two lookups.
	/// </summary>
	class StringData
	{
		public object id;
		public string data;
		public StringData(object _id, string _data)
		{
			id = _id;
			data = _data;
		}
	}
}
