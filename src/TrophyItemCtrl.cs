/*
 * Tints a month item's Image white when finished and dark grey (75/255 per channel) when not.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyItemCtrl : MonoBehaviour
{
    public void Finish()
    {
        GetComponent<Image>().color = Color.white;
    }

    public  void Unfinish()
    {
        GetComponent<Image>().color = new Color(75 / 255f, 75 / 255f, 75 / 255f);
    }
}
