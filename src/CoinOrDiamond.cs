/// <summary>
/// What CoinCollectMgr flies; the name is also the pool key and the prefab name.
/// </summary>
public enum CoinOrDiamond
{
    Coin,
    Diamond,
}
