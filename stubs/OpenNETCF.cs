// Заглушка OpenNETCF (Smart Device Framework) телефона: только то, что вызывает Form1.
// Реестр передаётся реестру Mono (Microsoft.Win32); при каждом обращении к LocalMachine
// или CurrentUser ключи стандартного телефона из phone.reg, которых в нём нет, создаются
// с их значениями, а имеющиеся ключи остаются как есть.
using System;
using System.IO;

namespace OpenNETCF
{
    public class EnvironmentEx
    {
        // Производитель и модель телефона: переменная OEMINFO, иначе MPx220
        public static string OemInfo
        {
            // Unlike OpenNETCF, which asks the device for its OEM string, this stub reads an
            // environment variable and falls back to a fixed model.
            get { return Environment.GetEnvironmentVariable("OEMINFO") ?? "Motorola MPx220"; }
        }
    }
}

namespace OpenNETCF.Net.NetworkInformation { }
namespace OpenNETCF.Drawing { }
namespace OpenNETCF.ComponentModel { }
namespace OpenNETCF.Drawing.Imaging { }
namespace OpenNETCF.IO { }
namespace OpenNETCF.Windows.Forms { }

namespace OpenNETCF.Diagnostics
{
    public class Process : System.Diagnostics.Process { }
}

namespace OpenNETCF.Win32
{
    public enum RegistryValueKind { MultiString = 7 }

    public class Registry
    {
        private static readonly string[] phone = File.ReadAllLines(Path.Combine(
            Path.GetDirectoryName(typeof(Registry).Assembly.Location), "phone.reg"));

        public static RegistryKey LocalMachine
        {
            get { return Phone(Microsoft.Win32.Registry.LocalMachine); }
        }

        public static RegistryKey CurrentUser
        {
            get { return Phone(Microsoft.Win32.Registry.CurrentUser); }
        }

        // Создать недостающие ключи телефона (REGEDIT4: строки и dword) в этом разделе
        private static RegistryKey Phone(Microsoft.Win32.RegistryKey root)
        {
            Microsoft.Win32.RegistryKey key = null;
            foreach (string line in phone)
            {
                if (line.StartsWith("["))
                {
                    string name = line.Trim('[', ']');
                    key = null;
                    if (name.StartsWith(root.Name + @"\"))
                    {
                        name = name.Substring(root.Name.Length + 1);
                        if (root.OpenSubKey(name) == null)
                            key = root.CreateSubKey(name);
                    }
                }
                else if (key != null && line.StartsWith("\""))
                {
                    int eq = line.IndexOf("\"=");
                    string value = line.Substring(eq + 2);
                    key.SetValue(line.Substring(1, eq - 1), value.StartsWith("dword:")
                        ? (object)Convert.ToInt32(value.Substring(6), 16)
                        : value.Trim('"').Replace(@"\\", @"\"));
                }
            }
            return new RegistryKey(root);
        }
    }

    public class RegistryKey
    {
        private readonly Microsoft.Win32.RegistryKey key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            this.key = key;
        }

        public RegistryKey OpenSubKey(string name, bool writable)
        {
            Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(name, writable);
            return subKey == null ? null : new RegistryKey(subKey);
        }

        public RegistryKey CreateSubKey(string name, bool writable)
        {
            return new RegistryKey(key.CreateSubKey(name));
        }

        public object GetValue(string name)
        {
            return key.GetValue(name);
        }

        public object GetValue(string name, object defaultValue)
        {
            return key.GetValue(name, defaultValue);
        }

        public void SetValue(string name, object value)
        {
            key.SetValue(name, value);
        }

        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            key.SetValue(name, value, (Microsoft.Win32.RegistryValueKind)valueKind);
        }

        // Удаление отсутствующего значения: ArgumentException, кроме throwOnMissingValue = false
        public void DeleteValue(string name)
        {
            key.DeleteValue(name);
        }

        public void DeleteValue(string name, bool throwOnMissingValue)
        {
            key.DeleteValue(name, throwOnMissingValue);
        }
    }
}
