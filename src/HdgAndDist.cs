/*
 * Holds a true heading in degrees and a distance kept internally in nautical miles, with an
 * optional magnetic variation whose absence is marked by decimal.MinValue. Meter converts at 1852
 * m per nautical mile. The magnetic heading is derived on demand as true plus variation, so
 * setting MagVar changes MagHDG without touching TrueHDG.
 */
using System;

namespace VpDataProxy
{
    /// <summary>
    /// 角度と距離
    /// </summary>
    public class HdgAndDist
    {
        private decimal trueHDG;
        private decimal nauticalMile;
        private decimal magVar;

        public HdgAndDist(decimal trueHdg, decimal nauticalMile)
        {
            this.trueHDG = trueHdg;
            this.nauticalMile = nauticalMile;
            // decimal.MinValue marks the variation as unset; IsMagHdgAvbl and MagHDG both test for
            // it.
            magVar = decimal.MinValue;
        }

        public HdgAndDist(decimal magHdg, decimal magVar, decimal nauticalMile)
        {
            // Stores the true heading as magnetic minus variation, e.g. magHdg 100 and magVar 7
            // give trueHDG 93, which MagHDG turns back into 100.
            this.trueHDG = magHdg - magVar;
            this.nauticalMile = nauticalMile;
            this.magVar = magVar;
        }

        /// <summary>
        /// 距離を表す単位をメートルで取得/設定します。
        /// </summary>
        public decimal Meter
        {
            get
            {
                return nauticalMile * 1852;
            }
            set
            {
                // Example: setting 926 m stores 0.5 nautical miles.
                nauticalMile = value / 1852;
            }
        }

        /// <summary>
        /// 磁針方位を利用することが可能かを返します。
        /// </summary>
        public bool IsMagHdgAvbl
        {
            get
            {
                if (magVar != decimal.MinValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 磁気偏角を取得/設定します
        /// </summary>
        public decimal MagVar
        {
            get
            {
                return magVar;
            }

            set
            {
                magVar = value;
            }
        }

        /// <summary>
        /// 真方位を取得/設定します
        /// </summary>
        public decimal TrueHDG
        {
            get
            {
                return trueHDG;
            }

            set
            {
                trueHDG = value;
            }
        }

        /// <summary>
        /// 磁方位を取得します。
        /// </summary>
        public decimal MagHDG
        {
            get
            {
                // Throws InvalidOperationException while the variation is unset, as it is for
                // results of GeoOperator.HdgAndDistanceByTwoPoints.
                if (magVar != decimal.MinValue)
                {
                    return trueHDG + magVar;
                }
                else
                {
                    throw new InvalidOperationException("磁気偏角が設定されていないため利用できません。");
                }
            }
        }

        /// <summary>
        /// 磁針方位を設定します
        /// </summary>
        /// <param name="magHdg">磁針方位</param>
        /// <param name="magVar">磁気偏角</param>
        public void SetMagHDG(decimal magHdg, decimal magVar)
        {
            this.trueHDG = magHdg - magVar;
            this.magVar = magVar;
        }
    }
}
