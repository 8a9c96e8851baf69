// Stand-in for WMI (System.Management) off Windows, where no WMI service exists. It holds only
// what the checks call, and answers "Select * from Win32_ComputerSystem" from this machine at
// each query: Manufacturer from sys/class/dmi/id/sys_vendor, Model from
// sys/class/dmi/id/product_name and HypervisorPresent from the "hypervisor" flag in
// proc/cpuinfo, all under the folder named by WMI_STUB_ROOT (default "/").
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (query.IndexOf("Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return new ManagementObjectCollection(new ManagementObject[0]);
            }
            string root = Environment.GetEnvironmentVariable("WMI_STUB_ROOT");
            if (String.IsNullOrEmpty(root))
            {
                root = "/";
            }

            var computerSystem = new ManagementObject();
            // Real WMI always gives a manufacturer, so an absent file reads as empty.
            computerSystem.properties["Manufacturer"] = ReadText(root, "sys/class/dmi/id/sys_vendor") ?? String.Empty;
            computerSystem.properties["Model"] = ReadText(root, "sys/class/dmi/id/product_name");
            computerSystem.properties["HypervisorPresent"] = HasHypervisorFlag(root);
            return new ManagementObjectCollection(new[] { computerSystem });
        }

        static string ReadText(string root, string file)
        {
            string path = Path.Combine(root, file);
            if (File.Exists(path))
            {
                return File.ReadAllText(path).Trim();
            }
            return null;
        }

        static bool HasHypervisorFlag(string root)
        {
            string path = Path.Combine(root, "proc/cpuinfo");
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                    if (line.StartsWith("flags") && Array.IndexOf(line.Split(' ', '\t'), "hypervisor") >= 0)
                        return true;
            }
            return false;
        }

        // Nothing is held between queries, so there is nothing to release.
        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        ManagementObject[] objects;

        internal ManagementObjectCollection(ManagementObject[] objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        internal Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get
            {
                object value;
                properties.TryGetValue(propertyName, out value);
                return value;
            }
        }
    }
}
