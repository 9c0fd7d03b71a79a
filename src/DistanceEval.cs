/*
 * Grades for how far past the threshold the touchdown came.
 */
namespace VpDataProxy
{
    /// <summary>
    /// 滑走路末端からの接地距離の評価
    /// </summary>
    public enum DistanceEval
    {
        PERFECT,
        GOOD,
        SHORT,
        LONG,
        DANGER,
        ACCIDENT,
    }
}
