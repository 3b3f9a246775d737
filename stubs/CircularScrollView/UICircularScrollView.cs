// Stand-in for the CircularScrollView package's UICircularScrollView (the level list). View layout it expects:
// the object carrying UICircularScrollView has a direct child "Content" whose first INACTIVE child is the cell template;
// ShowList(n) clones it n times under Content, active, named "1".."n" after their index.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CircularScrollView
{
    public class UICircularScrollView : MonoBehaviour
    {
        Action<GameObject, int> callback;
        readonly List<GameObject> cells = new List<GameObject>();

        public void Init(Action<GameObject, int> callBack)
        {
            callback = callBack;
        }

        // Makes count cells, indices 1..count, reusing the ones already there, and calls back for each.
        public void ShowList(int count)
        {
            Transform content = transform.Find("Content");
            GameObject template = null;
            for (int i = 0; i < content.childCount && template == null; i++)
            {
                GameObject child = content.GetChild(i).gameObject;
                if (!child.activeSelf && !cells.Contains(child)) template = child;
            }
            while (cells.Count < count)
            {
                GameObject cell = Instantiate(template);
                cell.name = (cells.Count + 1).ToString();
                cell.transform.SetParent(content, false);
                cell.SetActive(true);
                cells.Add(cell);
            }
            UpdateList();
        }

        public void UpdateList()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (callback != null) callback(cells[i], i + 1);
            }
        }
    }
}
