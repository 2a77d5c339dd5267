// インフォメーションの文字番号（ST_INFO_xxx）
public static class INFO_TEXT
{
    /// <summary>
    /// The value differs from the number in the name, so use the constant.
    /// </summary>
    public const int INFO_TEXT_037_NO_ITEM = 111;
    public const int INFO_TEXT_043_NO_ITEM = 113;
}
