using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    /// <summary>
    /// Base of every window. Not a component: WindowManager makes one per WindowType and calls Open and
    /// Close. The view is built from the prefab at resName on the first open; a non-resident window
    /// drops its view on close and builds it anew on the next open.
    /// </summary>
    public class BaseWindow
    {
        public WindowType selfType;
        public ScenesType scenesType;
        /// <summary>
        /// Resident windows are only hidden on close; others are destroyed.
        /// </summary>
        public bool resident;
        /// <summary>
        /// Resources path of the view, for example "PopupWIndow/VictoryWindow".
        /// </summary>
        public string resName;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Every Button below the view, inactive ones included, in hierarchy order.
        /// </summary>
        public Button[] buttonList;

        /// <summary>
        /// True while the view exists and is shown.
        /// </summary>
        public bool IsVisible()
        {
            return gameObject != null && gameObject.activeSelf;
        }

        /// <summary>
        /// Builds the view under parent on the first call, then shows it in front and runs OnEnable.
        /// Opening a window that is already shown only brings it to the front.
        /// </summary>
        public void Open(Transform parent)
        {
            if (gameObject == null)
            {
                gameObject = Object.Instantiate(Resources.Load<GameObject>(resName), parent);
                gameObject.name = gameObject.name.Replace("(Clone)", "");
                transform = gameObject.transform;
                Awake();
            }
            else if (gameObject.activeSelf)
            {
                transform.SetAsLastSibling();
                return;
            }
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            OnEnable();
        }

        /// <summary>
        /// Runs OnDisable, then hides a resident view or destroys any other. Does nothing when the
        /// window is not shown.
        /// </summary>
        public void Close()
        {
            if (!IsVisible())
                return;
            if (resident)
            {
                gameObject.SetActive(false);
                OnDisable();
                return;
            }
            OnDisable();
            Object.Destroy(gameObject);
            gameObject = null;
            transform = null;
            buttonList = null;
        }

        /// <summary>
        /// Called once a frame while the window is shown.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Runs once after the view is built: collects the buttons and registers their events.
        /// </summary>
        protected virtual void Awake()
        {
            buttonList = gameObject.GetComponentsInChildren<Button>(true);
            RegisterUIEvent();
        }

        /// <summary>
        /// Runs on each open.
        /// </summary>
        protected virtual void OnEnable()
        {
            OnAddListener();
        }

        /// <summary>
        /// Runs on each close.
        /// </summary>
        protected virtual void OnDisable()
        {
            OnRemoveListener();
        }

        protected virtual void OnAddListener()
        {
        }

        protected virtual void OnRemoveListener()
        {
        }

        /// <summary>
        /// Wires buttonList; windows override it and switch on the button names.
        /// </summary>
        protected virtual void RegisterUIEvent()
        {
        }

        /// <summary>
        /// Closes this window through WindowManager.
        /// </summary>
        protected void CloseMyself()
        {
            ModuleManager.Instance.windowManager.CloseWindow(selfType);
        }
    }
}
