/*
 * Converts dates to and from two integer forms. One is a packed ten-digit MMddyyHHmm decimal that
 * fits in an Int32 but drops seconds and the century. The other is the DateTime.ToBinary Int64,
 * which round-trips exactly.
 */
using System;

namespace X3ActivationLibrary.KeyCode.Types
{
    /// <summary>
    /// Converter class for the Date value type.
    /// </summary>
    public class DateValue
    {
        /// <summary>
        /// Converts a <see cref="System.DateTime">DateTime</see> object into <see cref="System.Int32">Int32</see> value.
        /// </summary>
        /// <param name="date">The <see cref="System.DateTime">DateTime</see> object.</param>
        /// <returns><see cref="System.Int32">Int32</see> value.</returns>
        public static int ConvertToInt32(DateTime date)
        {
            // Concatenates two-digit month, day, year, hour and minute. Month 5, day 3, year 24 at
            // 14:07 gives "0503241407", which parses to 503241407. The largest possible value,
            // 1231992359, stays below Int32.MaxValue.
            string ret = string.Format("{0:D2}{1:D2}{2:D2}{3:D2}{4:D2}", date.Month, date.Day, date.ToString("yy"),date.Hour,date.Minute);
            return Convert.ToInt32(ret);
        }

        /// <summary>
        /// Converts a <see cref="System.Int32">Int32</see> value into <see cref="System.DateTime">DateTime</see> object.
        /// </summary>
        /// <param name="value"><see cref="System.Int32">Int32</see> value.</param>
        /// <returns><see cref="System.DateTime">DateTime</see> object.</returns>
        public static DateTime ConvertToDateTime(int value)
        {
            // The parsed int loses its leading zero for months 1 to 9, giving nine digits. Padding
            // restores the zero before the fixed-width slices.
            string val = Convert.ToString(value);

            if(val.Length < 10)
                val = val.PadLeft(10, '0');

            int month = Convert.ToInt32(val.Substring(0,2));
            int day   = Convert.ToInt32(val.Substring(2,2));
            // The century is always taken as 2000, so a two-digit year of 99 reads back as 2099.
            int year  = 2000 + Convert.ToInt32(val.Substring(4,2));

            int hour   = Convert.ToInt32(val.Substring(6,2));
            int minute = Convert.ToInt32(val.Substring(8,2));

            // A field out of range, such as month 13 in a hand-built value, makes the DateTime
            // constructor throw.
            return new DateTime(year,month,day,hour,minute,0);
        }

        /// <summary>
        /// Converts a <see cref="System.DateTime">DateTime</see> object into <see cref="System.Int64">Int64</see> value.
        /// </summary>
        /// <param name="date">The <see cref="System.DateTime">DateTime</see> object.</param>
        /// <returns><see cref="System.Int64">Int64</see> value.</returns>
        public static long ConvertToLong(DateTime date)
        {
            // Unlike the Int32 form, ToBinary keeps the full ticks and the DateTimeKind, which
            // ConvertToDateTime(long) restores.
            return date.ToBinary();
        }

        /// <summary>
        /// Converts a <see cref="System.Int64">Int64</see> value into <see cref="System.DateTime">DateTime</see> object.
        /// </summary>
        /// <param name="value"><see cref="System.Int64">Int64</see> value.</param>
        /// <returns><see cref="System.DateTime">DateTime</see> object.</returns>
        public static DateTime ConvertToDateTime(long value)
        {
            return DateTime.FromBinary(value);
        }
    }
}
