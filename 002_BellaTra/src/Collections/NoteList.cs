/*
 * Builds a NoteList from a JSON object whose "notes" property holds the entries, handing each
 * entry's text to Note.FromJSON and adding the results in order. Any failure, including a missing
 * "notes" property or an entry that cannot be parsed, surfaces as a ParseException.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BellaTra.Model;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;

namespace BellaTra.Collections
{
    [Serializable()] //Required for maintaining the list type when speaking with the Web API.
    public class NoteList : List<Note>
    {
        public static NoteList FromJSON(string JSONString)
        {
            try
            {
                NoteList noteList = new NoteList();
                JToken[] tokens;
                if (JObject.Parse(JSONString)["notes"] != null)
                {
                    tokens = JObject.Parse(JSONString)["notes"].ToArray();
                }
                else
                {
                    throw new ParseException("No note-related JSON objects were found in the given string.");
                }

                // An empty "notes" array yields an empty list rather than an error.
                foreach (JToken token in tokens)
                {
                    noteList.Add(Note.FromJSON(token.ToString()));
                }
                return noteList;
            }
            catch (Exception ex)
            {
                // The ParseException thrown for a missing "notes" key is also caught here, so its
                // text follows the prefix, e.g. "Cannot Parse NoteList from JSON -- No
                // note-related JSON objects were found in the given string."
                throw new ParseException("Cannot Parse NoteList from JSON -- " + ex.Message, ex);
            }
        }
    }
}
