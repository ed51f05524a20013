/*
 * Turns a line of typed text into a task. TaskFromString splits the text into words, and
 * TokensFromString gives each word a provisional kind from regex patterns and word tables.
 * RefineTokens then settles the provisional kinds by looking at neighbouring words and gathers
 * every leftover word into one title. TaskFromString reads the refined list: date and time words
 * become the deadline, with DateFromWords as a fallback for relative words, a star word sets the
 * star count, and @ and # words are matched against known users and labels. The constructor
 * completes the word tables, which are instance state, so tokenizing goes through a constructed
 * NLP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BellaTra.Model.Base;

namespace BellaTra.Services
{
    public class NLP
    {
        const string RegexSelectSymbols = @"[^\w]";
        /// <summary>
        /// Matches a day of the month written as one digit, or as two digits up to 39, with an
        /// optional ordinal suffix: "7", "03" and "21st" match, while "40" and "7a" don't. Such
        /// words become Number tokens whose meaning RefineTokens decides.
        /// </summary>
        const string RegexSelectDateNumber = @"^([0-3][0-9]|[0-9])(st|nd|rd|th)?$";
        /// <summary>
        /// Hour 00-23, colon, minutes 00-59 and an optional am/pm mark, as in "17:30" or "09:15pm";
        /// the pattern is not anchored, so it also matches inside longer words.
        /// </summary>
        const string RegexSelectTime = @"([0-1][0-9]|[2][0-3]):([0-5][0-9])([aApP][mM]{0,2})?";
        /// <summary>
        /// Two-digit hour without minutes, as in "11pm" or "08"; a single-digit hour such as "5pm"
        /// does not match.
        /// </summary>
        const string RegexSelectTimeShort = @"([0-1][0-9]|[2][0-3])([aApP][mM]{0,2})?";
        /// <summary>
        /// Matches a star count 0-5 with '*' before or after it, as in "*3" (how the TaskTag
        /// buttons write it) or "3*".
        /// </summary>
        const string RegexSelectStar = @"^[0-5]\*$|^\*[0-5]$";

        /// <summary>
        /// Words whose kind depends on their neighbours, such as "next" or "at"; the constructor
        /// also adds every canonical word of both lexicons here with a firm kind. TokensFromString
        /// consults this table before the lexicons, so "sat", which is present in both, is tagged
        /// ConditionalDate and keeps its typed text instead of becoming "saturday".
        /// </summary>
        Dictionary<string, LanguageToken> TokenReference = new Dictionary<string, LanguageToken>()
        {
            { "next",       LanguageToken.ConditionalDate },
            { "sat",        LanguageToken.ConditionalDate },
            { "midnight",   LanguageToken.ConditionalTime },
            { "at",         LanguageToken.ConditionalTime },
            { "pm",         LanguageToken.ConditionalTime },
            { "am",         LanguageToken.ConditionalTime },
            { "tomorrow",   LanguageToken.Date },
            { "every",      LanguageToken.ConditionalRecurring },
        };

        /// <summary>
        /// Maps plural and abbreviated date words to one canonical form, and that form becomes the
        /// token's text, so "fridays" reaches DateFromWords as "friday", which it finds among the
        /// day names.
        /// </summary>
        Dictionary<string, string> CanonicalLexiconDate = new Dictionary<string, string> {
            { "years",      "year"      },
            { "months",     "month"     },
            { "weeks",      "week"      },
            { "days",       "day"       },
            { "saturdays",  "saturday"  },
            { "sundays",    "sunday"    },
            { "mondays",    "monday"    },
            { "tuesdays",   "tuesday"   },
            { "wednesdays", "wednesday" },
            { "thursdays",  "thursday"  },
            { "fridays",    "friday"    },
            { "sat",        "saturday"  },
            { "sun",        "sunday"    },
            { "mon",        "monday"    },
            { "tues",       "tuesday"   },
            { "wed",        "wednesday" },
            { "thurs",      "thursday"  },
            { "fri",        "friday"    },

            { "jan",        "january"   },
            { "feb",        "february"  },
            { "mar",        "march"     },
            { "apr",        "april"     },
            { "may",        "may"       },
            { "jun",        "june"      },
            { "jul",        "july"      },
            { "aug",        "august"    },
            { "sep",        "september" },
            { "oct",        "october"   },
            { "nov",        "november"  },
            { "dec",        "december"  },
        };

        /// <summary>
        /// Same mapping for time words: "midday" is stored as "noon".
        /// </summary>
        Dictionary<string, string> CanonicalLexiconTime = new Dictionary<string, string> {
            { "midday",     "noon"      }
        };

        /// <summary>
        /// Field initializers have already filled the tables when this body runs. Each canonical
        /// value is added once as a firm Date or Time word; the ContainsKey guard is needed because
        /// a value can occur more than once, as "saturday" does for "saturdays" and "sat", and
        /// Dictionary.Add would throw on the second one.
        /// </summary>
        public NLP()
        {
            foreach(var v in CanonicalLexiconDate) 
            {
                if (!TokenReference.ContainsKey(v.Value))
                    TokenReference.Add(v.Value, LanguageToken.Date);
            }

            foreach (var v in CanonicalLexiconTime)
            {
                if (!TokenReference.ContainsKey(v.Value))
                    TokenReference.Add(v.Value, LanguageToken.Time);
            }
        }

        public ITask TaskFromString(string Input)
        {
            ITask task = new Model.Task();
            var tokens = TokensFromString(Input).ToList();
            // RefineTokens leaves exactly one Title token, so the FirstOrDefault for the title
            // below always finds one; its text is empty when no word was left over.
            RefineTokens(ref tokens);

            // title
            task.Title = tokens.FirstOrDefault(s => s.TokenType == LanguageToken.Title).Chunk;

            // deadline
            var deadlineText = string.Join(" ", tokens
                            .Where(s => s.TokenType == LanguageToken.Date || s.TokenType == LanguageToken.Time)
                            .Select(s => s.Chunk)
                            .ToArray());
            // Date and Time tokens are joined in input order, for example "march 3" or "7 pm", and
            // handed to the general parser first; relative words it can't read fall through to
            // DateFromWords. With no date words the text is empty, and the fallback receives a
            // single empty word.
            task.Deadline = ApiDateTime.ParseFromUser(deadlineText);
            if (!task.Deadline.Valid)
                task.Deadline = DateFromWords(deadlineText.Split(' '));

            // stars, person responsible and labels
            var star = tokens.FirstOrDefault(s => s.TokenType == LanguageToken.Star);
            // Only the first star word counts. The pattern allows just one digit 0-5 beside a
            // single '*', so trimming the star always leaves a number that int.Parse accepts.
            if (star != null)
                task.Star = int.Parse(star.Chunk.Trim('*'));
            foreach (var person in tokens.Where(s => s.TokenType == LanguageToken.Responsible))
            {
                // Initials are compared with the lower-cased chunk by exact equality, and each
                // match overwrites idResponsible, so when there are several @ words the last one
                // that names a known user wins.
                var user = Program.p.Users.Values.FirstOrDefault(u => u.Initials == person.Chunk.ToLower());
                if (user != null)
                    task.idResponsible = user.id;
            }
            foreach (var tag in tokens.Where(s => s.TokenType == LanguageToken.Label))
            {
                // Label titles are compared case-insensitively and deleted labels are ignored; the
                // Contains check keeps input such as "#work #Work" from adding the same id twice.
                var label = Program.p.Labels.Values.FirstOrDefault(l => !l.Deleted && l.Title.ToLower() == tag.Chunk.ToLower());
                if (label != null && !task.idLabels.Contains(label.id))
                    task.idLabels.Add(label.id);
            }

            return task;
        }

        /// <summary>
        /// Reads the date words that DateTime can't, counted from today: "tomorrow", a weekday
        /// (its next occurrence) and "next" before a weekday, "week", "month" or "year". Without
        /// such a word the date is not valid.
        /// </summary>
        private static ApiDateTime DateFromWords(string[] Words)
        {
            // The returned dates are built from DateTime.Today, which carries no time of day.
            var today = DateTime.Today;
            for (int i = 0; i < Words.Length; i++)
            {
                // After "next" the following word is examined instead; a trailing "next" with
                // nothing after it is examined as itself and matches nothing. The first word that
                // matches decides the result.
                bool next = Words[i] == "next" && i < Words.Length - 1;
                string word = next ? Words[i + 1] : Words[i];
                // InvariantInfo.DayNames runs from Sunday to Saturday, the same order as
                // DayOfWeek, so the index can be compared with today's day number. Words arrive
                // here already lower-case from the tokenizer.
                int day = Array.FindIndex(System.Globalization.DateTimeFormatInfo.InvariantInfo.DayNames, d => d.ToLower() == word);
                if (day >= 0)
                    return new ApiDateTime(today.AddDays(((day - (int)today.DayOfWeek + 6) % 7) + 1));
                if (word == "tomorrow")
                    return new ApiDateTime(today.AddDays(1));
                // "week", "month" and "year" count only after "next"; a bare "week" is passed
                // over.
                if (next && word == "week")
                    return new ApiDateTime(today.AddDays(7));
                if (next && word == "month")
                    return new ApiDateTime(today.AddMonths(1));
                if (next && word == "year")
                    return new ApiDateTime(today.AddYears(1));
            }
            return new ApiDateTime();
        }

        /// <summary>
        /// Yields one token per non-empty word, lazily. Tests run in a fixed order and the first
        /// match wins: @/# prefix, day number, star, time, then the two word tables; anything else
        /// is a Title. Runs of spaces produce empty words, which are skipped.
        /// </summary>
        public IEnumerable<WordChunk> TokensFromString(string Input)
        {
            // split by space; words are matched lower-cased and kept as typed
            var words = Input.Split(new char[] { ' ' });

            // get elements from split
            foreach (var typed in words)
            {
                // Matching uses the lower-cased word, while Title, Responsible and Label tokens
                // keep the typed spelling.
                var lower = typed.ToLower();
                // skip empty striings
                if (string.IsNullOrWhiteSpace(lower))
                    continue;

                // "@initials" names the person responsible and "#title" a label, as the TaskTag
                // buttons write them.
                if (lower.Length > 1 && (lower[0] == '@' || lower[0] == '#'))
                {
                    // The prefix is dropped, so "#Work" gives a Label token "Work"; a lone "@" or
                    // "#" is too short and falls through to the later tests.
                    yield return new WordChunk(lower[0] == '@' ? LanguageToken.Responsible : LanguageToken.Label, typed.Substring(1), ChunkDataType.String);
                    continue;
                }

                // This test runs before the time patterns, so a bare "7" or "17" always becomes a
                // Number, never a Time; RefineTokens later decides whether it is a day, an hour or
                // title text.
                if (Regex.IsMatch(lower, RegexSelectDateNumber))
                {
                    yield return new WordChunk(LanguageToken.Number, lower, ChunkDataType.Number);
                    continue;
                }

                if (Regex.IsMatch(lower, RegexSelectStar))
                {
                    yield return new WordChunk(LanguageToken.Star, lower, ChunkDataType.String);
                    continue;
                }
                // Neither time pattern is anchored, so a word that contains two digits forming an
                // hour 00-23 is tagged as Time only when it reads as a date or time: "17:00" and
                // "12/20/2026" are, "2015" is not.
                if ((Regex.IsMatch(lower, RegexSelectTime) || Regex.IsMatch(lower, RegexSelectTimeShort)) && ApiDateTime.ParseFromUser(lower).Valid)
                {
                    yield return new WordChunk(LanguageToken.Time, lower, ChunkDataType.Time);
                    continue;
                }
                // The chunk is the lower-cased word; RefineTokens resolves any conditional kind
                // assigned here.
                if (TokenReference.ContainsKey(lower))
                {
                    yield return new WordChunk(TokenReference[lower], lower, ChunkDataType.String);
                    continue;
                }
                // The token text is the canonical word, not the typed one.
                if (CanonicalLexiconDate.ContainsKey(lower))
                {
                    yield return new WordChunk(LanguageToken.Date, CanonicalLexiconDate[lower], ChunkDataType.String);
                    continue;
                }

                if (CanonicalLexiconTime.ContainsKey(lower))
                {
                    yield return new WordChunk(LanguageToken.Time, CanonicalLexiconTime[lower], ChunkDataType.String);
                    continue;
                }

                // Any word not recognised is title text, kept as typed.
                yield return new WordChunk(LanguageToken.Title, typed, ChunkDataType.String);
                continue;

            }
        }

        /// <summary>
        /// Resolves provisional kinds in one left-to-right pass. Forward rules at position i may
        /// also fix the kinds at i+1 and i+2 before the loop reaches them, and the backward rule
        /// reads i-1, which is already final. So a token's kind is settled once its index is
        /// passed, and the title text is collected in input order. Afterwards all Title tokens are
        /// replaced by one Title holding their text joined by spaces.
        /// </summary>
        public void RefineTokens(ref List<WordChunk> Tokens)
        {
            // The count is taken once; the loop only changes token kinds, so the list keeps its
            // length.
            int count = Tokens.Count();
            var titleChunkFinalString = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                if (i < count - 1)
                {
                    // The three forward rules run in this order on the same position, so a word
                    // resolved by an earlier rule is no longer conditional for a later one.
                    Refine_ForwardRecurringContext(Tokens, count, i);

                    Refine_ForwardDateContext(Tokens, i);

                    Refine_ForwardTimeContext(Tokens, i);
                }
                // The last word has no word after it to confirm a conditional time or recurrence,
                // so it stays title text.
                else if (Tokens[i].TokenType == LanguageToken.ConditionalTime || Tokens[i].TokenType == LanguageToken.ConditionalRecurring)
                    Tokens[i].TokenType = LanguageToken.Title;

                if (i > 0)
                {   // one event to add next week      [to add next week]
                    // This runs after the forward rules, so a ConditionalDate that had a following
                    // word is already Date or Title, and this rule's ConditionalDate branch only
                    // decides a last word, as in "17:00 sat". Its Number branch turns a day that
                    // follows a date word into a Date.
                    Refine_BackwardDateContext(Tokens, i);
                }

                if (Tokens[i].TokenType == LanguageToken.Title)
                    titleChunkFinalString.Append(Tokens[i].Chunk + " ");
            }

            // With no title words, the added Title token's text is empty.
            Tokens.RemoveAll(s => s.TokenType == LanguageToken.Title);

            Tokens.Add(new WordChunk(LanguageToken.Title,
                titleChunkFinalString.ToString().TrimEnd(),
                ChunkDataType.String));
        }

        private static void Refine_BackwardDateContext(List<WordChunk> Tokens, int i)
        {
            // A number is a day only right after a date word: "march 3" gives Date Date; otherwise
            // the number is title text.
            if (Tokens[i].TokenType == LanguageToken.Number)
            {
                if (Tokens[i - 1].TokenType == LanguageToken.Date)
                    Tokens[i].TokenType = LanguageToken.Date;
                else
                    Tokens[i].TokenType = LanguageToken.Title;
            }

            if (Tokens[i].TokenType == LanguageToken.ConditionalDate)
            {
                if (Tokens[i - 1].TokenType == LanguageToken.Time)
                    Tokens[i].TokenType = LanguageToken.Date;
                else
                    Tokens[i].TokenType = LanguageToken.Title;
            }

        }

        /// <summary>
        /// Turns "every" into a recurrence when it is followed by a date word ("every monday") or
        /// by a number and a date word ("every 2 weeks", where "weeks" is already "week"); the
        /// TokenCount check keeps i+2 inside the list. Otherwise "every" is title text.
        /// </summary>
        private static void Refine_ForwardRecurringContext(List<WordChunk> Tokens, int TokenCount, int i)
        {
            if (Tokens[i].TokenType == LanguageToken.ConditionalRecurring)
            {
                if (Tokens[i + 1].TokenType == LanguageToken.Date)
                {
                    Tokens[i].TokenType = LanguageToken.Recurring;
                    Tokens[i + 1].TokenType = LanguageToken.Recurring;
                }
                else if (i < TokenCount - 2 &&
                    Tokens[i + 1].TokenType == LanguageToken.Number &&
                    Tokens[i + 2].TokenType == LanguageToken.Date)
                {
                    Tokens[i].TokenType = LanguageToken.Recurring;
                    Tokens[i + 1].TokenType = LanguageToken.Recurring;
                    Tokens[i + 2].TokenType = LanguageToken.Recurring;
                }
                else
                {
                    Tokens[i].TokenType = LanguageToken.Title;
                }
            }
        }

        /// <summary>
        /// A conditional date such as "next" becomes a date only when the next word is a date
        /// ("next friday"); otherwise it is title text, as in "next steps".
        /// </summary>
        private static void Refine_ForwardDateContext(List<WordChunk> Tokens, int i)
        {
            if (Tokens[i].TokenType == LanguageToken.ConditionalDate)
            {
                if (Tokens[i + 1].TokenType == LanguageToken.Date)
                {
                    Tokens[i].TokenType = LanguageToken.Date;
                }
                else
                {
                    Tokens[i].TokenType = LanguageToken.Title;
                }
            }
        }

        /// <summary>
        /// A conditional time such as "at" turns itself and a following Time or Number into time,
        /// as in "at 17:00" or "at 7". In "dinner 7 pm", the step below marks "7 pm" as Time at the
        /// "7", so "pm" is no longer conditional when the loop reaches it as the last word.
        /// </summary>
        private static void Refine_ForwardTimeContext(List<WordChunk> Tokens, int i)
        {
            if (Tokens[i].TokenType == LanguageToken.ConditionalTime)
            {
                if (Tokens[i + 1].TokenType == LanguageToken.Time || Tokens[i + 1].TokenType == LanguageToken.Number)
                {
                    Tokens[i].TokenType = LanguageToken.Time;
                    Tokens[i + 1].TokenType = LanguageToken.Time;
                }
                else
                {
                    Tokens[i].TokenType = LanguageToken.Title;
                }
            }

            // Handles "5 pm": a number followed by a conditional time word; any other number not
            // yet resolved becomes title text here, but for a day after a date word ("march 3"),
            // which the backward date rule reads.
            if (Tokens[i].TokenType == LanguageToken.Number)
            {
                if (Tokens[i + 1].TokenType == LanguageToken.ConditionalTime)
                {
                    Tokens[i].TokenType = LanguageToken.Time;
                    Tokens[i + 1].TokenType = LanguageToken.Time;
                }
                else if (i == 0 || Tokens[i - 1].TokenType != LanguageToken.Date)
                {
                    Tokens[i].TokenType = LanguageToken.Title;
                }
            }
        }
        /// <summary>
        /// Kinds a word can take. The Conditional kinds are provisional: RefineTokens turns each
        /// one into its firm kind or into Title according to the neighbouring words.
        /// </summary>
        public enum LanguageToken
        {
            Title,
            Time,
            ConditionalTime,
            Date,
            ConditionalDate,
            Recurring,
            ConditionalRecurring,
            Priority,
            Responsible,
            Number,
            Star,
            Label,
        }

        public enum ChunkDataType
        {
            AMPM,
            Date,
            Time,
            Number,
            String
        }

        /// <summary>
        /// One word together with its kind; RefineTokens changes TokenType in place, and
        /// TaskFromString reads Chunk.
        /// </summary>
        public class WordChunk
        {

            public LanguageToken TokenType;
            public ChunkDataType DataType;
            public string Chunk;
            public string FilteredChunk;
            public WordChunk(LanguageToken TokenType, string Chunk, ChunkDataType DataType)
            {
                this.TokenType = TokenType;
                this.Chunk = Chunk;
                this.DataType = DataType;
                if (this.DataType == ChunkDataType.String)
                {
                    this.FilteredChunk = Chunk;
                }
                else if (this.DataType == ChunkDataType.Number)
                {
                    this.FilteredChunk = Regex.Replace(Chunk.ToLower(), @"w+:", "");
                }
                else
                {
                    FilteredChunk = Chunk;
                }
            }

            /// <summary>
            /// Debug text such as "[Date:monday]".
            /// </summary>
            public override string ToString()
            {
                return "[" + TokenType + ":" + this.FilteredChunk + "]";
            }
        }
    }
}
