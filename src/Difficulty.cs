/// <summary>
/// Ordered easiest to hardest, so integer comparisons follow difficulty order.
/// </summary>
public enum Difficulty
{
    Simple = 0,//简单
    Middle = 1,//中等
    Difficult = 2, //困难
    Master = 3,//大师
}
