using System;
using System.Collections.Generic;
using Game.View;
using UnityEngine;

/// <summary>
/// Owns one window object per WindowType, made up front from the class named like the member, and
/// opens and closes them under a UI root object of its own: UIRoot holds one layer per ScenesType
/// (None, then Tips), so popups draw over pages. Shown windows get Update each frame.
/// </summary>
public class WindowManager : MonoSingleton<WindowManager>
{
    private readonly Dictionary<WindowType, BaseWindow> windows = new Dictionary<WindowType, BaseWindow>();
    private readonly Dictionary<ScenesType, Transform> layers = new Dictionary<ScenesType, Transform>();

    private void Awake()
    {
        GameObject root = new GameObject("UIRoot");
        DontDestroyOnLoad(root);
        foreach (ScenesType scenesType in Enum.GetValues(typeof(ScenesType)))
        {
            Transform layer = new GameObject(scenesType.ToString()).transform;
            layer.SetParent(root.transform, false);
            layers[scenesType] = layer;
        }
        foreach (WindowType type in Enum.GetValues(typeof(WindowType)))
        {
            Type windowClass = typeof(WindowManager).Assembly.GetType(type.ToString());
            if (windowClass != null && typeof(BaseWindow).IsAssignableFrom(windowClass))
            {
                windows[type] = (BaseWindow)Activator.CreateInstance(windowClass);
            }
        }
    }

    /// <summary>
    /// Shows the window (building its view on the first open) and returns it; null when the type
    /// has no window class.
    /// </summary>
    public BaseWindow OpenWindow(WindowType type)
    {
        BaseWindow window = GetWindow(type);
        if (window != null)
        {
            window.Open(layers[window.scenesType]);
        }
        return window;
    }

    /// <summary>
    /// Hides a resident window or destroys any other; a window that is not shown is left alone.
    /// </summary>
    public void CloseWindow(WindowType type)
    {
        BaseWindow window = GetWindow(type);
        if (window != null)
        {
            window.Close();
        }
    }

    /// <summary>
    /// The window object of the type, whether or not it is shown.
    /// </summary>
    public BaseWindow GetWindow(WindowType type)
    {
        BaseWindow window;
        windows.TryGetValue(type, out window);
        return window;
    }

    private void Update()
    {
        // A copy, since a window's Update may open or close others.
        foreach (BaseWindow window in new List<BaseWindow>(windows.Values))
        {
            if (window.IsVisible())
            {
                window.Update(Time.deltaTime);
            }
        }
    }
}
