/*
 * Holds the calculator's inputs as plain settable properties with no logic or range checks;
 * LSCalcInputOutput pairs an instance with an LSCalcResult so both are serialized together.
 */
using System;
using System.ComponentModel;

namespace LineScanCalculator
{
    /// <summary>
    /// The inputs as Form1.GetInputs stores them. Lengths are in mm; Speed is the number as typed,
    /// in SpeedUnits.
    /// </summary>
    public class LSCalcInputs : Component
    {
        public string AcquisitionType { get; set; }
        /// <summary>
        /// Units and ResolutionUnits share the Units enum, whose value order follows the combo item
        /// order.
        /// </summary>
        public Units Units { get; set; }
        public bool UseFullCCD { get; set; }
        public ResolutionType ResolutionType { get; set; }
        public Units ResolutionUnits { get; set; }
        public bool LockXY { get; set; }
        public SpeedUnits SpeedUnits { get; set; }
        public SubPixelLevel SubPixelLevel { get; set; }
        public double FovWidth { get; set; }
        public double FovLength { get; set; }
        public int CcdPixels { get; set; }
        public double PartSeperation { get; set; }
        public double FeatureSizeX { get; set; }
        public double FeatureSizeY { get; set; }
        public double FeaturePixelsX { get; set; }
        public double FeaturePixelsY { get; set; }
        /// <summary>
        /// Speed is not converted here, so its meaning changes with SpeedUnits.
        /// </summary>
        public double Speed { get; set; }
    }
}
