// Renterix ライブラリ：画面の基準の大きさ
public static class CameraAwake
{
    public static float SCREEN_WIDTH = 540;
    public static float SCREEN_HEIGHT = 960;

    /// <summary>
    /// Replaces the reference size; the defaults of 540 by 960 hold until this is called.
    /// </summary>
    public static void SetScreenSize(float width, float height)
    {
        SCREEN_WIDTH = width;
        SCREEN_HEIGHT = height;
    }
}
