/*
 * Wraps Debug.Log so that output happens only when isDebug is set; it is off by default.
 */
using UnityEngine;
public class Print
{
    public static bool isDebug = false;
    public static void Log(object message)
    {
        if (isDebug)
        {
            Debug.Log(message);
        }
    }
}
