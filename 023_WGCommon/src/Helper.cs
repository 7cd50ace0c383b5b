/*
 * Contains static checks on input parameters. Both methods throw WrongParametersException when the
 * input is rejected.
 */
using System;
using System.Globalization;
using WGCommon.Exceptions;

namespace WGCommon
{
    public static class Helper
    {
        public static DateTime ParseWgDate(string wgDate)
        {
            DateTime result;
            // Only exactly eight digits in year, month and day order are accepted, read with the
            // invariant culture. Separators such as dashes, null or an impossible day all fail.
            // Every failure gets the same fixed message.
            if (!DateTime.TryParseExact(wgDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                throw new WrongParametersException("Formato data 'A' errato");
            }
            return result;
        }

        public static void CheckEmptyStrings(params string[] parameters)
        {
            foreach (string item in parameters)
            {
                // The ?. turns null into null, so null, empty and whitespace-only values all fail.
                // For ("a", "  ") the second value throws. Calling it with no arguments passes.
                if (string.IsNullOrEmpty(item?.Trim()))
                {
                    throw new WrongParametersException("Uno o più parametri mancanti");
                }
            }
        }
    }
}
