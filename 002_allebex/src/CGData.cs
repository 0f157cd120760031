using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// Rules of the text classes: Data is the stored form (numbers with a period, dates yyyyMMdd,
    /// times HHmmss), Text the display form (the culture's decimal separator, dates dd.MM.yyyy).
    /// An instance carries one text class as converter parameter and validation rule. The static
    /// rules touch no static field, so they run without loading the dependency properties.
    /// </summary>
    public class CGData
    {
        #region Attached properties

        public static readonly DependencyProperty TextClassProperty = DependencyProperty.RegisterAttached("TextClass", typeof(CGTextClass), typeof(CGData));
        public static readonly DependencyProperty DataProperty = DependencyProperty.RegisterAttached("Data", typeof(string), typeof(CGData));

        #endregion

        #region Instance (converter parameter, validation rule)

        public CGTextClass TextClass { get; set; }

        public CGData(CGTextClass textclass)
        {
            TextClass = textclass;
        }

        public string Convert(string data)
        {
            return Convert(TextClass, data);
        }

        public string ConvertBack(string text)
        {
            return ConvertBack(TextClass, text);
        }

        public ValidationResult Validate(string text)
        {
            return ConvertBack(text) == null ? new ValidationResult(false, "Falsches Eingabeformat!") : ValidationResult.ValidResult;
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Stored form to display form; a stored value that does not fit the class is shown as it
        /// is.
        /// </summary>
        public static string Convert(CGTextClass tc, string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }
            decimal value;
            char marker;
            if (IsNumber(tc))
            {
                return TryParseNumber(tc, data, CultureInfo.InvariantCulture, out value, out marker) ? Format(value, marker, tc, CultureInfo.CurrentCulture) : data;
            }
            string storedformat = StoredFormat(tc);
            DateTime dt;
            if (storedformat != null)
            {
                return DateTime.TryParseExact(data, storedformat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? dt.ToString(DisplayFormat(tc), CultureInfo.InvariantCulture) : data;
            }
            return ConvertText(tc, data);
        }

        /// <summary>
        /// Display form to stored form; null when the text does not fit the class. Empty text is
        /// valid and stored empty.
        /// </summary>
        public static string ConvertBack(CGTextClass tc, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return "";
            }
            decimal value;
            char marker;
            if (IsNumber(tc))
            {
                return TryParseNumber(tc, text, CultureInfo.CurrentCulture, out value, out marker) ? Format(value, marker, tc, CultureInfo.InvariantCulture) : null;
            }
            if (StoredFormat(tc) != null)
            {
                return ConvertBackDate(tc, text.Trim());
            }
            if (tc == CGTextClass.Number)
            {
                foreach (char c in text)
                {
                    if (c < '0' || c > '9')
                    {
                        return null;
                    }
                }
            }
            return ConvertText(tc, text);
        }

        /// <summary>
        /// The .NET format of a number class (for both forms); null for the other classes.
        /// </summary>
        public static string ConvertFormat(CGTextClass tc)
        {
            int decimals, digits;
            bool signed;
            if (!GetNumberRule(tc, out decimals, out signed, out digits))
            {
                return null;
            }
            switch (tc)
            {
                case CGTextClass.Fix1: case CGTextClass.Fix2: case CGTextClass.Fix4: case CGTextClass.VzFix2: case CGTextClass.VzFix4:
                    return "F" + decimals;
                case CGTextClass.Double:
                    return "0.##########";
            }
            if (decimals == 0)
            {
                return "0";
            }
            // Amounts always show their decimals, the other classes only those that are not zero.
            return "0." + new string(IsBetrag(tc) ? '0' : '#', decimals);
        }

        /// <summary>
        /// The classes that the calculator computes as amounts, with the DM/EUR marker.
        /// </summary>
        public static bool IsBetrag(CGTextClass tc)
        {
            switch (tc)
            {
                case CGTextClass.P4Betrag: case CGTextClass.P6Betrag: case CGTextClass.P7Betrag: case CGTextClass.P10Betrag:
                case CGTextClass.Vz7Betrag: case CGTextClass.Pw: case CGTextClass.Umrechnung:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsInteger(CGTextClass tc)
        {
            int decimals, digits;
            bool signed;
            return tc == CGTextClass.Number || GetNumberRule(tc, out decimals, out signed, out digits) && decimals == 0;
        }

        /// <summary>
        /// Swiss cultures write the decimal separator as a period.
        /// </summary>
        public static bool IsSchweiz()
        {
            return CultureInfo.CurrentCulture.Name.EndsWith("-CH");
        }

        /// <summary>
        /// Reads an amount as typed, e.g. "12,50e" gives 12.5 and marker 'e' (EUR), "12,50" marker
        /// ' ' (DM). Empty text is 0; text that is no amount of the class throws.
        /// </summary>
        public static void DecodeBetrag(string text, CGTextClass tc, out double value, out char marker)
        {
            value = 0.0;
            marker = ' ';
            if (!string.IsNullOrWhiteSpace(text))
            {
                decimal d;
                if (!TryParseNumber(tc, text, CultureInfo.CurrentCulture, out d, out marker))
                {
                    throw new FormatException(text);
                }
                value = (double)d;
            }
        }

        public static string CodeBetrag(double value, char marker, CGTextClass tc)
        {
            return Format((decimal)value, marker, tc, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The year a date typed without one takes; 0 means the current year.
        /// </summary>
        public static void SetDefaultYear(int year)
        {
            DefaultYear.Value = year;
        }

        #endregion

        #region Rules

        /// <summary>
        /// Kept apart so that setting it does not run the initialisers of the dependency
        /// properties.
        /// </summary>
        private static class DefaultYear
        {
            internal static int Value;
        }

        private static bool IsNumber(CGTextClass tc)
        {
            int decimals, digits;
            bool signed;
            return GetNumberRule(tc, out decimals, out signed, out digits);
        }

        /// <summary>
        /// Decimals (-1 = any), sign and the most digits before the separator (0 = any) of the
        /// number classes; the rounding is the calculator's.
        /// </summary>
        private static bool GetNumberRule(CGTextClass tc, out int decimals, out bool signed, out int digits)
        {
            decimals = 0;
            signed = false;
            digits = 0;
            switch (tc)
            {
                case CGTextClass.Int: signed = true; break;
                case CGTextClass.UInt: break;
                case CGTextClass.Card1: case CGTextClass.Card2: case CGTextClass.Card3:
                case CGTextClass.Card4: case CGTextClass.Card5: case CGTextClass.Card6: digits = tc - CGTextClass.Card1 + 1; break;
                case CGTextClass.Card9: digits = 9; break;
                case CGTextClass.Double: decimals = -1; signed = true; break;
                case CGTextClass.Fix1: decimals = 1; break;
                case CGTextClass.Fix2: case CGTextClass.Prozent: case CGTextClass.GebPkt: decimals = 2; break;
                case CGTextClass.Fix4: case CGTextClass.Faktor: case CGTextClass.MahnZins: case CGTextClass.Pw: decimals = 4; break;
                case CGTextClass.VzFix2: decimals = 2; signed = true; break;
                case CGTextClass.VzFix4: decimals = 4; signed = true; break;
                case CGTextClass.Anz3: decimals = 2; digits = 3; break;
                case CGTextClass.Anz4: decimals = 2; digits = 4; break;
                case CGTextClass.Anz6: decimals = 2; digits = 6; break;
                case CGTextClass.VzAnz3: decimals = 2; digits = 3; signed = true; break;
                case CGTextClass.P4Betrag: decimals = 2; digits = 4; break;
                case CGTextClass.P6Betrag: decimals = 2; digits = 6; break;
                case CGTextClass.P7Betrag: decimals = 2; digits = 7; break;
                case CGTextClass.P10Betrag: decimals = 2; digits = 10; break;
                case CGTextClass.Vz7Betrag: decimals = 2; digits = 7; signed = true; break;
                case CGTextClass.Umrechnung: decimals = 6; break;
                default: return false;
            }
            return true;
        }

        /// <summary>
        /// Input length of a class: its date or time display, or sign, digits, separator,
        /// decimals and marker of a number with a digit limit; 0 = no limit.
        /// </summary>
        internal static int MaxLength(CGTextClass tc)
        {
            int decimals, digits;
            bool signed;
            if (StoredFormat(tc) != null)
            {
                return DisplayFormat(tc).Length;
            }
            if (!GetNumberRule(tc, out decimals, out signed, out digits) || digits == 0)
            {
                return 0;
            }
            return digits + (decimals > 0 ? decimals + 1 : 0) + (signed ? 1 : 0) + (IsBetrag(tc) ? 1 : 0);
        }

        private static bool TryParseNumber(CGTextClass tc, string s, IFormatProvider fp, out decimal value, out char marker)
        {
            int decimals, digits;
            bool signed;
            GetNumberRule(tc, out decimals, out signed, out digits);
            s = s.Trim();
            marker = ' ';
            if (IsBetrag(tc) && (s.EndsWith("e") || s.EndsWith("E")))
            {
                marker = 'e';
                s = s.Substring(0, s.Length - 1);
            }
            if (!decimal.TryParse(s, decimals == 0 ? NumberStyles.Integer : NumberStyles.Number, fp, out value))
            {
                return false;
            }
            if (decimals >= 0)
            {
                value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            }
            return (signed || value >= 0) && (digits == 0 || Math.Abs(value) < (decimal)Math.Pow(10, digits));
        }

        private static string Format(decimal value, char marker, CGTextClass tc, IFormatProvider fp)
        {
            return value.ToString(ConvertFormat(tc), fp) + (marker == 'e' ? "e" : "");
        }

        private static string StoredFormat(CGTextClass tc)
        {
            switch (tc)
            {
                case CGTextClass.DateDDMMYYYY: case CGTextClass.DateDDMMYY: case CGTextClass.DateDDMM: case CGTextClass.BirthdayDDMMYYYY: return "yyyyMMdd";
                case CGTextClass.DateMMYY: return "yyyyMM";
                case CGTextClass.DateYYYY: return "yyyy";
                case CGTextClass.TimeHHMMSS: return "HHmmss";
                case CGTextClass.TimeHHMM: return "HHmm";
                default: return null;
            }
        }

        private static string DisplayFormat(CGTextClass tc)
        {
            switch (tc)
            {
                case CGTextClass.DateDDMMYY: return "dd.MM.yy";
                case CGTextClass.DateDDMM: return "dd.MM.";
                case CGTextClass.DateMMYY: return "MM.yy";
                case CGTextClass.DateYYYY: return "yyyy";
                case CGTextClass.TimeHHMMSS: return "HH:mm:ss";
                case CGTextClass.TimeHHMM: return "HH:mm";
                default: return "dd.MM.yyyy";
            }
        }

        /// <summary>
        /// Dates are typed day, month, year and times hour, minute, second, with any separator or
        /// none ("15.3.24", "150324", "15032024"); a missing year is the default year, a missing
        /// second or minute 0. A two-digit year follows the calendar's window, for birthdays it
        /// is never in the future.
        /// </summary>
        private static string ConvertBackDate(CGTextClass tc, string text)
        {
            bool time = tc == CGTextClass.TimeHHMMSS || tc == CGTextClass.TimeHHMM;
            int fields = tc == CGTextClass.DateYYYY ? 1 : tc == CGTextClass.DateMMYY || tc == CGTextClass.TimeHHMM ? 2 : 3;
            string[] p = text.Split('.', ',', ':', '/', '-', ' ');
            if (p.Length == 1)
            {
                // Without separators the leading fields take two digits each, the last the rest.
                List<string> l = new List<string>();
                string s = text;
                while (l.Count < fields - 1 && s.Length > 0)
                {
                    l.Add(s.Substring(0, Math.Min(2, s.Length)));
                    s = s.Substring(Math.Min(2, s.Length));
                }
                if (s.Length > 0)
                {
                    l.Add(s);
                }
                p = l.ToArray();
            }
            else if (p[p.Length - 1].Length == 0)
            {
                Array.Resize(ref p, p.Length - 1);
            }
            if (p.Length > fields || p.Length < fields - 1)
            {
                return null;
            }
            int[] v = new int[fields];
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i].Length == 0 || p[i].Length > 4 || !int.TryParse(p[i], NumberStyles.None, CultureInfo.InvariantCulture, out v[i]))
                {
                    return null;
                }
            }
            if (time)
            {
                if (v[0] > 23 || v[1] > 59 || fields == 3 && v[2] > 59)
                {
                    return null;
                }
                return new DateTime(2000, 1, 1, v[0], v[1], fields == 3 ? v[2] : 0).ToString(StoredFormat(tc), CultureInfo.InvariantCulture);
            }
            bool shortyear = p.Length == fields && p[fields - 1].Length <= 2;
            int year = p.Length < fields ? (DefaultYear.Value != 0 ? DefaultYear.Value : DateTime.Today.Year)
                     : shortyear ? CultureInfo.CurrentCulture.Calendar.ToFourDigitYear(v[fields - 1])
                     : p[fields - 1].Length == 4 ? v[fields - 1] : 0;
            int month = fields > 1 ? v[fields - 2] : 1;
            int day = fields > 2 ? v[0] : 1;
            if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
            {
                return null;
            }
            DateTime dt = new DateTime(year, month, day);
            if (tc == CGTextClass.BirthdayDDMMYYYY && shortyear && dt > DateTime.Today)
            {
                dt = dt.AddYears(-100);
            }
            return dt.ToString(StoredFormat(tc), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The letter classes write their text in capitals, in small letters, or with a capital
        /// first letter; the other classes (Text, Number, the tooth lists) keep it as it is.
        /// </summary>
        private static string ConvertText(CGTextClass tc, string text)
        {
            switch (tc)
            {
                case CGTextClass.BigAlpha: return text.ToUpper();
                case CGTextClass.SmallAlpha: return text.ToLower();
                case CGTextClass.FirstBigAlpha: return text.Substring(0, 1).ToUpper() + text.Substring(1);
                default: return text;
            }
        }

        #endregion
    }
}
