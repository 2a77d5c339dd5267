// Renterix ライブラリ：共通の小さな処理

// 数字の書体
public enum FONT
{
    NORMAL,
    IMBA
}

public static class RenterixMain
{
    // ビット配列のフラグを立てる
    public static void SetBitArray(byte[] array, int no)
    {
        // Bit no lives in byte no / 8 at bit no % 8; for example, no 10 sets bit 2 of byte 1.
        array[no / 8] |= (byte)(1 << (no % 8));
    }

    // ビット配列のフラグを調べる
    public static bool GetBitArray(byte[] array, int no)
    {
        return (array[no / 8] & (1 << (no % 8))) != 0;
    }

    // 0 で桁をそろえた数字の文字列
    public static string RenterixNumberString(int no, int digits, FONT font = FONT.NORMAL)
    {
        // The font argument does not affect the result; for example, (7, 3) gives "007".
        return no.ToString().PadLeft(digits, '0');
    }
}
