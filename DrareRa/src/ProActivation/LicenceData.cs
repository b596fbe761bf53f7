/*
 * Holds the decoded licence fields and defines value equality over them, so two licences decoded
 * separately with the same content compare equal. Blank supplies the fallback value used when no
 * licence can be read.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DrareRa.ProActivation
{
    public class LicenceData
    {
        public String MachineID { get; set; }
        public String Username { get; set; }
        public String ActivationKey { get; set; }
        public DateTime LoginDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public Boolean ProVersion { get; set; }
        public String[] Plugins { get; set; }

        /// <summary>
        /// Builds a new instance on every read, so changing one can't affect other users of Blank.
        /// ExpirationDate is the local time at creation, and Username and LoginDate keep their
        /// defaults.
        /// </summary>
        public static LicenceData Blank { get => new LicenceData()
        {
            MachineID = "",
            ActivationKey = "",
            ProVersion = false,
            ExpirationDate = DateTime.Now,
            Plugins = new String[] { },
        }; }

        public override bool Equals(object obj)
        {
            if (obj is LicenceData objLicenceData)
            {
                if (this.MachineID == objLicenceData.MachineID
                    && this.Username == objLicenceData.Username
                    && this.ActivationKey == objLicenceData.ActivationKey
                    && this.LoginDate == objLicenceData.LoginDate
                    && this.ExpirationDate == objLicenceData.ExpirationDate
                    && this.ProVersion == objLicenceData.ProVersion)
                {
                    // Same array or both null counts as equal, and exactly one null is unequal.
                    // Otherwise the arrays are compared element by element in order, so the same
                    // plugins in a different order are unequal.
                    if (this.Plugins != objLicenceData.Plugins)
                    {
                        if (this.Plugins == null || objLicenceData.Plugins == null)
                            return false;

                        return this.Plugins.SequenceEqual(objLicenceData?.Plugins);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #region GetHashCode
        /// <summary>
        /// Mixes each field that Equals compares into one value by repeated multiply-and-add.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1621845545;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MachineID);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Username);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ActivationKey);
            hashCode = hashCode * -1521134295 + LoginDate.GetHashCode();
            hashCode = hashCode * -1521134295 + ExpirationDate.GetHashCode();
            hashCode = hashCode * -1521134295 + ProVersion.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string[]>.Default.GetHashCode(Plugins);
            return hashCode;
        }

        public static bool operator ==(LicenceData left, LicenceData right)
        {
            // Uses "is null" rather than == so this operator doesn't call itself. A null right
            // side reaches Equals, where the type pattern fails and the result is false.
            if (left is null)
                return right is null;

            return left.Equals(right);
        }

        public static bool operator !=(LicenceData left, LicenceData right)
        {
            return !(left == right);
        }
        #endregion
    }
}
