/*
 * True only in the frame the left mouse button goes down.
 */
using UnityEngine;

// Renterix ライブラリ：タッチ
public static class RenterixTouch
{
    // このフレームでタッチが始まったか
    public static bool IsTouch()
    {
        return Input.GetMouseButtonDown(0);
    }
}
