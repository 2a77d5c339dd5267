/*
 * Holds a count for a collection entry and rewrites the linked Text as X followed by that count
 * each time it changes.
 */
using UnityEngine;

using UnityEngine.UI;

///////////////////////////////////////////////////
// コレクションの表示物処理
public class SealList : ItemListObject
{
	int cnt = 0;
    public Text m_text = null;

    public int DelCount()
    {
        cnt--;
        m_text.text = "X" + cnt;
        return cnt;
    }

    public int AddCount()
    {
        cnt++;
        m_text.text = "X" + cnt;
        return cnt;
    }
}
