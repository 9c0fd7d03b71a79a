/*
 * Length classes: LONG from 2400 m, MEDIUM from 1500 m, SHORT from 1200 m, otherwise MINI.
 */
namespace VpDataProxy
{
    /// <summary>
    /// 滑走路の長さによる種別
    /// </summary>
    public enum RunwayType
    {
        LONG,
        MEDIUM,
        SHORT,
        MINI,
    }
}
