/*
 * Converts between integers and big-endian byte sequences inside caller-supplied arrays, and
 * between byte arrays and text. The readers and the Set writers use the same
 * most-significant-byte-first order, so a value written by SetI64 or SetU32 at an offset reads
 * back unchanged from that offset. No method checks bounds, so the array must hold every byte
 * touched from the offset on.
 */
using System;


namespace Addon
{
    public class ByteArray
    {
        //-----------------------Get-----------------------------
        public static long ByteArrayToLong(byte[] byteArray, int offset)
        {
            // Reads 8 bytes, most significant first. The shifted bytes never overlap, so adding
            // them works like OR. A first byte of 0x80 or above sets bit 63 and makes the result
            // negative.
            long i64_Temp = 0;
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 56);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 48);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 40);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 32);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 24);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 16);
            i64_Temp = i64_Temp + ((long)byteArray[offset++] << 8);
            i64_Temp = i64_Temp + byteArray[offset++];
            return i64_Temp;
        }
        //--------------------------------------------------------
        public static uint GetUInt32FromByteArray(byte[] byteArray, int offset)
        {
            // Reads 4 bytes, most significant first: 0x12,0x34,0x56,0x78 gives 0x12345678.
            uint ui32_Temp = 0;
            ui32_Temp = ui32_Temp + ((uint)byteArray[offset++] << 24);	// MSB
            ui32_Temp = ui32_Temp + ((uint)byteArray[offset++] << 16);
            ui32_Temp = ui32_Temp + ((uint)byteArray[offset++] << 8);
            ui32_Temp = ui32_Temp + (uint)(byteArray[offset++]);
            return ui32_Temp;
        }
        //-------------------------------------------------------------
        public static void SetI64(byte[] byteArray, int offset, long value)
        {
            // The mask keeps one byte after each shift, so the sign bits that an arithmetic right
            // shift brings in for a negative value never reach the stored byte.
            int addr = offset;
            byteArray[addr] = (byte)((value >> 56) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 48) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 40) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 32) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 24) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 16) & 0xff); addr++;
            byteArray[addr] = (byte)((value >> 8)  & 0xff); addr++;
            byteArray[addr] = (byte)((value)       & 0xff); addr++;
        }

        public static void SetU32(byte[] byte_array, int offset, UInt32 value)
        {
            int addr = offset;
            byte_array[addr] = (byte)((value >> 24) & 0xff); addr++;
            byte_array[addr] = (byte)((value >> 16) & 0xff); addr++;
            byte_array[addr] = (byte)((value >> 8)  & 0xff); addr++;
            byte_array[addr] = (byte)((value)       & 0xff); addr++;
        }

        public static void SetU16(byte[] byte_array, int offset, UInt16 value)
        {
            int addr = offset;
            byte_array[addr] = (byte)((value >> 8) & 0xff); addr++;
            byte_array[addr] = (byte)((value)      & 0xff); addr++;
        }

        /// <summary>
        /// Builds "0xNN" for each of cnt bytes, with commas only between entries: 0x0A then 0xFF
        /// gives "0x0A,0xFF". A cnt of 0 returns "".
        /// </summary>
        public static string ByteArrayToString(byte[] byte_data, int offset, int cnt)
        {
            string str = "";
            for (int i = 0; i < cnt; i++)
            {
                str = str + String.Format("0x{0:X02}", byte_data[offset]);
                if ((i + 1) != cnt)
                    str = str + ",";
                offset++;
            }
            return str;
        }

        //--------------------------------------------------------------------------------
        public static void ParseHexStr(byte[] byte_data, string hex_str, char split_char)
        {
            // Each token is parsed as bare hex digits such as "0A"; byte.Parse with
            // AllowHexSpecifier throws on a "0x" prefix or an empty token. Results fill byte_data
            // from index 0.
            string[] str_array = hex_str.Split(split_char);
            for (int i = str_array.Length, j = 0; j < i; j++)
            {
                byte_data[j] = byte.Parse(str_array[j], System.Globalization.NumberStyles.AllowHexSpecifier);
            }
        }


        public static void TransferStringToByte(byte[] returnByteArray , int offset , string transData)
        {
            char[] transDataChar = transData.ToCharArray();
            
            int j = offset;

            for (uint i = 0; i < transData.Length; i++)
            {
                // The cast keeps only the low 8 bits of each UTF-16 code unit. No terminator is
                // written after the last character.
                returnByteArray[j] = (byte)transDataChar[i];
                j++;
            }
        }  
    }
}
