/*
 * Converts a value with a unit name into the smallest unit of the same kind (resistance,
 * inductance or capacitance). The conversion is reached through a shared instance that is created
 * on first use.
 */
using System;

namespace LCRLinkSoft
{
    // 共通処理
    class CommonTools
    {
        /// <summary>
        /// Created by the first get of Instance; assigning null makes the next get create a fresh
        /// one.
        /// </summary>
        private static CommonTools _instance;

        public static CommonTools Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommonTools();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// 値を同じ種類の最小単位(Ohm, uH, pF)に変換する
        /// 単位は Units.ascii の名前、1000 倍ずつで変換するので 1kOhm と 1000Ohm は等しくなる
        /// 知らない単位の場合 newUnit は null
        /// </summary>
        public void convertValueUnit(double value, String unit, out double newValue, out String newUnit)
        {
            // The index doubles as the unit constant, so each kind's range check relies on its
            // units lying next to each other in Units.ascii, smallest first.
            int index = Array.IndexOf(Units.ascii, unit);
            int baseIndex;

            newValue = value;
            newUnit = null;

            if ((index >= Units.Ohm) && (index <= Units.MOhm))          // 抵抗
            {
                baseIndex = Units.Ohm;
            }
            else if ((index >= Units.uH) && (index <= Units.kH))        // インダクタンス
            {
                baseIndex = Units.uH;
            }
            else if ((index >= Units.pF) && (index <= Units.mF))        // 静電容量
            {
                baseIndex = Units.pF;
            }
            else
            {
                return;
            }

            // Each step above the base unit multiplies by 1000: 3 kH is three steps above uH,
            // giving 3,000,000,000 uH.
            for (int i = baseIndex; i < index; i++)
            {
                newValue *= 1000.0;
            }
            newUnit = Units.ascii[baseIndex];
        }
    }
}
