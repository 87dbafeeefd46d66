/*
 * Reads and writes values in an INI file through the Windows profile-string calls, and turns the
 * text into booleans, bytes, 32-bit integers and comma-separated lists. Every getter reads through
 * GetString. The numeric getters treat a trailing lowercase "h" as a hexadecimal marker, so "1Fh"
 * and "31" both give 31.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Addon
{
    public class IniFileReader
    {
        /// <summary>
        /// File handed unchanged to both Windows calls on every read and write.
        /// </summary>
        public string path;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFileReader(string INIPath)
        {
            path = INIPath;
        }

        public void SetString(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }

        public string GetString(string Section, string Key)
        {
            // The 255-character buffer caps a value's length. A missing section or key returns the
            // empty default, which the getters below treat as "not set".
            StringBuilder buffer = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", buffer, 255, path);
            return buffer.ToString();
        }

        public bool GetBool(string Section, string Key)
        {
            string value = GetString(Section, Key);
            // Only these four exact spellings count as true. "yes", "tRUE", a value with spaces
            // and a missing key all give false.
            return value == "1" || value == "true" || value == "TRUE" || value == "True";
        }

        public byte GetUInt8(string Section, string Key)
        {
            string value = GetString(Section, Key);
            // "FFh" drops the h and parses FF as 255. An uppercase "FFH" takes the decimal path
            // and fails to parse.
            if (value.EndsWith("h"))
            {
                return byte.Parse(value.Substring(0, value.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            // A missing key gives 0. Non-numeric text, or a number above 255, makes byte.Parse
            // throw.
            return value != "" ? byte.Parse(value) : (byte)0;
        }

        public uint GetUInt32(string Section, string Key)
        {
            return GetUInt32(Section, Key, 0);
        }

        public uint GetUInt32(string Section, string Key, uint DefaultValue)
        {
            string value = GetString(Section, Key);
            if (value.EndsWith("h"))
            {
                return uint.Parse(value.Substring(0, value.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            // Only an empty value falls back to DefaultValue. The two-argument overload passes 0.
            return value != "" ? uint.Parse(value) : DefaultValue;
        }

        public uint[] GetUInt32Array(string Section, string Key)
        {
            uint[] result = null;
            string value = GetString(Section, Key);
            if (value != "")
            {
                // Items are split on commas without trimming, so "10,,1Ah" gives {10, 0, 26}. A
                // missing key returns null rather than an empty array.
                string[] items = value.Split(',');
                result = new uint[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    if (item.EndsWith("h"))
                    {
                        result[i] = uint.Parse(item.Substring(0, item.Length - 1), NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        result[i] = item != "" ? uint.Parse(item) : 0;
                    }
                }
            }
            return result;
        }

        public byte[] GetUInt8Array(string Section, string Key)
        {
            byte[] result = null;
            string value = GetString(Section, Key);
            if (value != "")
            {
                // Parses like GetUInt32Array, but each item must fit in a byte. For example,
                // "7Fh,200" gives {127, 200}.
                string[] items = value.Split(',');
                result = new byte[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    if (item.EndsWith("h"))
                    {
                        result[i] = byte.Parse(item.Substring(0, item.Length - 1), NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        result[i] = item != "" ? byte.Parse(item) : (byte)0;
                    }
                }
            }
            return result;
        }

        public int GetInt32(string Section, string Key)
        {
            string value = GetString(Section, Key);
            if (value.EndsWith("h"))
            {
                return int.Parse(value.Substring(0, value.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            // A missing key gives -1, the same result as a stored "-1" or "FFFFFFFFh".
            return value != "" ? int.Parse(value) : -1;
        }
    }
}
