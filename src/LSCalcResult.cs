using System;
using System.ComponentModel;

namespace LineScanCalculator
{
    /// <summary>
    /// The results as Form1.DisplayResults sets them, shown in the results PropertyGrid.
    /// </summary>
    public class LSCalcResult : Component
    {
        public LSCalcResult() {
            Reset();
        }

        public AcquisitionSpeed AcquisitionSpeed { get; set; }
        public int CamerasNeeded { get; set; }
        public int CameraOverlap { get; set; }
        public int PartialFrameWidth { get; set; }
        public int LinesNeeded { get; set; }
        public int LinesBeforeTrigger { get; set; }
        public int MaxImageRows { get; set; }
        public int PixelsNeeded { get; set; }
        /// <summary>
        /// In ms.
        /// </summary>
        public double MaxExposureTime { get; set; }
        /// <summary>
        /// In ms.
        /// </summary>
        public double AcquisitionTime { get; set; }
        public PixelResolution PixelResolution { get; set; }

        /// <summary>
        /// Puts every result back to its empty value.
        /// </summary>
        public void Reset() {
            AcquisitionSpeed = new AcquisitionSpeed();
            CamerasNeeded = 0;
            CameraOverlap = 0;
            PartialFrameWidth = 0;
            LinesNeeded = 0;
            LinesBeforeTrigger = 0;
            MaxImageRows = 0;
            PixelsNeeded = 0;
            MaxExposureTime = 0;
            AcquisitionTime = 0;
            PixelResolution = new PixelResolution();
        }
    }
}
