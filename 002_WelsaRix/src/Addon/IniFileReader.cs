/*
 * Reads and writes values in a Windows INI file through the kernel32 private-profile functions,
 * and every call uses the path held in the instance. GetString is the basic read: a missing key
 * comes back as an empty string. The typed getters parse that text, treating a trailing "h" as a
 * hex marker and an empty value as a default that each method picks for itself. The array getters
 * split the text on commas and parse each piece the same way.
 */
#pragma warning disable 1591
using System;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;


namespace Addon
{
    public class IniFileReader
    {
        /// <summary>
        /// Every read and write uses this path. It is public, so changing it sends later calls to
        /// another file.
        /// </summary>
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFileReader(string INIPath)
        {
            path = INIPath;
        }


        public void SetString(string Section, string Key, string Value)
        {
            // The API's return value is dropped, so a failed write goes unnoticed here.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string GetString(string Section, string Key)
        {
            // The 255-character buffer caps what can be read, and the API truncates longer values
            // to fit it. The "" default makes a missing key look the same as an empty value.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }

        public bool GetBool(string Section, string Key)
        {
            bool rtn;
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            string str = temp.ToString();
            // Only "1" and these exact spellings of true count as true. Values such as "yes",
            // "tRue", padded text or a missing key all give false.
            if (str == "1")
            {
                rtn = true;
            }
            else if (str == "true")
            {
                rtn = true;
            }
            else if (str == "TRUE")
            {
                rtn = true;
            }
            else if (str == "True")
            {
                rtn = true;
            }
            else
            {
                rtn = false;
            }
            return rtn;
        }
        public byte GetUInt8(string Section, string Key)
        {
            byte rtn = 0;
            string str;
            str = GetString(Section, Key);
            // A trailing "h" selects hex, so "1Fh" parses "1F" and gives 31. A decimal value
            // outside 0–255 makes Convert.ToByte throw.
            if (str.EndsWith("h"))
            {
                rtn = byte.Parse(str.Substring(0, str.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            else
            {
                if (str != "")
                    rtn = Convert.ToByte(str);
                else
                    rtn = 0;
            }

            return rtn;
        }

        public UInt32 GetUInt32(string Section, string Key)
        {
            return this.GetUInt32(Section, Key, 0);
        }

        /// <summary>
        /// An empty or missing value gives DefaultValue, and the two-argument overload passes 0.
        /// </summary>
        public UInt32 GetUInt32(string Section, string Key, UInt32 DefaultValue)
        {
            UInt32 rtn = 0;
            string str;
            str = GetString(Section, Key);
            if (str.EndsWith("h"))
            {
                rtn = UInt32.Parse(str.Substring(0, str.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            else
            {
                if (str != "")
                {
                    rtn = Convert.ToUInt32(str);
                }
                else
                    rtn = DefaultValue; ;
            }
            return rtn;
        }

        public UInt32[] GetUInt32Array(string Section, string Key)
        {
            // A missing key gives null, not an empty array. Callers must check for null before
            // using Length.
            UInt32[] rtn = null;
            string str;
            str = GetString(Section, Key);
            if (str != "")
            {
                string[] temp = str.Split(',');
                rtn = new UInt32[temp.Length];
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i].EndsWith("h"))
                    {
                        rtn[i] = UInt32.Parse(temp[i].Substring(0, temp[i].Length - 1), NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        // An empty piece between commas becomes 0, so "10h,,5" gives {16, 0, 5}.
                        if (temp[i] != "")
                        {
                            rtn[i] = Convert.ToUInt32(temp[i]);
                        }
                        else
                            rtn[i] = 0;
                    }
                }
            }
            return rtn;
        }
        public byte[] GetUInt8Array(string Section, string Key)
        {
            // Same rules as GetUInt32Array: null on a missing key, "h" for hex, and 0 for an empty
            // piece.
            byte[] rtn=null;
            string str;
            str = GetString(Section, Key);
            if (str != "")
            {
                string[] temp = str.Split(',');
                rtn = new byte[temp.Length];
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i].EndsWith("h"))
                    {
                        rtn[i] = byte.Parse(temp[i].Substring(0, temp[i].Length - 1), NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        if (temp[i] != "")
                        {
                            rtn[i] = Convert.ToByte(temp[i]);
                        }
                        else
                            rtn[i] = 0;
                    }
                }
            }
                return rtn;
        }
        public int GetInt32(string Section, string Key)
        {
            int rtn = 0;
            string str;
            str = GetString(Section, Key);
            if (str.EndsWith("h"))
            {
                // The hex form is read as raw 32-bit bits, so "FFFFFFFFh" gives -1.
                rtn = int.Parse(str.Substring(0, str.Length - 1), NumberStyles.AllowHexSpecifier);
            }
            else
            {
                if (str != "")
                    rtn = Convert.ToInt32(str);
                else
                    rtn = -1;
            }

            return rtn;
        }

    }
}
#pragma warning restore 1591
