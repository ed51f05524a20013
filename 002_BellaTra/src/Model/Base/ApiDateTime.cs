/*
 * Wraps a DateTime with a Valid flag and an AllDay flag. All-day values compare and hash by date
 * only, while timed values use the full time. Parsing from API text or user text returns a
 * default, invalid instance when the text does not parse. JSON that lacks the expected keys raises
 * a ParseException instead. It formats values as an en-US API string, as a short date whose order
 * follows the EuroDates setting, or as a relative phrase such as "3 days ago".
 */
namespace BellaTra.Model.Base
{
    using Exceptions;
    using Newtonsoft.Json.Linq;
    using BellaTra;
    using BellaTra.Properties;
    using System;
    using System.Globalization;

    [Serializable]
    public class ApiDateTime
    {
        /// <summary>
        /// Defaults to true, so values built from a DateTime alone, including every parse result,
        /// ignore the time of day when compared.
        /// </summary>
        public bool AllDay = true;
        public DateTime Value;
        /// <summary>
        /// Only the constructors that take a value set this to true. The parameterless constructor
        /// is the "no date" value.
        /// </summary>
        public bool Valid = false;

        public ApiDateTime()
        {
        }

        public ApiDateTime(DateTime Value)
        {
            this.Value = Value;
            this.Valid = true;
        }

        public ApiDateTime(DateTime Value, bool AllDay)
        {
            this.Value = Value;
            this.AllDay = AllDay;
            this.Valid = true;
        }

        /// <summary>
        /// Takes the date from the first argument and the time of day from the second, and the
        /// result is always timed.
        /// </summary>
        public ApiDateTime(DateTime Date, DateTime Time)
        {
            this.Value = Date.Date + Time.TimeOfDay;
            this.AllDay = false;
            this.Valid = true;
        }

        /// <summary>
        /// The K specifier writes the DateTime's offset or "Z" according to its Kind, and writes
        /// nothing for an unspecified Kind.
        /// </summary>
        public string ToApiString()
        {
            Console.WriteLine(this.Value.ToString("ddd, dd MMM yyyy HH:mm:ss K", new CultureInfo("en-US")));
            return this.Value.ToString("ddd, dd MMM yyyy HH:mm:ss K", new CultureInfo("en-US"));
        }

        /// <summary>
        /// Month names come from the current culture, unlike the en-US API format.
        /// </summary>
        private string ToShortDateEU(bool ShowYear = false)
        {
            return this.Value.ToString("dd MMM" + (ShowYear ? ", yyyy" : ""));
        }

        private string ToShortDateUS(bool ShowYear = false)
        {
            return this.Value.ToString("MMM dd" + (ShowYear ? ", yyyy" : ""));
        }

        public string ToShortDateString(bool ShowYear = false)
        {
            if (Settings.Default.EuroDates)
            {
                return this.ToShortDateEU(ShowYear);
            }
            return this.ToShortDateUS(ShowYear);
        }

        /// <summary>
        /// Measures the distance either way from now and picks the phrase from fixed thresholds.
        /// For example, 90 minutes gives "1 hour ago", and 100 days gives floor(100 / 30) = "3
        /// months ago", since months are counted as 30 days. Anything 380 days or more away falls
        /// back to the absolute date and time.
        /// </summary>
        public string ToFriendlyTimeAgo()
        {
            string suffix = "";
            TimeSpan span;
            if (DateTime.Now > this.Value)
            {
                span = DateTime.Now - this.Value;
                suffix = "ago";
            }
            else
            {
                span = this.Value - DateTime.Now;
                suffix = "from now";
            }
            // This is true only for an exact match, since anything else under 10 seconds gives
            // "Moments".
            if (span.TotalSeconds == 0.0)
            {
                return "Just now";
            }
            if (span.TotalSeconds < 10.0)
            {
                return ("Moments " + suffix);
            }
            if (span.TotalMinutes < 1.0)
            {
                return ("Less than a minute " + suffix);
            }
            if (span.TotalMinutes < 58.0)
            {
                double minutes = Math.Floor(span.TotalMinutes);
                return (minutes.ToString() + string.Format(" minute{0} ", (minutes == 1.0) ? "" : "s") + suffix);
            }
            if (span.TotalMinutes < 65.0)
            {
                return ("About an hour " + suffix);
            }
            double count = 0.0;
            if (span.TotalHours < 22.0)
            {
                count = Math.Floor(span.TotalHours);
                return (count.ToString() + string.Format(" hour{0} ", (count == 1.0) ? "" : "s") + suffix);
            }
            if (span.TotalHours < 26.0)
            {
                return ("About a day " + suffix);
            }
            if (span.TotalDays < 26.0)
            {
                count = Math.Floor(span.TotalDays);
                return (count.ToString() + string.Format(" day{0} ", (count == 1.0) ? "" : "s") + suffix);
            }
            if (span.TotalDays < 34.0)
            {
                return ("About a month " + suffix);
            }
            if (span.TotalDays < 350.0)
            {
                count = Math.Floor(span.TotalDays / 30.0);
                return (count.ToString() + string.Format(" month{0} ", (count == 1.0) ? "" : "s") + suffix);
            }
            if (span.TotalDays < 380.0)
            {
                return ("About a year " + suffix);
            }
            return (this.Value.ToShortDateString() + " at " + this.Value.ToShortTimeString());
        }

