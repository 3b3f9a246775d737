/*
 * Plain data holder pairing a name with an integer coin count.
 */
using UnityEngine;

public class Avatar {
    public string name;
    public int coin;
}
