// Stand-in for the maker's WinflowsCalcDLL library: the project's unit codes and the temperature conversion.
using System.Globalization;

namespace WinflowsCalcDLL.Utility
{
    public static class UnitHelper
    {
        /// <summary>
        /// The decimal separator that numbers in text are parsed with
        /// </summary>
        public static string strDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        private static short presUnit, tempUnit, flowUnit, fluxUnit, powerUnit, volumeUnit;

        public static short PresUnit
        {
            get { return presUnit; }
            set { presUnit = value; }
        }

        /// <summary>
        /// Temperature unit: 0 °C, 1 °F
        /// </summary>
        public static short TempUnit
        {
            get { return tempUnit; }
            set { tempUnit = value; }
        }

        public static short FlowUnit
        {
            get { return flowUnit; }
            set { flowUnit = value; }
        }

        public static short FluxUnit
        {
            get { return fluxUnit; }
            set { fluxUnit = value; }
        }

        public static short PowerUnit
        {
            get { return powerUnit; }
            set { powerUnit = value; }
        }

        public static short VolumeUnit
        {
            get { return volumeUnit; }
            set { volumeUnit = value; }
        }

        /// <summary>
        /// The temperature in °C, the library's internal unit, from units 0 (°C) or 1 (°F)
        /// </summary>
        public static double ToIntTemp(double temp, short units)
        {
            return units == 1 ? (temp - 32.0) * 5.0 / 9.0 : temp;
        }
    }
}
