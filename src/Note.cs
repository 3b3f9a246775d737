/*
 * Serializable record linking a GridItemCtrl to a NumberItemCtrl, with a fill flag that starts
 * false.
 */
using System;
using UnityEngine;

[Serializable]
public class Note {
    public GridItemCtrl GridItemCtrl;
    public NumberItemCtrl value;
		public bool isFill=false;
}
