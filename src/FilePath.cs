/*
 * Static save paths under persistentDataPath/productName, computed when the type initializes. path
 * ends with a slash and the other two do not.
 */
using UnityEngine;

public class FilePath
{
    public FilePath()
    {
    }

    public static string screenShootPath = Application.persistentDataPath + "/" + Application.productName + "/" + "ScreenShoot";
    public static string textPath = Application.persistentDataPath + "/" + Application.productName + "/" + "Text";
    public static string path = Application.persistentDataPath + "/" + Application.productName + "/";
}
