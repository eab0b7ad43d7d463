// Stand-in for System.Management, whose Mono build throws NotImplementedException: a WMI query for
// Win32_Processor finds one processor whose ProcessorID is this machine's systemd machine-id
// (machine-id(5)); it finds none when that file is missing, or for any other class.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ManagementObject
	{
		Dictionary<string, object> properties = new Dictionary<string, object> (StringComparer.OrdinalIgnoreCase);

		public ManagementObject (string processorId)
		{
			properties ["ProcessorID"] = processorId;
		}
		public object this [string name] {
			get { return properties [name]; }
		}
	}
	public class ManagementObjectCollection : List<ManagementObject>
	{
	}
	public class ManagementObjectSearcher
	{
		string query;

		public ManagementObjectSearcher (string query)
		{
			this.query = query;
		}
		public ManagementObjectCollection Get ()
		{
			ManagementObjectCollection result = new ManagementObjectCollection ();
			string className = Regex.Match (query, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups [1].Value;
			if (className.Equals ("Win32_Processor", StringComparison.OrdinalIgnoreCase) && File.Exists ("/etc/machine-id"))
				result.Add (new ManagementObject (File.ReadAllText ("/etc/machine-id").Trim ()));
			return result;
		}
	}
}
