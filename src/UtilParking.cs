public class UtilParking
{
    /// <summary>Whole seconds as "mm:ss": 75.5 gives "01:15".</summary>
    public static string FormatSeconds(float seconds)
    {
        int whole = (int)seconds;
        return string.Format("{0:00}:{1:00}", whole / 60, whole % 60);
    }
}
