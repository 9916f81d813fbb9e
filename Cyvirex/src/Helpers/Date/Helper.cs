/*
 * Returns the ISO 8601 week number of a date, from 1 to 53.
 */
using System;
using System.Globalization;

namespace Cyvirex.Helpers.Date
{
    public static class Helper
    {
        public static int GetIso8601WeekOfYear(DateTime time) => ISOWeek.GetWeekOfYear(time);
    }
}
