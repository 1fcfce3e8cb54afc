// Stand-in for System.Management (WMI), whose Mono copy throws at run time. It answers the
// classes the suite reads from this machine: Win32_Processor (ProcessorId from /proc/cpuinfo),
// Win32_BIOS (SerialNumber from the firmware's DMI tables) and Win32_Product (no Windows
// Installer products exist here, so it has no instances). Queries take the form
// "SELECT * FROM class [WHERE prop = 'v' AND prop LIKE 'p%']".
namespace System.Management
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One instance of a class, with its properties by name; a missing property reads as null.
    /// </summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                return _properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            _objects = objects.ToList();
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private readonly string _className;

        public ManagementClass(string path)
        {
            _className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(LocalMachine.Instances(_className));
        }
    }

    public class ManagementObjectSearcher
    {
        private static readonly Regex _select = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex _condition = new Regex(@"^\s*(\w+)\s*(=|LIKE)\s*'([^']*)'\s*$", RegexOptions.IgnoreCase);
        private readonly string _queryString;

        public ManagementObjectSearcher(string queryString)
        {
            _queryString = queryString;
        }

        /// <summary>
        /// Instances of the queried class that meet every condition; WQL compares strings
        /// without regard to case, and LIKE takes % and _ as wildcards.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match query = _select.Match(_queryString);
            if (!query.Success)
                throw new ArgumentException("Invalid query: " + _queryString);
            List<Func<ManagementObject, bool>> tests = new List<Func<ManagementObject, bool>>();
            if (query.Groups[2].Success)
            {
                foreach (string part in Regex.Split(query.Groups[2].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    Match condition = _condition.Match(part);
                    if (!condition.Success)
                        throw new ArgumentException("Invalid query: " + _queryString);
                    string property = condition.Groups[1].Value;
                    string pattern = condition.Groups[2].Value == "="
                        ? Regex.Escape(condition.Groups[3].Value)
                        : Regex.Escape(condition.Groups[3].Value).Replace("%", ".*").Replace("_", ".");
                    Regex match = new Regex("^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    tests.Add(o => o[property] != null && match.IsMatch(o[property].ToString()));
                }
            }
            return new ManagementObjectCollection(LocalMachine.Instances(query.Groups[1].Value).Where(o => tests.All(t => t(o))));
        }
    }

    /// <summary>
    /// Reads the instances of the supported classes from this machine.
    /// </summary>
    internal static class LocalMachine
    {
        private static readonly string[] _edxFlags =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", null, "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", null, "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe",
        };

        internal static IEnumerable<ManagementObject> Instances(string className)
        {
            switch (className.ToLowerInvariant())
            {
                case "win32_processor":
                    return new[] { Instance("ProcessorId", ProcessorId()) };
                case "win32_bios":
                    return new[] { Instance("SerialNumber", ReadFirstLine("/sys/class/dmi/id/product_serial")) };
                case "win32_product":
                    return new ManagementObject[0];
                default:
                    throw new NotSupportedException("Invalid class: " + className);
            }
        }

        private static ManagementObject Instance(string property, object value)
        {
            return new ManagementObject(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { property, value } });
        }

        private static string ReadFirstLine(string path)
        {
            try
            {
                string line = File.ReadLines(path).FirstOrDefault();
                return string.IsNullOrWhiteSpace(line) ? null : line.Trim();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The first processor's id as 16 hex digits. On x86 it is the CPUID leaf 1 EDX feature
        /// bits and EAX signature rebuilt from /proc/cpuinfo; on Arm, the main id register
        /// (MIDR) rebuilt from its fields. Null when neither is found.
        /// </summary>
        private static string ProcessorId()
        {
            Dictionary<string, string> cpu = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadLines("/proc/cpuinfo"))
                {
                    if (line.Trim().Length == 0 && cpu.Count > 0)
                        break;
                    int colon = line.IndexOf(':');
                    if (colon > 0 && !cpu.ContainsKey(line.Substring(0, colon).Trim()))
                        cpu[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            catch (Exception)
            {
                return null;
            }

            if (cpu.ContainsKey("cpu family") && cpu.ContainsKey("model") && cpu.ContainsKey("stepping"))
            {
                uint family = uint.Parse(cpu["cpu family"]);
                uint model = uint.Parse(cpu["model"]);
                uint eax = uint.Parse(cpu["stepping"]) & 0xF;
                eax |= (family < 15 ? family : 15u) << 8;
                if (family >= 15)
                    eax |= (family - 15) << 20;
                eax |= (model & 0xF) << 4;
                eax |= (model >> 4) << 16;

                string value;
                HashSet<string> flags = new HashSet<string>(cpu.TryGetValue("flags", out value) ? value.Split(' ') : new string[0]);
                uint edx = 0;
                for (int bit = 0; bit < 32; bit++)
                    if (_edxFlags[bit] != null && flags.Contains(_edxFlags[bit]))
                        edx |= 1u << bit;
                return edx.ToString("X8") + eax.ToString("X8");
            }

            if (cpu.ContainsKey("CPU implementer") && cpu.ContainsKey("CPU part"))
            {
                Func<string, uint> hex = key =>
                {
                    string text;
                    if (!cpu.TryGetValue(key, out text))
                        return 0;
                    return text.StartsWith("0x") ? Convert.ToUInt32(text.Substring(2), 16) : uint.Parse(text);
                };
                uint midr = (hex("CPU implementer") << 24) | (hex("CPU variant") << 20) | (0xFu << 16) | (hex("CPU part") << 4) | hex("CPU revision");
                return "00000000" + midr.ToString("X8");
            }
            return null;
        }
    }
}
