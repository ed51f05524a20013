/*
 * Converts single JSON tokens from API responses into typed model values: text, numbers, flags,
 * ids, dates and enum values. The numeric readers fall back to 0 when the token's text does not
 * parse. The enum readers build on IntFromToken or on a fixed text table, so malformed input
 * mostly becomes a default value rather than an exception. The date and interval readers call Trim
 * on the token's text, so they need a non-null token.
 */
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;
using System;
using System.Web;

namespace BellaTra.Model
{
    public static class ApiHelper
    {
        public static String StringFromToken(JToken Token)
        {
            // The service returns HTML-encoded text, so entities such as "&amp;" are decoded to
            // "&".
            return System.Net.WebUtility.HtmlDecode((String)Token);
        }

        /// <summary>
        /// The token is read as text and parsed. Empty, non-numeric or out-of-range text such as
        /// "12a" or "99999999999" gives 0, so a failure cannot be told apart from a real zero.
        /// </summary>
        public static int IntFromToken(JToken Token)
        {
            int value = 0;
            if (int.TryParse((String)Token, out value))
                return value;
            return 0;
        }

        public static long LongFromToken(JToken Token)
        {
            long value = 0;
            if (long.TryParse((String)Token, out value))
                return value;
            return 0;
        }

        /// <summary>
        /// Only the exact text "1" counts as true; "true", "01", " 1" and a missing token all give
        /// false.
        /// </summary>
        public static bool FlagFromToken(JToken Token)
        {
            return ((String)Token == "1");
        }

        /// <summary>
        /// Ids are plain longs, so a missing or unparseable id reads as 0.
        /// </summary>
        public static long IdFromToken(JToken Token)
        {
            return LongFromToken(Token);
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before ApiDateTime.ParseFromApi sees the text; a null
        /// token gives null text, and Trim then throws.
        /// </summary>
        public static ApiDateTime DateFromToken(JToken Token)
        {
            return ApiDateTime.ParseFromApi(((String)Token).Trim());
        }

        /// <summary>
        /// The integer is cast without a range check, so a number with no matching TaskStatusValue
        /// member still yields that raw value, and unparseable text yields the value 0.
        /// </summary>
        public static TaskStatusValue TaskStatusFromToken(JToken Token)
        {
            return ((TaskStatusValue)IntFromToken(Token));
        }

        public static TaskRepeatingIntervalValue RepeatingIntervalFromToken(JToken Token)
        {
            String RawString = (String)Token;
            // Matching ignores case and surrounding whitespace, so " Weeks " and "WEEK" both give
            // Week. Units accept singular and plural forms, but weekday and month names match only
            // in the singular.
            switch (RawString.Trim().ToLower())
            {
                case "month":
                case "months":
                    {
                        return TaskRepeatingIntervalValue.Month;
                    }

                case "week":
                case "weeks":
                    {
                        return TaskRepeatingIntervalValue.Week;
                    }

                case "day":
                case "days":
                    {
                        return TaskRepeatingIntervalValue.Day;
                    }

                case "weekday":
                case "weekdays":
                    {
                        return TaskRepeatingIntervalValue.Weekday;
                    }

                case "year":
                case "years":
                    {
                        return TaskRepeatingIntervalValue.Year;
                    }

                case "monday":
                    {
                        return TaskRepeatingIntervalValue.Monday;
                    }

                case "tuesday":
                    {
                        return TaskRepeatingIntervalValue.Tuesday;
                    }

                case "wednesday":
                    {
                        return TaskRepeatingIntervalValue.Wednesday;
                    }

                case "thursday":
                    {
                        return TaskRepeatingIntervalValue.Thursday;
                    }

                case "friday":
                    {
                        return TaskRepeatingIntervalValue.Friday;
                    }

                case "saturday":
                    {
                        return TaskRepeatingIntervalValue.Saturday;
                    }

                case "sunday":
                    {
                        return TaskRepeatingIntervalValue.Sunday;
                    }

                case "january":
                    {
                        return TaskRepeatingIntervalValue.January;
                    }

                case "february":
                    {
                        return TaskRepeatingIntervalValue.February;
                    }

                case "march":
                    {
                        return TaskRepeatingIntervalValue.March;
                    }

                case "april":
                    {
                        return TaskRepeatingIntervalValue.April;
                    }

                case "may":
                    {
                        return TaskRepeatingIntervalValue.May;
                    }

                case "june":
                    {
                        return TaskRepeatingIntervalValue.June;
                    }

                case "july":
                    {
                        return TaskRepeatingIntervalValue.July;
                    }

                case "august":
                    {
                        return TaskRepeatingIntervalValue.August;
                    }

                case "september":
                    {
                        return TaskRepeatingIntervalValue.September;
                    }

                case "october":
                    {
                        return TaskRepeatingIntervalValue.October;
                    }

                case "november":
                    {
                        return TaskRepeatingIntervalValue.November;
                    }

                case "december":
                    {
                        return TaskRepeatingIntervalValue.December;
                    }

                // Any other text, including an empty string, maps to
                // TaskRepeatingIntervalValue.NULL instead of throwing.
                default:
                    {
                        return TaskRepeatingIntervalValue.NULL;
                    }
            }
        }

        /// <summary>
        /// This uses the same cast as TaskStatusFromToken, with the same unchecked range and the
        /// same 0 fallback.
        /// </summary>
        public static DashboardStatusValue DashboardStatusFromToken(JToken Token)
        {
            return ((DashboardStatusValue)IntFromToken(Token));
        }
    }
}
