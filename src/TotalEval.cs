/*
 * Overall landing grade; tests expect its names with spaces, such as NO GOOD.
 */
namespace VpDataProxy
{
    /// <summary>
    /// 総合評価
    /// </summary>
    public enum TotalEval
    {
        PERFECT,
        NICE,
        GOOD,
        NO_GOOD,
        BAD,
        DEVASTATING,
        INSPECTION_REQUIRED,
        ACCIDENT,
    }
}
