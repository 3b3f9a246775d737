/*
 * Fixed build version constants and a constant channel id string.
 */
using UnityEngine;

public class BuildConfig {
    public const string bundleVersion = "1.0.0";
    public const int bundleVersionCode = 100;
    public static string GetChannelId() {
        return "taptap";
    }

}
