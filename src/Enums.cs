using System;

namespace LineScanCalculator
{
    /// <summary>
    /// Length units, in the item order of cmbUnits and cmbResolutionUnits. The names are shown on
    /// the unit labels.
    /// </summary>
    public enum Units {
        mm,
        cm,
        meters,
        inches,
        feet,
        yards
    }

    /// <summary>
    /// Speed units, in the item order of the six-item cmbSpeedUnits. mmpm is not in the combo:
    /// CalculateSpeed uses it for parts per minute.
    /// </summary>
    public enum SpeedUnits {
        ppm,
        pps,
        fpm,
        fps,
        ips,
        mmps,
        mmpm
    }

    /// <summary>
    /// In the item order of cmbResolutionType.
    /// </summary>
    public enum ResolutionType {
        MinFeatureSize,
        MinTollerance
    }

    /// <summary>
    /// In the item order of cmbSubPixelLevel: 1, 1/2 and 1/10 pixel.
    /// </summary>
    public enum SubPixelLevel {
        None,
        Half,
        Tenth
    }
}
