using System;

namespace BellaTra
{
    /// <summary>
    /// Identifies what sidebar element a point falls on: the hit type plus category and filter
    /// indexes, with -1 meaning none.
    /// </summary>
    public class HitTestResult
    {
        // Public Operators ///
        /// <summary>
        /// Operator comparison override.
        /// </summary>
        public static bool operator == (HitTestResult htr1, HitTestResult htr2)
        {
            // A null operand equals only null.
            if (ReferenceEquals(htr1, null) || ReferenceEquals(htr2, null))
                return ReferenceEquals(htr1, htr2);
            return htr1.HitType == htr2.HitType &&
                   htr1.CategoryIndex == htr2.CategoryIndex &&
                   htr1.FilterIndex == htr2.FilterIndex;
        }
        /// <summary>
        /// Operator comparison override.
        /// </summary>
        public static bool operator != (HitTestResult htr1, HitTestResult htr2)
        {
            if (ReferenceEquals(htr1, null) || ReferenceEquals(htr2, null))
                return !ReferenceEquals(htr1, htr2);
            return !(htr1.HitType == htr2.HitType &&
                     htr1.CategoryIndex == htr2.CategoryIndex) ||
                     !(htr1.FilterIndex == htr2.FilterIndex);
        }

        public override string ToString()
        {
            return "HitTestResult { " + HitType.ToString() + " => [" + CategoryIndex.ToString()
                    + "] => [" + FilterIndex.ToString() + "] }";
        }
        public override bool Equals(object o)
        {
            // Two results whose type is NULL are equal whatever their indexes; GetHashCode returns
            // 0 for these so it stays consistent.
            if( o != null && o.GetType() == this.GetType() )
            {
                if( ((HitTestResult)o).HitType == HitTestResultType.NULL
                    && this.HitType == HitTestResultType.NULL)
                    return true;
                else
                    return ((HitTestResult)o).HitType == this.HitType && 
                        ((HitTestResult)o).CategoryIndex == this.CategoryIndex && 
                        ((HitTestResult)o).FilterIndex == this.FilterIndex;
            }
            else
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // CategoryIndex -1 also hashes to 0, which is allowed because equal values still get
            // equal hashes.
            if( CategoryIndex == -1 ||
                HitType == HitTestResultType.NULL )
                return 0;
            else
                return CategoryIndex ^ FilterIndex ^ (int)HitType;
        }


        // Public Attributes ///
        /// <summary>
        /// The Category Index of the associated hit test result.
        /// </summary>
        public int CategoryIndex = -1;
        /// <summary>
        /// The Filter Index of the associated hit test result.
        /// </summary>
        public int FilterIndex = -1;
        /// <summary>
        /// The Hot Spot Type being hovered over.
        /// </summary>
        public HitTestResultType HitType = HitTestResultType.NULL;


        // Constructors ///
        /// <summary>
        /// Creates a <see cref="HitTestResult"/> class with default (NULL) values.
        /// </summary>
        public HitTestResult()
        {}

        /// <summary>
        /// Creates a <see cref="HitTestResult"/> class with the specified
        /// HitTestResultType and the specified category and filter index.
        /// </summary>
        /// <param name="HitType">HitType of the associated object.</param>
        /// <param name="CategoryIndex">Category Index of the associated object.</param>
        /// <param name="FilterIndex">Filter Index of the associated object (if it exists)</param>
        public HitTestResult(HitTestResultType HitType, int CategoryIndex, int FilterIndex)
        {
            this.HitType = HitType;
            this.CategoryIndex = CategoryIndex;
            this.FilterIndex = FilterIndex;
        }
    }
}
