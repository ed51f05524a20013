/*
 * Gives model objects an identity based on their id. Equals needs the same runtime type and the
 * same id, and GetHashCode mixes the same two values. The == and != operators handle nulls and
 * then compare only the id.
 */
using System;
using BellaTra.Model.Base;

namespace BellaTra.Model
{
    [Serializable()]
    public class DataObject : IDataObject
    {
        public long id
        {
            get;
            set;
        }

        public bool Deleted
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            if (obj == null && object.ReferenceEquals(this, null))
                return true;

            if (obj == null || object.ReferenceEquals(this, null))
                return false;

            // A subclass instance and a base instance with the same id are not Equal, because
            // their runtime types differ.
            if (this.GetType() != obj.GetType())
                return false;

            return this.id == ((DataObject)obj).id;
        }

        public override int GetHashCode()
        {
            return (GetType().GetHashCode()) ^ (id.GetHashCode());
        }

        public override string ToString()
        {
            // For example, id 5 gives "BellaTra.Model.DataObject.5".
            return this.GetType().ToString() + "." + this.id.ToString();
        }

        public static bool operator ==(DataObject a1, DataObject a2)
        {
            if (object.ReferenceEquals(a1, null) && object.ReferenceEquals(a2, null))
                return true;

            if (object.ReferenceEquals(a1, null) || object.ReferenceEquals(a2, null))
                return false;

            // The type is not checked here, so objects of two different types that both have id 5
            // are == but not Equals.
            return a1.id == a2.id;
        }

        public static bool operator !=(DataObject a1, DataObject a2)
        {
            if (object.ReferenceEquals(a1, null) && object.ReferenceEquals(a2, null))
                return false;

            if (object.ReferenceEquals(a1, null) || object.ReferenceEquals(a2, null))
                return true;

            return !(a1.id == a2.id);
        }
    }
}
