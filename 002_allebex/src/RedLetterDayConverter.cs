/*
 * Supplies a WPF value converter that maps a date to a label: a German holiday name, "Sonntag",
 * "Urlaub" or null. It also supplies a validation rule for typed date text. The converter fills a
 * static date-to-name table one year at a time, the first time any date of that year is converted.
 * It uses the Easter Sunday date from CGHelper and the per-holiday flags in CGHelper.CGHolidays.
 * The validation rule defers to CGData.ConvertBack with its stored text class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Microsoft.VisualBasic;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;

namespace allebex {
    public class RedLetterDayConverter : IValueConverter
    {
      /// <summary>
      /// Shared by every converter instance; holds the holiday dates of all years filled so far.
      /// </summary>
      static Dictionary<DateTime, String> dict = new Dictionary<DateTime, String>();
      /// <summary>
      /// Years already filled into dict; a year is filled only once, so later changes to CGHolidays
      /// do not alter that year's entries.
      /// </summary>
      static HashSet<int> years = new HashSet<int>();

      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
        // Unboxing throws if value is null or not a DateTime.
        DateTime dt = (DateTime)value;
        int year = dt.Year;

        if (!years.Contains(year)) {
          DateTime ostersonntag = CGHelper.Ostersonntag(year);
          dict[DateAndTime.DateSerial(year, 1, 1)] = "Neujahr";

          // Optional holidays are added only when their position in CGHolidays is '1'; for
          // example, position 4 adds Dreikönig and position 8 adds Silvester.
          if (CGHelper.CGHolidays[4] == '1') {
            dict[DateAndTime.DateSerial(year, 1, 6)] = "Dreikönig";
          }
          if (CGHelper.CGHolidays[7] == '1') {
            dict[DateAndTime.DateAdd(DateInterval.Day, -48.0, ostersonntag)] = "Rosenmontag";
          }
          // Movable feasts are day offsets from Easter Sunday; for example, Karfreitag is 2 days
          // before it and Pfingstmontag 50 days after it.
          dict[DateAndTime.DateAdd(DateInterval.Day, -2.0, ostersonntag)] = "Karfreitag";
          dict[ostersonntag] = "Ostersonntag";
          dict[DateAndTime.DateAdd(DateInterval.Day, 1.0, ostersonntag)] = "Ostermontag";
          dict[DateAndTime.DateSerial(year, 5, 1)] = "Maifeiertag";
          dict[DateAndTime.DateAdd(DateInterval.Day, 39.0, ostersonntag)] = "Christi Himmelfahrt";
          dict[DateAndTime.DateAdd(DateInterval.Day, 49.0, ostersonntag)] = "Pfingstsonntag";
          dict[DateAndTime.DateAdd(DateInterval.Day, 50.0, ostersonntag)] = "Pfingstmontag";
          if (CGHelper.CGHolidays[2] == '1') {
            dict[DateAndTime.DateAdd(DateInterval.Day, 60.0, ostersonntag)] = "Fronleichnam";
          }
          if (CGHelper.CGHolidays[5] == '1') {
            dict[DateAndTime.DateSerial(year, 8, 15)] = "Mariä Himmelfahrt";
          }
          dict[DateAndTime.DateSerial(year, 10, 3)] = "Tag der dt. Einheit";
          if (CGHelper.CGHolidays[6] == '1') {
            dict[DateAndTime.DateSerial(year, 10, 31)] = "Reformationstag";
          }
          if (CGHelper.CGHolidays[0] == '1') {
            dict[DateAndTime.DateSerial(year, 11, 1)] = "Allerheiligen";
          }
          if (CGHelper.CGHolidays[1] == '1') {
            dict[CGHelper.BussUndBettag(year)] = "Buß- und Bettag";
          }
          if (CGHelper.CGHolidays[3] == '1') {
            dict[DateAndTime.DateSerial(year, 12, 24)] = "Heiligabend";
          }
          dict[DateAndTime.DateSerial(year, 12, 25)] = "1. Weihnachtstag";
          dict[DateAndTime.DateSerial(year, 12, 26)] = "2. Weihnachtstag";
          if (CGHelper.CGHolidays[8] == '1') {
            dict[DateAndTime.DateSerial(year, 12, 31)] = "Silvester";
          }
          // The year is marked only after all its entries exist, so it is never filled twice.
          years.Add(year);
        }

        String holidayName;
        // The check order decides the label: a holiday on a Sunday returns its own name rather
        // than Sonntag, and a holiday or Sunday wins over Urlaub.
        if (dict.TryGetValue(dt, out holidayName)) {
          return holidayName;
        }

        if (dt.DayOfWeek == DayOfWeek.Sunday) {
          return "Sonntag";
        }

        if (CGHelper.CGUrlaub != null) {
          foreach (CalendarDateRange cdr in CGHelper.CGUrlaub) {
            // Both range ends are inclusive.
            if ((dt.CompareTo(cdr.Start) >= 0) && (dt.CompareTo(cdr.End) <= 0)) {
              return "Urlaub";
            }
          }
        }
        // Null means the date gets no special label.
        return null;
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
        // The conversion is one-way only.
        throw new NotSupportedException();
      }
    }

    class MyDateValidation : ValidationRule {
      CGTextClass m_TextClass;

      public MyDateValidation(CGTextClass tc) {
        m_TextClass = tc;
      }
      public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
        string svalue = (string)value;

        // Null or empty text passes; any other text is rejected when CGData.ConvertBack returns
        // null for it.
        if (!String.IsNullOrEmpty(svalue)) {
          if (CGData.ConvertBack(m_TextClass, svalue) == null) {
            return new ValidationResult(false, "Falsches Eingabeformat!");
          }
        }
        return new ValidationResult(true, null);
      }
    }
}
