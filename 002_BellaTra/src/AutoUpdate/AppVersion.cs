using System;
using System.Windows.Forms;
using System.Text;

namespace BellaTra.AutoUpdate {
    /// <summary>
    /// App Version Object
    /// Used to parse and compare dot-notated version codes.
    /// </summary>
    public class AppVersion {
        /// <summary>
        /// General Major number (this number will only change if major changes to the codebase will be committed)
        /// </summary>
        public Int32 Major = 0;
        /// <summary>
        /// General Minor Number (this number will change as minor changes to the codebase are committed)
        /// </summary>
        public Int32 Minor = 0;
        /// <summary>
        /// Small change number (this number will change if a bugfix is created / a small codebase change is added)
        /// </summary>
        public Int32 Revision = 0;
        /// <summary>
        /// Build number
        /// </summary>
        public Int32 Build = 0;
        /// <summary>
        /// list of changes from previous version (not applicable if checking for current version)
        /// </summary>
        public String Description;

        /// <summary>
        /// Gets the printable version coding of the running application
        /// </summary>
        public static String GetCurrentPrintableVersion() {
            return "v" + Application.ProductVersion;
        }

        /// <summary>
        /// Gets the plain version coding of the running application
        /// </summary>
        public static String GetCurrentPlainVersion() {
            return Application.ProductVersion;
        }

        #region Operator Overrides
        // Less Than Operator
        public static Boolean operator <(AppVersion av1, AppVersion av2) {
            // Compares fields in order Major, Minor, Revision, Build; equal versions return false
            // for both this and the greater-than operator.
            if(av1.Major < av2.Major) return true;
            else if(av1.Major > av2.Major) return false;
            else if(av1.Minor < av2.Minor) return true;
            else if(av1.Minor > av2.Minor) return false;
            else if(av1.Revision < av2.Revision) return true;
            else if(av1.Revision > av2.Revision) return false;
            else if(av1.Build < av2.Build) return true;
            else if(av1.Build > av2.Build) return false;
            else return false;
        }

        // Greater Than Operator
        public static Boolean operator >(AppVersion av1, AppVersion av2) {
            if(av1.Major > av2.Major) return true;
            else if(av1.Major < av2.Major) return false;
            else if(av1.Minor > av2.Minor) return true;
            else if(av1.Minor < av2.Minor) return false;
            else if(av1.Revision > av2.Revision) return true;
            else if(av1.Revision < av2.Revision) return false;
            else if(av1.Build > av2.Build) return true;
            else if(av1.Build < av2.Build) return false;
            else return false;
        }

        // Equals Operator
        public static Boolean operator ==(AppVersion av1, AppVersion av2) {
            // Two nulls are equal and one null is unequal, but the ordering operators dereference
            // both sides and need non-null operands.
            if(ReferenceEquals(av1, null) && ReferenceEquals(av2, null)) return true;
            else if(ReferenceEquals(av1, null) || ReferenceEquals(av2, null)) return false;
            else return (av1.Major == av2.Major && av1.Minor == av2.Minor && av1.Revision == av2.Revision && av1.Build == av2.Build);
        }

        public static Boolean operator !=(AppVersion av1, AppVersion av2) {
            return !(av1 == av2);
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Used to parse version objects from dot-notated version strings
        /// </summary>
        /// <param name="Version">Version string containing dot-notated versioning information</param>
        /// <returns>Completed version object</returns>
        public static AppVersion ParseVersionNumber(String Version) {
            AppVersion av = new AppVersion();
            String[] versions = Version.Trim().Split(new char[] { '.' });
            if(versions.Length > 0) Int32.TryParse(versions[0], out av.Major);
            if(versions.Length > 1) Int32.TryParse(versions[1], out av.Minor);
            if(versions.Length > 2) Int32.TryParse(versions[2], out av.Revision);
            if(versions.Length > 3) Int32.TryParse(versions[3], out av.Build);

            return av;
        }
        #endregion

        #region Overrides
        // comparison equals override
        public override bool Equals(object obj) {
            AppVersion av = obj as AppVersion;
            if(av == null) return false;
            return this == av;
        }

        // hash code override
        public override int GetHashCode() {
            return (this.Major.ToString() + this.Minor.ToString() + this.Revision.ToString() + this.Build.ToString()).GetHashCode();
        }

        // builds a printable description of the version and its changes
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("v" + Major + "." + Minor + "." + Revision + "." + Build);
            sb.AppendLine("Changes:");
            // A null description produces an empty line.
            sb.AppendLine(Description);

            return sb.ToString();
        }

        public String ToVersionString() {
            return Major.ToString() + "." + Minor.ToString() + "." + Revision.ToString() + "." + Build.ToString();
        }
        #endregion
    }
}
