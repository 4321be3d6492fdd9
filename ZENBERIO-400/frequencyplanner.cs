/*
 * Plain public-field holders for clock planning: Factor pairs two outputs with their ratio,
 * multipliers, reference clocks and a frequency plan, while Combination holds one output.
 */
using System.Xml.Serialization;

namespace OBSATIA
{
    public class Factor
    {
        public decimal Clk_Out1OverClkOut2_Numerator;
        public decimal Clk_Out1OverClkOut2_Denominator;

        public double Output1;
        public double Output2;

        public int AvagoMultiplierUsed_forClk1;
        public int AvagoMultiplierUsed_forClk2;

        public double RefernceClockOut1;
        public double RefernceClockOut2;

        public FrequencyPlanner.FrequencyPlanValuesM FrequencyPlan;
        public bool isFrequencyPlanValid;

        public Factor()
        {
            // The plan is created up front so FrequencyPlan is never null after construction, yet
            // it counts as invalid until isFrequencyPlanValid is set.
            FrequencyPlan = new FrequencyPlanner.FrequencyPlanValuesM();
            isFrequencyPlanValid = false;
        }
    }

    public class Combination
    {
        public double Output;
        public int AvagoMultiplierUsed;
        public double RefernceClockOut;

        public Combination()
        {
            Output = 0;
            RefernceClockOut = 0;
            AvagoMultiplierUsed = 0;
        }
    }
}
