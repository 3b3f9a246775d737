using UnityEngine;

namespace Helper
{
    /// <summary>
    /// Lookups in a transform's hierarchy.
    /// </summary>
    public static class TransformHelper
    {
        /// <summary>
        /// The first descendant named name, depth first (a child's subtree before its next sibling),
        /// inactive ones included; null when there is none.
        /// </summary>
        public static Transform FindChildByName(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                    return child;
                Transform found = FindChildByName(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
