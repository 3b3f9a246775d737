// Stand-in for the Unity engine: Component and Behaviour.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        // The state that EnginePlayer.Show prints for this component, or null.
        internal virtual string ShowState() => null;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b) Engine.RefreshBehaviour(b);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
    }
}
