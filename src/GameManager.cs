/*
 * Awake initializes every manager so that they exist before Start opens the splash window.
 */
using UnityEngine;
using static TimeManager;

public class GameManager : MonoBehaviour
{
    void Awake()
    {
        ModuleManager.Instance.Init();
    }

    private void Start()
    {
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SplashWindow);
    }
}
