using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json.Linq;

namespace BellaTra.Collections {
    /// <summary>
    /// A simple way of storing a list of 
    /// key-value pairs for the purpose
    /// of making proper API calls to Welrevo.
    /// 
    /// Tracks additions sequentially
    /// </summary>
    public class ParamList : List<KeyValuePair<string, Object>> {
        #region Methods
        /// <summary>
        /// Adds a new key-value pair to the internal list
        /// </summary>
        /// <param name="Key">Associated key</param>
        /// <param name="Value">Value of associated key (converted to string when outputted)</param>
        public void Add(String Key, Object Value) {
            // Duplicate keys are allowed; each call appends a new pair in order.
            base.Add(new KeyValuePair<string, Object>(Key, Value));
        }
        /// <summary>
        /// Sorts the entire list in alphebetical order based on the keys contained within the list.
        /// </summary>
        public new void Sort() {
            // Ordinal-insensitive culture comparison of keys; pairs with equal keys may change
            // relative order since List.Sort is not stable.
            base.Sort((kvp1, kvp2) => { return kvp1.Key.CompareTo(kvp2.Key); });
        }
        #endregion
    }
}
