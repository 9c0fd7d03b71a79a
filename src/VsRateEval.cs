/*
 * Touchdown vertical-speed grades; tests expect anything steeper than −600 fpm to be ACCIDENT.
 */
namespace VpDataProxy
{
    /// <summary>
    /// 垂直速度の評価
    /// </summary>
    public enum VsRateEval
    {
        NO_SHOCK,
        SOFT,
        GOOD,
        FIRM,
        HARD,
        INSPECTION_REQUIRED,
        ACCIDENT,
    }
}
