using BellaTra.Exceptions;
using BellaTra.Model.Base;

namespace BellaTra.Model.Filters
{
    /// <summary>
    /// User Filter Class.
    /// </summary>
    public class UserFilter
    {
        /// <summary>
        /// The filter has no state yet; construction never throws.
        /// </summary>
        public UserFilter()
        {
        }
    }
}
