/*
 * Appends a version-history entry for the current run. The entry holds the time, the given origin,
 * the executing assembly's version and whatever license and user values are present in
 * DE.Instance.Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyneLin.WsBasicTypes.Data;
using CI.Common;
using SyneLin.LTools.Data;

namespace SyneLin.WsBase.LTools
{
    static class VersionManager
    {
        /// <summary>
        /// A null list is replaced with a new one; otherwise the caller's list is appended to and
        /// returned, so the result is the same instance.
        /// </summary>
        internal static List<VersionData> SetActualVersion(List<VersionData> list, string from = "")           
        {          
            VersionData nCurr = new VersionData() { Date = DateTime.Now, From = from, Vs = Assembly.GetExecutingAssembly().GetName().Version.ToString() };
            object license;
            DE.Instance.Data.TryGetValue((int)LDataKeys.CLicenseSN, out license);
            if (license != null)
            {
                // Each value is read only if its key is present and is cast to the expected type,
                // so a stored value of another type throws InvalidCastException.
                LData licenseData = (LData)license;
                nCurr.Name = licenseData.CName;
            }
            object userId;
            DE.Instance.Data.TryGetValue((int)LDataKeys.CUserId, out userId);
            if (userId != null)
            {
                nCurr.ID = (string)userId;
            }
            object studentLicense;
            DE.Instance.Data.TryGetValue((int)LDataKeys.ISStudentLicense, out studentLicense);
            if (studentLicense != null)
            {
                // The student license text is appended to the name taken from the license data, or
                // stands alone when no license data was found.
                nCurr.Name = nCurr.Name + (string)studentLicense;
            }
            object licenseType;
            DE.Instance.Data.TryGetValue((int)LDataKeys.NALicenseType, out licenseType);
            if (licenseType != null)
            {
                nCurr.NALicenseType = (string)licenseType;
            }
            object activationType;
            DE.Instance.Data.TryGetValue((int)LDataKeys.NAActivationType, out activationType);
            if (activationType != null)
            {
                nCurr.NAActivationType = (string)activationType;
            }
            object licenseCode;
            DE.Instance.Data.TryGetValue((int)LDataKeys.NALicenseCode, out licenseCode);
            if (licenseCode != null)
            {
                nCurr.NALicenseCode = (string)licenseCode;
            }
            object isStudent;
            DE.Instance.Data.TryGetValue((int)LDataKeys.IsStudent, out isStudent);
            // A missing IsStudent entry records false.
            nCurr.Is = (isStudent == null) ? false : (bool)isStudent;
            if (list == null)
            {
                list = new List<VersionData>();                
            }                
            list.Add(nCurr);
            return list;
        }
    }
}
