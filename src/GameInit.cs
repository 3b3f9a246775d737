/*
 * Holds two integer amounts, coin and diamond.
 */
using UnityEngine;
public class GameInit
{
    public int coin;
    public int diamond;
}
