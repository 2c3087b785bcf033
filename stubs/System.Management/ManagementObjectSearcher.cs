// Stand-in for WMI (System.Management), which belongs to the Windows host. It answers the WQL
// queries SysEvent's Config makes from this machine's own data: Win32_ComputerSystem gives the
// running user as DOMAIN\user, Win32_UserAccount that account's name and an SID derived from it,
// Win32_UserProfile that SID's profile folder (USERPROFILE where it is set, else the home folder).
// A "where Property='value'" clause, with \' and \\ escapes, keeps only the rows that match.
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ObjectQuery
    {
        internal ObjectQuery(string query)
        {
            QueryString = query;
        }

        internal string QueryString { get; private set; }
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string query) : base(query)
        {
        }
    }

    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            // A property the row lacks throws KeyNotFoundException from the dictionary here, where
            // System.Management throws ManagementException.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> rows;

        internal ManagementObjectCollection(List<ManagementObject> rows)
        {
            this.rows = rows;
        }

        public IEnumerator GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        static readonly Regex WQL = new Regex(
            @"^\s*select\s+.+?\s+from\s+(\w+)(?:\s+where\s+(\w+)\s*=\s*'((?:[^'\\]|\\.)*)')?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectSearcher(string scope, string queryString)
        {
            // The scope argument is ignored here. In System.Management it names the WMI namespace
            // or machine that the query runs against.
            query = queryString;
        }

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query.QueryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = WQL.Match(query);
            // A query outside this one select-from-where pattern throws ArgumentException here.
            // WMI accepts full WQL and reports a bad query as a ManagementException when the
            // results are fetched.
            if (!match.Success)
                throw new ArgumentException("Unsupported query: " + query);
            List<ManagementObject> rows = new List<ManagementObject>();
            foreach (ManagementObject row in Rows(match.Groups[1].Value))
            {
                if (match.Groups[2].Success)
                {
                    object value;
                    string wanted = Regex.Replace(match.Groups[3].Value, @"\\(.)", "$1");
                    if (!row.properties.TryGetValue(match.Groups[2].Value, out value) ||
                        !string.Equals(value as string, wanted, StringComparison.OrdinalIgnoreCase))
                        continue;
                }
                rows.Add(row);
            }
            return new ManagementObjectCollection(rows);
        }

        static IEnumerable<ManagementObject> Rows(string className)
        {
            string userName = Environment.UserName;
            string sid = "S-1-5-21-" + string.Join("-", Encoding.UTF8.GetBytes(userName));
            if (className.Equals("Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase))
            {
                yield return Row("UserName", Environment.UserDomainName + "\\" + userName);
            }
            else if (className.Equals("Win32_UserAccount", StringComparison.OrdinalIgnoreCase))
            {
                yield return Row("Name", userName, "SID", sid);
            }
            else if (className.Equals("Win32_UserProfile", StringComparison.OrdinalIgnoreCase))
            {
                string profile = Environment.GetEnvironmentVariable("USERPROFILE");
                if (string.IsNullOrEmpty(profile))
                    profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                yield return Row("SID", sid, "LocalPath", profile);
            }
        }

        static ManagementObject Row(params string[] namesAndValues)
        {
            ManagementObject row = new ManagementObject();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                row.properties[namesAndValues[i]] = namesAndValues[i + 1];
            return row;
        }
    }
}
