using System;

namespace LineScanCalculator
{
    /// <summary>
    /// The root that Form1.SaveXML serializes: the inputs and the results together.
    /// </summary>
    public class LSCalcInputOutput
    {
        public LSCalcInputOutput() {
        }

        public LSCalcInputOutput(LSCalcInputs inputs, LSCalcResult results) {
            Inputs = inputs;
            Results = results;
        }

        public LSCalcInputs Inputs { get; set; }

        public LSCalcResult Results { get; set; }
    }
}
