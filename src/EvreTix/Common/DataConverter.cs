using System;
using System.Globalization;

namespace EvreTix.Common
{
    /// <summary>Converts form text, DataRow cells and ViewState entries to numbers; 0 where there is none.</summary>
    public static class DataConverter
    {
        public static int CLng(object value)
        {
            double d = CDouble(value);
            return d > int.MaxValue || d < int.MinValue ? 0 : Convert.ToInt32(d);
        }

        public static double CDouble(object value)
        {
            double d;
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}
