namespace com.game.consts
{
    /// <summary>
    /// Build and region switches.
    /// </summary>
    public class GameConst
    {
        // The region this build serves; empty unless set.
        public static string Region = "";

        public static bool IsXinMa_GB()
        {
            return Region == "XinMa_GB";
        }
    }
}
