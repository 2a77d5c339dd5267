using UnityEngine;

// スクリプトで使うキャラクタ
// (SetCharaData で RenterixScript に登録されるオブジェクトに付ける)
public class RenterixScriptChara : MonoBehaviour
{
    // 文字送りされたとき、途中の演出を終わらせる
    public virtual void TextSkip()
    {
    }

    // 表示・非表示
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
