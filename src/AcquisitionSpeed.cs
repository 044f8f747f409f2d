using System;
using System.ComponentModel;

namespace LineScanCalculator
{
    /// <summary>
    /// The line trigger frequency in Hz and the line trigger period in ms.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AcquisitionSpeed
    {
        public AcquisitionSpeed() {
        }

        public AcquisitionSpeed(int lineTriggerFrequency, double lineTriggerPeriod) {
            LineTriggerFrequency = lineTriggerFrequency;
            LineTriggerPeriod = lineTriggerPeriod;
        }

        /// <summary>
        /// Line trigger frequency in Hz.
        /// </summary>
        public int LineTriggerFrequency { get; set; }

        /// <summary>
        /// Line trigger period in ms.
        /// </summary>
        public double LineTriggerPeriod { get; set; }

        public override string ToString() {
            return LineTriggerFrequency + " Hz, " + LineTriggerPeriod + " ms";
        }
    }
}
