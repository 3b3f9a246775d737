/*
 * Draws one avatar tile in one of three looks. Lock greys the picture and shows the coin price
 * from the Avatar, Unlock restores full color with no badge, and Select adds the selection marker.
 */
using Helper;
using UnityEngine;

public class AvatarCtrl : MonoBehaviour
{
    public void Lock(Avatar avatar)
    {
        // 97/255, about 0.38 per channel, darkens the sprite to grey. Each method sets the picture
        // color and both child objects, so any look can follow any other.
        TransformHelper.FindChildByName(transform, "Avatar").GetComponent<UnityEngine.UI.Image>().color = new Color(97f / 255f, 97f / 255f, 97f / 255f);
        TransformHelper.FindChildByName(transform, "Select").gameObject.SetActive(false);
        TransformHelper.FindChildByName(transform, "CoinBg").gameObject.SetActive(true);
        TransformHelper.FindChildByName(transform, "CoinText").GetComponent<UnityEngine.UI.Text>().text = avatar.coin.ToString();
    }

    public void Unlock()
    {
        TransformHelper.FindChildByName(transform, "Avatar").GetComponent<UnityEngine.UI.Image>().color = Color.white;
        TransformHelper.FindChildByName(transform, "Select").gameObject.SetActive(false);
        TransformHelper.FindChildByName(transform, "CoinBg").gameObject.SetActive(false);
    }

    public void Select()
    {
        TransformHelper.FindChildByName(transform, "Avatar").GetComponent<UnityEngine.UI.Image>().color = Color.white;
        TransformHelper.FindChildByName(transform, "Select").gameObject.SetActive(true);
        TransformHelper.FindChildByName(transform, "CoinBg").gameObject.SetActive(false);
    }
}
