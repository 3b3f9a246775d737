// Stand-in for the Unity engine: Component and Behaviour.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => this.Live().go;
        public Transform transform => this.Live().go.transform;
        public override string name { get => this.Live().go.name; set => this.Live().go.name = value; }

        public T GetComponent<T>() => this.Live().go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => this.Live().go.GetComponentsInChildren<T>(includeInactive);

        // The state that EnginePlayer.Show prints for this component, or null.
        internal virtual string ShowState() => null;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => this.Live().m_Enabled;
            set
            {
                if (this.Live().m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b) Engine.RefreshBehaviour(b);
            }
        }

        public bool isActiveAndEnabled => this.Live().m_Enabled && go.activeInHierarchy;
    }
}
