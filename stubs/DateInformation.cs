// Stand-in for the date information of the maker's base framework com.mivenia.framework.common.
using System;
using System.Globalization;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// A date that is either known to the day (PreciseDate) or only to the month or year
    /// (ApproximatedDate, the first day of that period).
    /// </summary>
    public class DateInformation
    {
        private static readonly string[] PreciseFormats = { "d.M.yyyy", "yyyy-M-d" };
        private static readonly string[] ApproximatedFormats = { "M.yyyy", "yyyy" };

        public DateTime? PreciseDate { get; private set; }

        public DateTime? ApproximatedDate { get; private set; }

        public static bool TryParse(string text, out DateInformation dateInformation)
        {
            dateInformation = null;
            DateTime date;
            if (DateTime.TryParseExact(text, PreciseFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                dateInformation = new DateInformation { PreciseDate = date };
            }
            else if (DateTime.TryParseExact(text, ApproximatedFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                dateInformation = new DateInformation { ApproximatedDate = date };
            }

            return dateInformation != null;
        }
    }
}
