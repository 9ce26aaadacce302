/*
 * Looks up a license for an application by downloading a text list from a URI and parsing each
 * line into a RALVORIALicenseInfo. Get returns the first line whose guid matches and whose key,
 * when present, equals the caller's key, or null when no line qualifies. Each line holds
 * '|'-separated fields, which the nested class's constructor reads and ToString writes.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;

namespace RALVORIA.COMM.Security
{
    public static class License
    {
        
        /// <summary>
        /// Lines are checked in order, so the first matching line wins even when later lines also
        /// match. An exception from the download or from parsing any line, such as a malformed
        /// guid, ends the call.
        /// </summary>
        public static RALVORIALicenseInfo Get(Uri licenseUri, Guid appGuid, string licenseKey)
        {
            string line;
            RALVORIALicenseInfo info=null;

            // parse the license FILE
            StringReader reader = new StringReader(new WebClient().DownloadString(licenseUri));
            while ((line = reader.ReadLine()) != null)
            {
                //the base validation of a license is the app Guid
                info = new RALVORIALicenseInfo(line);
                if (info.IsValid && info.App == appGuid)
                {
                    // if the license has a key, the passed in key must match it, else return the info object
                    if (info.Key != null)
                    {
                        // Key comes straight from the fourth field, so an empty fourth field gives
                        // an empty, not null, Key; such a line then matches only a caller key of
                        // "".
                        if (licenseKey != null && info.Key == licenseKey)
                            return info;
                    }
                    else 
                        return info;
                }
            }

            return null;
        }

        public static void Set(Uri licenseUri, RALVORIALicenseInfo license)
        {
            
        }

        public class RALVORIALicenseInfo
        {

            public string AppName { get; set; }
            public Guid App { get; set; }
            public string Key { get; set; }
            public string State { get; set; }
            public DateTime? TimeStamp { get; set; }

            public string FirstName { get; set; }
            
            public string LastName { get; set; }
            
            public string EMail { get; set; }
            
            public string Phone { get; set; }

            public bool IsValid
            {
                get
                {

                    return App != Guid.Empty;
                }
            }

            public bool HasKey
            {
                get
                {
                    return !String.IsNullOrEmpty(Key);
                }
            }

            public RALVORIALicenseInfo(string raw)
            {
                // Fields are AppName|guid|State|Key|TimeStamp; the first three are read without a
                // length check, and a timestamp that fails to parse leaves TimeStamp null.
                var parts = raw.Split('|');
                if (parts != null && parts.Length > 0)
                {
                    AppName = parts[0];
                    App = Guid.Parse(parts[1]);
                    State = parts[2];

                    if (parts.Length > 3)
                    {
                        try { Key = parts[3]; }
                        catch { }
                    }

                    if (parts.Length > 4)
                    {
                        try
                        {
                            TimeStamp = DateTime.Parse(parts[4]);
                        }
                        catch { }
                    }
                }
            }

            public override string ToString()
            {
                // Writes nine fields, with the timestamp in UTC and DateTime.MinValue when none is
                // set; the constructor reads back only the first five.
                return String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}", AppName, App, State, Key, (TimeStamp == null ? DateTime.MinValue.ToUniversalTime() : TimeStamp.Value.ToUniversalTime()), FirstName, LastName, EMail, Phone);
            }
        }

    }
}
