using System;
using System.ComponentModel;

namespace LineScanCalculator
{
    /// <summary>
    /// Pixels per unit across (X) and along (Y) the direction of motion, with the unit text, for
    /// example "pix/mm".
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PixelResolution
    {
        public PixelResolution() {
        }

        public PixelResolution(double x, double y, string units) {
            X = x;
            Y = y;
            Units = units;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public string Units { get; set; } = string.Empty;

        public override string ToString() {
            return ("X " + X + ", Y " + Y + " " + Units).TrimEnd();
        }
    }
}
