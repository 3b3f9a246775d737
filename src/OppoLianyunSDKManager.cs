/*
 * Forwards login, exit and leisure-section requests to an Android Java object, passing the string
 * unity, and quits the app through ExitGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OppoLianyunSDKManager : MonoSingleton<OppoLianyunSDKManager> {

    AndroidJavaObject _ajc;
    public void Awake()
    {

    }
    public void Init()
    {
        // _ajc stays null until here, so every Java call, including the Escape check in Update,
        // needs Init first.
        _ajc = new AndroidJavaObject("com.oppo.lianyun.MainActivity");
        LoginGame();
    }
    //登录游戏
    public void LoginGame()
    {
        Debug.Log("---loginGame");

        _ajc.Call("loginGame", "unity");

    }

    //退出游戏
    public void exitGame()
    {
        Debug.Log("---exitGame");

        _ajc.Call("exitGame", "unity");
    }
    //进入休闲专区
    public void jumpLeisureSubject()
    {

        Debug.Log("---jumpLeisureSubject");

        _ajc.Call("jumpLeisureSubject", "unity");
    }



    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _ajc.Call("exitGame", "unity");
        }
    }

    public void ExitGame(string str)
    {
        Application.Quit();
    }
}