        /// <summary>
        /// Reads the string at time.value. A missing key throws and is wrapped, but a string that
        /// does not parse gives an invalid instance.
        /// </summary>
        public static ApiDateTime FromJSON(string JSONString)
        {
            try
            {
                JObject json = JObject.Parse(JSONString);
                return ParseFromApi(ApiHelper.StringFromToken(json["time"]["value"]).Trim());
            }
            catch (Exception exception)
            {
                throw new ParseException("Cannot Parse ApiDateTime from JSON -- " + exception.Message, exception);
            }
        }

        public override bool Equals(object obj)
        {
            ApiDateTime ts = obj as ApiDateTime;
            if (ReferenceEquals(ts, null))
            {
                return false;
            }
            return (this == ts);
        }

        public override int GetHashCode()
        {
            // == compares only the date of all-day values, so only their date is hashed.
            return (this.Valid.ToString() + (this.AllDay ? this.Value.Date : this.Value).ToString()).GetHashCode();
        }

        /// <summary>
        /// Parses with en-US rules to match ToApiString, and a success gives an all-day value
        /// through the single-argument constructor.
        /// </summary>
        public static ApiDateTime ParseFromApi(string DateString)
        {
            DateTime result = new DateTime();
            if (DateTime.TryParse(DateString, new CultureInfo("en-US"), DateTimeStyles.None, out result))
            {
                return new ApiDateTime(result);
            }
            return new ApiDateTime();
        }

        /// <summary>
        /// Uses the current culture, so the text is read the way the user's locale writes dates.
        /// </summary>
        public static ApiDateTime ParseFromUser(string DateString)
        {
            DateTime result = new DateTime();
            if (DateTime.TryParse(DateString, out result))
            {
                return new ApiDateTime(result);
            }
            return new ApiDateTime();
        }

        /// <summary>
        /// An invalid value is never late. An all-day value becomes late only once the current date
        /// is past its date.
        /// </summary>
        public bool IsLate()
        {
            if (!this.Valid)
            {
                return false;
            }
            return (this < DateTime.Now);
        }

        /// <summary>
        /// Compares calendar dates only and does not check Valid.
        /// </summary>
        public bool IsToday()
        {
            return (this.Value.Date == DateTime.Now.Date);
        }

        public bool IsTomorrow()
        {
            return (this.Value.Date == DateTime.Now.Date.AddDays(1.0));
        }

        /// <summary>
        /// An invalid operand throws, so callers such as IsLate check Valid first.
        /// </summary>
        public static bool operator >(ApiDateTime adt, DateTime dt)
        {
            if (!adt.Valid)
            {
                throw new ArgumentException("Operand ApiDateTime is not valid.");
            }
            if (adt.AllDay)
            {
                return (adt.Value.Date > dt.Date);
            }
            // All-day values compare dates only, and timed values compare the full DateTime.
            return (adt.Value > dt);
        }

        public static bool operator ==(ApiDateTime adt1, ApiDateTime adt2)
        {
            // A null operand equals only null.
            if (ReferenceEquals(adt1, null) || ReferenceEquals(adt2, null))
                return ReferenceEquals(adt1, adt2);
            // Both values must be valid and agree on AllDay, so two invalid values are never
            // equal, not even one compared with itself.
            return (((adt1.Valid && adt2.Valid) && (adt1.AllDay == adt2.AllDay)) && (adt1.AllDay ? (adt1.Value.Date == adt2.Value.Date) : (adt1.Value == adt2.Value)));
        }

        /// <summary>
        /// Mirrors operator &gt;: dates only for all-day values, the full DateTime otherwise, and
        /// an exception for invalid values.
        /// </summary>
        public static bool operator <(ApiDateTime adt, DateTime dt)
        {
            if (!adt.Valid)
            {
                throw new ArgumentException("Operand ApiDateTime is not valid.");
            }
            if (adt.AllDay)
            {
                return (adt.Value.Date < dt.Date);
            }
            return (adt.Value < dt);
        }

        public static bool operator !=(ApiDateTime adt1, ApiDateTime adt2)
        {
            return !(adt1 == adt2);
        }

        /// <summary>
        /// Uses the current culture's default format and ignores both Valid and AllDay.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
    }
}
