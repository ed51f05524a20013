using BellaTra.Exceptions;
using BellaTra.Model;

namespace BellaTra {
    /// <summary>
    /// Describes all of the possible hittests that the application can come across.
    /// (figured it wasn't a good idea to cheat the odds and roll a d20 :D, so instead of returning
    /// an integer, we'll just try to keep things a bit more organized)
    /// </summary>
    public enum HitTestResultType {
        /// <summary>
        /// NULL marks no hit.
        /// </summary>
        NULL = -1,
        Category = 0,
        Filter = 1,
        More = 2,
    }
}
