using System;
using System.Collections.Generic;
using SI5346;

namespace ML
{
    public static partial class SI5346Class
    {
        public struct rat
        {
            public long Xnum;
            public long Xden;
        }

        public enum SiPLLsToReset
        {
            PLL_A_BERT
        }

        public static void CalculateOutput(ref decimal FinBert, ref decimal FoutBert, ref decimal FinDSO, ref decimal FoutDSO, ref List<ushort> registers, ref List<ushort> data, Si5436Mode Mode, bool isUsing4006_BW50, SiPLLsToReset PLLsToSoftReset)
        {
            throw new NotImplementedException("Si5346 register plan: ML.SI5346Class.CalculateOutput and MainWindow.FileGenerator on \"Apply line rate\"");
        }
    }
}
