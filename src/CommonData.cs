/// <summary>
/// Static fields shared program-wide without an instance; touch flag defaults false, fishing true.
/// </summary>
public class CommonData
{
    public static bool isTouchEnable;
    public static bool isFishingEnable = true;
    public static string curGameName = "Main_Scene";
}
