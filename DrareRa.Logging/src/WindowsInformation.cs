/*
 * Builds short text descriptions of the host machine: the Windows version with its service pack
 * and bit width, the bit width alone, and total physical memory in megabytes. The public methods
 * first query WMI through System.Management with a five-second timeout. If a query throws or
 * leaves a value unset, they fall back to private helpers that read Environment.OSVersion and the
 * PROCESSOR_ARCHITECTURE variable. No state is kept between calls, and each call runs its own
 * query.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;

namespace DrareRa.Logging
{
    public static class WindowsInformation
    {
        /// <summary>
        /// Returns a terse description of the running machine's OS version and architecture: e.g., "Windows XP Service Pack 3 32-bit", or "Windows 8 64-bit"
        /// </summary>
        public static string GetOSInfo() {
            // An empty name and an arch of 0 mean "not found"; they are checked after the WMI
            // block to decide whether the legacy helpers run.
            string osName = "";
            int osArch = 0;

            // Any exception from the query or its enumeration is swallowed, so the method still
            // returns a string built from the fallbacks.
            try {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM  Win32_OperatingSystem");
                searcher.Options.Timeout = new TimeSpan(0, 0, 5);
                ManagementObjectCollection collection = searcher.Get();
                searcher.Dispose();
                foreach (ManagementObject mo in collection) {
                    object propCaption = mo.GetPropertyValue("Caption");

                    if (propCaption != null) {
                        // Remove all non-alphanumeric chars (from, e.g. trademark symbols) and then the "Microsoft" and "Windows" parts of the string
                        string CaptionSimple = Regex.Replace(propCaption.ToString(), @"[^A-Za-z0-9 ]", "");
                        // Substring(9) drops the nine letters of "Microsoft", and the leftover
                        // leading space is why the next check trims first. For example, "Microsoft
                        // Windows 10 Pro" becomes " Windows 10 Pro", then " 10 Pro" after removing
                        // "Windows", then "10 Pro" after Trim.
                        if (CaptionSimple.StartsWith("Microsoft")) {
                            CaptionSimple = CaptionSimple.Substring(9);
                        }
                        if (CaptionSimple.Trim().StartsWith("Windows")) {
                            CaptionSimple = CaptionSimple.Trim().Substring(7);
                        }
                        osName = CaptionSimple.Trim();

                        // Service pack text is appended only when a name was found. A reported
                        // major version of "0" counts as no service pack, so the Environment-based
                        // service pack string is tried instead.
                        if (!String.IsNullOrEmpty(osName)) {
                            // store the service pack version
                            object propSPVersion = null;
                            try {
                                propSPVersion = mo.GetPropertyValue("ServicePackMajorVersion");
                                if (propSPVersion != null && propSPVersion.ToString() != "0") {
                                    osName = osName + " Service Pack " + propSPVersion.ToString();
                                } else {
                                    osName += getOSServicePackLegacy();
                                }
                            } catch (Exception) {
                                osName += getOSServicePackLegacy();
                            }
                        }

                        object propArch = null;
                        try {
                            propArch = mo.GetPropertyValue("OSArchitecture");
                            if (propArch != null) {
                                string propArchString = propArch.ToString();
                                // Any architecture string containing "64" gives 64, and every
                                // other non-null value gives 32.
                                osArch = (propArchString.Contains("64") ? 64 : 32);
                            }
                        } catch (Exception) {
                            // e.g.: System.Management.ManagementException: Not found 
                        }
                    }
                }
            } catch (Exception) {
            }

            // If WMI produced no name, the Environment-based name is used. That can also be empty,
            // which gives a result such as " 64-bit".
            if (osName == "") {
                osName = getOSLegacy();
            }
            if (osArch == 0) {
                osArch = getOSArchitectureLegacy();
            }

            // For example, "XP Service Pack 3" with 32 gives "XP Service Pack 3 32-bit".
            return osName + " " + osArch + "-bit";
        }

        /// <summary>
        /// Gets the system architecture: 32 or 64.
        /// </summary>
        public static int GetOSArch() {
            // Uses the same query, timeout and 64/32 rule as GetOSInfo, but reads only
            // OSArchitecture, and only from objects whose Caption is non-null.
            int osArch = 0;
            try {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM  Win32_OperatingSystem");
                searcher.Options.Timeout = new TimeSpan(0, 0, 5);
                ManagementObjectCollection collection = searcher.Get();
                searcher.Dispose();
                foreach (ManagementObject mo in collection) {
                    object propCaption = mo.GetPropertyValue("Caption");

                    if (propCaption != null) {

                        object propArch = null;
                        try {
                            propArch = mo.GetPropertyValue("OSArchitecture");
                            if (propArch != null) {
                                string propArchString = propArch.ToString();
                                osArch = (propArchString.Contains("64") ? 64 : 32);
                            }
                        } catch (Exception) {
                            // e.g.: System.Management.ManagementException: Not found 
                        }
                    }
                }
            } catch (Exception) {
            }

            if (osArch == 0) {
                osArch = getOSArchitectureLegacy();
            }

            return osArch;
        }

        /// <summary>
        /// Maps the Environment.OSVersion platform and version numbers to a short name. An unlisted
        /// platform or version leaves the name empty, and then no service pack is appended. Major 6
        /// with any minor other than 0 is reported as "7", so 6.2 also yields "7".
        /// </summary>
        private static string getOSLegacy() {
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            System.Version osVersion = osInfo.Version;
            string osName = "";
            switch (osInfo.Platform) {
                case PlatformID.Win32Windows: {
                        // In the Win32Windows family the minor number tells releases apart: 0, 10
                        // and 90 each map to a name, and any other minor leaves the name empty.
                        switch (osVersion.Minor) {
                            case 0: {
                                    osName = "95";
                                    break;
                                }
                            case 10: {
                                    if (osVersion.Revision.ToString() == "2222A") {
                                        osName = "98SE";
                                    } else {
                                        osName = "98";
                                    }
                                    break;
                                }
                            case 90: {
                                    osName = "Me";
                                    break;
                                }
                        }
                        break;
                    }
                case PlatformID.Win32NT: {
                        switch (osVersion.Major) {
                            case 3: {
                                    osName = "NT 3.51";
                                    break;
                                }
                            case 4: {
                                    osName = "NT 4.0";
                                    break;
                                }
                            case 5: {
                                    if (osVersion.Minor == 0) {
                                        osName = "2000";
                                    } else {
                                        osName = "XP";
                                    }
                                    break;
                                }
                            case 6: {
                                    if (osVersion.Minor == 0) {
                                        osName = "Vista";
                                    } else {
                                        osName = "7";
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }

            if (osName != "") {
                osName += getOSServicePackLegacy();
            }

            return osName;
        }

        /// <summary>
        /// Returns the service pack with a leading space so callers can concatenate it directly. A
        /// null, empty or single-space value yields "", which appends nothing.
        /// </summary>
        private static string getOSServicePackLegacy() {
            string osSp = System.Environment.OSVersion.ServicePack;
            if (osSp != null && osSp.ToString() != "" && osSp.ToString() != " ") {
                return " " + osSp.ToString();
            } else {
                return "";
            }
        }

        /// <summary>
        /// Compares the first three characters of PROCESSOR_ARCHITECTURE with "x86", ignoring case.
        /// A missing variable or a value starting with x86 gives 32, and anything else, such as
        /// "AMD64", gives 64.
        /// </summary>
        private static int getOSArchitectureLegacy() {
            string prArch = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            if (!string.IsNullOrEmpty(prArch) && (String.Compare(prArch, 0, "x86", 0, 3, true) != 0)) {
                return 64;
            }
            return 32;
        }

        /// <summary>
        /// Sums TotalPhysicalMemory over every Win32_ComputerSystem row. A failure is logged at
        /// Info level, and whatever was summed before it is still returned, so a failure before the
        /// first row gives "0MB".
        /// </summary>
        public static string GetSystemMemory() {
            long memSize = 0;

            //create a management object searcher object
            try {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_ComputerSystem");

                //execute the query
                foreach (ManagementObject share in searcher.Get()) {
                    //get the number of bytes of your system memory.
                    memSize += Convert.ToInt64(share["TotalPhysicalMemory"]);
                }
                searcher.Dispose();
            } catch (Exception ex) {
                Logger.WriteLog(Logger.LogLevel.Info, "Could not get system memory\n" + ex.Message);
            }
            // Integer division by 1048576 (1024 × 1024) turns bytes into whole megabytes and drops
            // any remainder; for example, 8589934592 bytes gives "8192MB".
            return (memSize / 1048576).ToString() + "MB";
        }
    }
}
