/*
 * Static helpers that turn comma-separated text into ints, build a UI effect's asset-bundle path,
 * and convert Unix seconds to local time.
 */
using System;

namespace com.game.utils
{
    public class StringUtils
    {
        // "60,180" → {60, 180}
        public static int[] GetStringToInt(string str)
        {
            // Any piece that is not an integer, such as "x" in "60,x", makes int.Parse throw a
            // FormatException.
            return Array.ConvertAll(str.Split(','), int.Parse);
        }
    }

    public class UrlUtils
    {
        public static string GetUIEffectUrl(string effectId)
        {
            return "Effect/UI/" + effectId + ".assetbundle";
        }
    }

    public class TimeUtil
    {
        // Unix seconds to local time.
        public static DateTime GetTime(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
        }
    }
}
