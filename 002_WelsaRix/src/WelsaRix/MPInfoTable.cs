using System;
using System.Collections.Generic;

namespace WelsaRix
{
   /// <summary>
   /// Builds the NAND configuration and MP information tables from NFCFG, MPParameters and the UI
   /// settings and hands them to GalnotoIO. NFCFG, MPParameters and GalnotoIO must all be set
   /// before either Send method is called, because neither method checks them for null.
   /// </summary>
   public class MPInfoTable
    {
        public DeviceIO.GalnotoIO GalnotoIO = null;
        public NandFlashDB.NandFlashCfg NFCFG = null;
        public MPParameter MPParameters = null;

        public string serialNumberFinal;

        ulong _serialNumberOffset;
        public ulong serialNumberOffset
        {
            get { return _serialNumberOffset; }
            set { _serialNumberOffset = value; }
        }

        public MPInfoTable()
        {

        }

        /// <summary>
        /// Fills a 512-byte NAND configuration block and sends it. Each field is written at its
        /// device address minus 0x600, so the field at 0x610 lands at buffer index 0x10. The
        /// highest field sits at 0x77A, which maps to index 0x17A, well inside the 512 bytes.
        /// </summary>
        public bool SendNFConfig()
        {
            byte[] data = new byte[512];
            int index = 0x600;
            const int offset = 0x600;
            bool flag = true;

            // A new byte array is already zeroed, so this clear only restates that every field not
            // written below is sent as zero.
            Array.Clear(data, 0, data.Length);
            //----------------------------------------------          
            index = 0x600 - offset;
            // The whole id array is copied. It must be at most 16 bytes, or it would run into the
            // capacity field at index 0x10.
            Array.Copy(NFCFG.id, 0, data, index, NFCFG.id.Length);
            //--------------------------------------
            index = 0x610 - offset;
            Addon.ByteArray.SetU16(data, index, NFCFG.capacity);
            //----------------------------------------------
            index = 0x612 - offset;
            Addon.ByteArray.SetU16(data, index, NFCFG.ceCount);
            //----------------------------------------------
            index = 0x614 - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.phyPlaneCountPerDie);
            //----------------------------------------------
            index = 0x616 - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.dieCountPerCE);
            //----------------------------------------------
            index = 0x618 - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.blkNumPerDie);
            //----------------------------------------------
            index = 0x61A - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.raBlkOffset);
            //----------------------------------------------
            index = 0x61C - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.slcPageNumPerBlk);
            //----------------------------------------------
            index = 0x61E - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.normalPageNumPerBlk);
            //----------------------------------------------
            index = 0x620 - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.eccCtrl);
            //----------------------------------------------
            index = 0x622 - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.eccBitErrThr);
            //----------------------------------------------
            index = 0x624 - offset;
            // A recognised clock string from the UI overrides NFCFG, and each is mapped to a code
            // from 0 to 6. Any other string, including an empty one, falls back to
            // NFCFG.nfIOClock.
            switch (UISetting.ManufactureOption.nfIOClock)
            {
                case "6": Addon.ByteArray.SetU16(data, index, 0x0); break;
                case "12": Addon.ByteArray.SetU16(data, index, 0x1); break;
                case "20": Addon.ByteArray.SetU16(data, index, 0x2); break;
                case "24": Addon.ByteArray.SetU16(data, index, 0x3); break;
                case "30": Addon.ByteArray.SetU16(data, index, 0x4); break;
                case "40": Addon.ByteArray.SetU16(data, index, 0x5); break;
                case "48": Addon.ByteArray.SetU16(data, index, 0x6); break;
                default: Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.nfIOClock); break;
            }
            //--------------------------------------
            index = 0x626 - offset;
            if (NFCFG.enhanceDataOut)
                Addon.ByteArray.SetU16(data, index, 0x0001);
            else
                Addon.ByteArray.SetU16(data, index, 0x0000);
            //----------------------------------------------
            index = 0x628 - offset;
            Addon.ByteArray.SetU16(data, index, NFCFG.scramble);
            //----------------------------------------------
            index = 0x62A - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.pageSize);
            //----------------------------------------------
            index = 0x62C - offset;
            Addon.ByteArray.SetU16(data, index, (ushort)NFCFG.spareSize);
            //----------------------------------------------
            index = 0x62E - offset;
            // This is the same raBlkOffset that is also written as a 16-bit value at 0x61A. Here
            // only its single byte is stored.
            data[index] = NFCFG.raBlkOffset;

            //----------------------------------------------
            index = 0x62F - offset;
            // Convert.ToByte throws OverflowException if planeMask is outside 0 to 255, or if it
            // is a string that is not a number.
            data[index] = Convert.ToByte(NFCFG.planeMask);
            //----------------------------------------------
            index = 0x630 - offset;
            data[index] = (byte)UISetting.ManufactureOption.speedModeIdx;
            //----------------------------------------------
            index = 0x776 - offset;
            data[index] = UISetting.ManufactureOption.nfIODriving;

            // Scramble types other than 0, 1 and 2 write nothing, so the byte at 0x777 stays 0,
            // the same as Scramble Off. Type 2 sets 0x03, which is the type 1 bit plus a cipher
            // bit.
            if (UISetting.ManufactureOption.scrambleType == 0)         // Scramble Off
                data[0x777 - offset] = 0x00;
            else if (UISetting.ManufactureOption.scrambleType == 1)    // Scramble is NOT using Cipher
                data[0x777 - offset] = 0x01;
            else if (UISetting.ManufactureOption.scrambleType == 2)    // Scramble is using Cipher
                data[0x777 - offset] = 0x03;

            index = 0x778 - offset;
            Addon.ByteArray.SetU16(data, index, UISetting.ManufactureOption.bbtScramble);
            index = 0x77A - offset;
            Addon.ByteArray.SetU16(data, index, UISetting.ManufactureOption.idepScramble);


            //----------------------------------------------
            flag &= GalnotoIO.CommonFlow_SendNFConfig(data);
            return flag;
        }

        /// <summary>
        /// Builds the 2560-byte MP information table, which is 1024 + 768 + 512 + 256 bytes. It
        /// holds boot block indexes and ECU data, the USB descriptors in the 0x200 to 0x47A range,
        /// and MP version, date and flash identity data from 0x800 on. domainIdx is stored at
        /// 0x81A.
        /// </summary>
        public bool SendMPInfoTable(byte domainIdx)
        {
            byte[] data = new byte[1024 + 768 + 512 + 256];
            byte[] dataBuffer = null;
            int index;
            bool flag = true;
            Array.Clear(data, 0, data.Length);
            //----------------------------------------------
            index = 0x10D;
            // These are 16-bit fields at odd offsets (0x10D and 0x115), so they are not word
            // aligned. The cast to ushort silently drops any high bits of the block index.
            Addon.ByteArray.SetU16(data, index, (ushort)MPParameters.mpBootBlkConfig.GetBBTBlkIdx(0));
            //----------------------------------------------
            index = 0x115;
            Addon.ByteArray.SetU16(data, index, (ushort)MPParameters.mpBootBlkConfig.GetInkDieExtBlkIdx(0));
            //----------------------------------------------
            index = 0x13d;
            data[index] = MPParameters.GetNumberOfECU(0);
            //----------------------------------------------
            index = 0x13e;
            data[index] = MPParameters.GetNumberOfECU(1);
            //----------------------------------------------
            index = 0x13f;
            data[index] = MPParameters.GetNumberOfECU(2);
            //----------------------------------------------    
            index = 0x140;
            data[index] = MPParameters.GetNumberOfECU(3);
            //----------------------------------------------
            index = 0x141;
            // ecuMap must hold at least 4 entries, or these reads throw IndexOutOfRangeException.
            data[index] = MPParameters.InkDieExtPages.ecuMap[0];
            //----------------------------------------------
            index = 0x142;
            data[index] = MPParameters.InkDieExtPages.ecuMap[1];
            //----------------------------------------------
            index = 0x143;
            data[index] = MPParameters.InkDieExtPages.ecuMap[2];
            //----------------------------------------------
            index = 0x144;
            data[index] = MPParameters.InkDieExtPages.ecuMap[3];

            //------------------USB------------------------------------
            //----------------------------------------------
            dataBuffer = null;
            // Each USB block has a fixed slot 0x64 (100) bytes wide: 0x200, 0x264, 0x2C8, 0x32C
            // and 0x390. The product string is 48 bytes and the inquiry data is 24 bytes, so both
            // fit. The serial string is only bounded by serialNumberLength*2+2, so a length above
            // 49 would spill into the next slot.
            index = 0x200;
            GetUsbDeviceDescriptor(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);
            //----------------------------------------------
            dataBuffer = null;
            index = 0x264;
            GetUsbProductString(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);
            //----------------------------------------------
            dataBuffer = null;
            index = 0x2C8;
            GetUsbSerialNumberString(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);
            //----------------------------------------------
            dataBuffer = null;
            index = 0x32C;
            GetUsbManufactorerString(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);
            //----------------------------------------------
            dataBuffer = null;
            index = 0x390;
            GetUsbInquiryData(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);

            //----------------------------------------------            
            dataBuffer = null;
            // The 2-byte block at 0x3F4 ends exactly where the 32-bit capacity at 0x3F6 begins.
            index = 0x3F4;
            GetUsbOtherString(ref dataBuffer);
            Array.Copy(dataBuffer, 0, data, index, dataBuffer.Length);



            //----------------------------------------------
            index = 0x3F6;
            // The capacity takes 4 bytes, from 0x3F6 through 0x3F9, which is why the config
            // descriptor starts at 0x3FA.
            Addon.ByteArray.SetU32(data, index, MPParameters.FTLParameters.usbNormalAreaCapacity);
            //----------------------------------------------
            index = 0x3FA;
            GetUSBConfigDescriptor(ref dataBuffer);
            // Only the first 0x80 (128) bytes of the 1024-byte buffer are copied, which covers all
            // four 32-byte configuration sets. 0x3FA + 0x80 = 0x47A is the next field.
            Array.Copy(dataBuffer, 0, data, index, 0x80);
            //----------------------------------------------

            index = 0x47a;
            // 1 is sent only for manufactory mode 1; every other mode sends 0.
            if (UISetting.ManufactureOption.manufactoryModeIdx == 1)
            {
                data[index] = 0x1;
            }
            else
            {
                data[index] = 0x0;
            }

            //------------------MP------------------------------------
            //-------------------------------------------------------
            //-------------------------------------------------------
            index = 0x800;
            data[index] = NFCFG.domainCount;
            //-------------------------------------------------------
            index = index + 1;
            data[index] = 0x0;
            //-------------------------------------------------------
            index = index + 2;
            data[index] = CommonSetting.CommonSetting.MP_MAIN_VERSION;
            //-------------------------------------------------------
            index = index + 1;
            // Convert.ToByte throws if the high part of MP_MAIN_SUB_VERSION (after >> 8) is above
            // 255.
            data[index] = Convert.ToByte((CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION >> 8));
            //-------------------------------------------------------
            index = index + 1;
            data[index] = Convert.ToByte(CommonSetting.CommonSetting.MP_MAIN_SUB_VERSION);
            //-------------------------------------------------------
            //-------------------------------------------------------
            //-------------------------------------------------------
            string year = System.DateTime.Now.ToString("yyyy");
            // year[0] and year[1] are chars formatted as text, which joins the two leading digits
            // into a string such as "20" for Convert.ToByte.
            string year_str = String.Format("{0:d}{1:d}", year[0], year[1]);
            index = index + 1;
            data[index] = Convert.ToByte(year_str);//year_str
            //-------------------------------------------------------
            index = index + 1;
            data[index] = Convert.ToByte(System.DateTime.Now.ToString("yy"));
            //-------------------------------------------------------
            index = index + 1;
            data[index] = Convert.ToByte(System.DateTime.Now.ToString("MM"));
            //-------------------------------------------------------
            index = index + 1;
            data[index] = Convert.ToByte(System.DateTime.Now.ToString("dd"));
            //-------------------------------------------------------
            //-------------------------------------------------------
            //-------------------------------------------------------
            //-------------------------------------------------------
            switch (NFCFG.vendor)
            {
                case "Sandisk": data[index = index + 1] = 0x00; break;
                case "Toshiba": data[index = index + 1] = 0x01; break;
                case "Intel": data[index = index + 1] = 0x02; break;
                case "Micron": data[index = index + 1] = 0x03; break;
                case "Samsung": data[index = index + 1] = 0x04; break;
                case "Hynix": data[index = index + 1] = 0x05; break;
                default: data[index = index + 1] = 0x99; break;
            }
            //-------------------------------------------------------
            switch (NFCFG.type)
            {
                case "SLC": data[index = index + 1] = 0x00; break;
                case "MLC": data[index = index + 1] = 0x01; break;
                case "TLC": data[index = index + 1] = 0x02; break;
                default: data[index = index + 1] = 0x03; break;
            }
            //-------------------------------------------------------
            index = index + 1;
            data[index] = NFCFG.id[0];

            index = index + 1; ;
            data[index] = NFCFG.id[1];

            index = index + 1; ;
            data[index] = NFCFG.id[2];

            index = index + 1; ;
            data[index] = NFCFG.id[3];

            index = index + 1; ;
            data[index] = NFCFG.id[4];

            index = index + 1; ;
            data[index] = NFCFG.id[5];

            index = index + 1; ;
            data[index] = NFCFG.id[6];
            //-------------------------------------------------------

            data[0x818] = (byte)(CommonSetting.CommonSetting.MP_VER_INTERN >> 8);
            data[0x818 + 1] = (byte)(CommonSetting.CommonSetting.MP_VER_INTERN & 0xFF);
            data[0x818 + 2] = domainIdx;
            data[0x818 + 3] = CommonSetting.CommonSetting.MP_MAIN_SUB_LAST_VERSION;
            // The table block index is written as two bytes, high byte first. This is the opposite
            // byte order from the SetU16 fields in this class.
            data[0x818 + 0x04] = (byte)(MPParameters.manufactureClass.GetTableBlkIdx() >> 8);
            data[0x818 + 0x05] = (byte)(MPParameters.manufactureClass.GetTableBlkIdx() & 0xFF);//Table Blk
            int indx = 0x06;
            // The valid-page list starts at 0x81E. With more than 5 entries it overwrites
            // raBlkOffset at 0x823, and from 6 entries on it is itself overwritten by the write
            // that follows.
            List<byte> table = MPParameters.manufactureClass.GettableDestValidPageList();
            for (int i = 0; i < table.Count; i++)
            {
                data[0x818 + (indx++)] = table[i];
            }
            data[0x818 + 0x0B] = NFCFG.raBlkOffset;
            //===============================================

            flag &= GalnotoIO.CommonFlow_SendMpInfo(data);
            return flag;
        }



        /// <summary>
        /// Returns the 18-byte device descriptor. VID and PID are patched in afterwards, low byte
        /// first, as USB requires. Convert.ToByte cannot overflow here because each value is masked
        /// to 0xFF first.
        /// </summary>
        public void GetUsbDeviceDescriptor(ref byte[] dataBuffer)
        {
            dataBuffer = new byte[]
             {
                0x12,//bLength: 1 bytes: Size of Descriptor.= 18 bytes
                0x01,//bDescriptorType: 1 bytes. Device Descriptor type
                0x00, 0x02,//bcdUSB. 2 bytes. USB2.0
                0x00,//bDeviceClass: 1 bytes. Class codes are assigned by the USB
                0x00, //bDeviceSubClass: 1 bytes. SubClass codes are assigned by the USB
                0x00, //bDeviceProtocol: 1 bytes. Protocol codes are assigned by the USB
                0x40, //bMaxPacketSize0: 1 bytes. Endpoint 0 Max Packet Size: valid sizes are 8,16,32,64.
                0x00, 0x00,//idVendor: 2 bytes. 
                0x00, 0x00,//idProduct: 2bytes. 
                0x00, 0x01, //bcdDevice: 2 bytes. Device release number in binary coded decimal
                0x01, //iManufacturer: 1 bytes. index of string descriptor describing the manufacturer 
                0x02,//iProduct: 1 bytes. Index string descriptor describing product 
                0x03, //iSerialNumber: 1 bytes. Index string descriptor describing device's serial number 
                0x01, //bNumConfigurations: 1 bytes.Number of possible configurations
            };
            dataBuffer[8] = Convert.ToByte(UISetting.USBOption.VID & 0xff);
            dataBuffer[9] = Convert.ToByte((UISetting.USBOption.VID >> 8) & 0xff);
            dataBuffer[10] = Convert.ToByte(UISetting.USBOption.PID & 0xff);
            dataBuffer[11] = Convert.ToByte((UISetting.USBOption.PID >> 8) & 0xff);

        }
        /// <summary>
        /// The 34-byte string descriptor holds 16 UTF-16LE characters. Spaces pad it to its full
        /// length, and names longer than 16 characters are cut off. Each char is cast to a byte, so
        /// characters outside 0 to 255 lose their high bits.
        /// </summary>
        public void GetUsbManufactorerString(ref byte[] dataBuffer)
        {
            dataBuffer = new byte[34];

            int indx;
            dataBuffer[0] = 0x22;//bLength: The size of the descriptor is 34 bytes. It is required to send 17 characters with 2Byte in length
            dataBuffer[1] = 0x03;//bDescriptorType: The constant value for a string descriptor is 0x3.

            int index = 2;
            for (indx = 0; indx < 16; indx++)
            {
                dataBuffer[index] = 0x20;
                index += 1;
                dataBuffer[index] = 0x00;
                index += 1;
            }
            

            index = 2;
            for (indx = 0; indx < UISetting.USBOption.descManufactoryName.Length; indx++)
            {
                if (indx < 16)
                {
                    dataBuffer[index] = (byte)UISetting.USBOption.descManufactoryName[indx];
                    index += 1;
                    dataBuffer[index] = 0x00;
                    index += 1;
                }

            }

        }
        public void GetUsbProductString(ref byte[] dataBuffer)
        {
            // The 48-byte descriptor has room for 23 characters (2 + 23*2), padded with spaces and
            // cut off beyond 23.
            dataBuffer = new byte[48];

            int indx;
            dataBuffer[0] = 0x30;//bLength: The size of the descriptor is 48 bytes. It is required to send 23 characters with 2Byte in length
            dataBuffer[1] = 0x03;//bDescriptorType: The constant value for a string descriptor is 0x3.


            int index = 2;
            for (indx = 0; indx < 23; indx++)
            {
                dataBuffer[index] = 0x20;
                index += 1;
                dataBuffer[index] = 0x00;
                index += 1;
            }
            


            index = 2;
            for (indx = 0; indx < UISetting.USBOption.descProductName.Length; indx++)
            {
                if (indx < 23)
                {
                    dataBuffer[index] = (byte)UISetting.USBOption.descProductName[indx];
                    index += 1;
                    dataBuffer[index] = 0x00;
                    index += 1;
                }

            }

        }
        /// <summary>
        /// The descriptor length follows serialNumberLength and not the length of
        /// serialNumberFinal. A shorter serial leaves zero characters at the end, and a longer one
        /// is cut off by the break checks. bLength is a single byte, so lengths above 126 wrap
        /// around. serialNumberFinal must be set before this call, and InputRandomSerialNumber
        /// requires serialNumberMask to be non-null.
        /// </summary>
        public void GetUsbSerialNumberString(ref byte[] dataBuffer)
        {
            int iICV_SerialNumberLength = UISetting.USBOption.serialNumberLength;
            int jndx = 0;
            char[] InputRandomSerialNumber = new char[UISetting.USBOption.serialNumberMask.Length];
            int index = 0;
            dataBuffer = new byte[iICV_SerialNumberLength * 2 + 2];

            dataBuffer[0] = (byte)dataBuffer.Length; //byte size = iICV_SerialNumberLength*2+2 bytes length + bDescriptorType

            dataBuffer[1] = 0x03;//bDescriptorType: The constant value for a string descriptor is 0x3.

            //------------------------------------------------------------------------
            index = 0x02;

            for (jndx = 0; jndx < this.serialNumberFinal.Length; jndx++)
            {
                dataBuffer[index] = (byte)this.serialNumberFinal[jndx];
                index++;
                if (index >= dataBuffer.Length)
                    break;
                dataBuffer[index] = 0x00;
                index++;
                if (index >= dataBuffer.Length)
                    break;
            }
            

        }
        /// <summary>
        /// Builds 24 bytes of inquiry data: the vendor name in bytes 0 to 7 and the product name in
        /// bytes 8 to 23, both cut to fit. Short names are padded with zero bytes, not spaces.
        /// </summary>
        public void GetUsbInquiryData(ref byte[] dataBuffer)
        {
            dataBuffer = new byte[24];
            int indx;
            for (indx = 0; indx < UISetting.USBOption.inquiryVendorName.Length; indx++)
            {
                if (indx < 8)
                    dataBuffer[indx] = (byte)UISetting.USBOption.inquiryVendorName[indx];
                else
                    break;
            }

            for (indx = 0; indx < UISetting.USBOption.inquiryProductName.Length; indx++)
            {
                if (indx < 16)
                    dataBuffer[indx + 8] = (byte)UISetting.USBOption.inquiryProductName[indx];
                else
                    break;
            }

        }
        public void GetUsbOtherString(ref byte[] dataBuffer)
        {
            //---------------------------------------------------------
            dataBuffer = new byte[2];
            dataBuffer[0] = 0x1;//HID descriptor report length
            dataBuffer[1] = 0x1;//RSVD0

        }

        /// <summary>
        /// Builds four 32-byte configuration sets inside a 1024-byte buffer. Only the first 128
        /// bytes are used. bMaxPower is in 2 mA units, so indexes 0 to 4 give 100, 200, 300, 400
        /// and 500 mA. Any other index falls back to 300 mA.
        /// </summary>
        public void GetUSBConfigDescriptor(ref byte[] bytes_Buffer)
        {
            byte Max_power = 0x00;
            bytes_Buffer = new byte[1024];
            switch (UISetting.USBOption.inquiryMaxPower)
            {
                case 0: Max_power = 0x32; break;
                case 1: Max_power = 0x64; break;
                case 2: Max_power = 0x96; break;
                case 3: Max_power = 0xC8; break;
                case 4: Max_power = 0xFA; break;
                default: Max_power = 0x96; break;
            }


            bytes_Buffer[0] = 0x09;//bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[1] = 0x02;//bDescriptorType: 1 bytes. Configuration Descriptor type
            bytes_Buffer[2] = 0x20;//wTotalLength: 2 bytes. Total length in bytes of data returned,32 bytes
            bytes_Buffer[3] = 0x00;//wTotalLength: 2 bytes.  Total length in bytes of data returned,32 bytes
            bytes_Buffer[4] = 0x01;//bNumInterfaces:  1 bytes.  Number of Interfaces
            bytes_Buffer[5] = 0x01;//bConfigurationValue:  1 bytes.  Value to use as an argument to the  Set Configuration() request to select this configuration
            bytes_Buffer[6] = 0x00;//iConfiguration: 1 bytes.  Index of String Descriptor describing this configuration
            bytes_Buffer[7] = 0x80;//bmAttributes:  1 bytes.  refer to following description
            bytes_Buffer[8] = Max_power;//bMaxPower: 1 bytes.  Maximum Power Consumption in 2mA units



            bytes_Buffer[9] = 0x09; //bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[10] = 0x04;//bDescriptorType: 1 bytes. Interface Descriptor type, constant value 4
            bytes_Buffer[11] = 0x00;//bInterfaceNumber: 1 bytes. Number of interface
            bytes_Buffer[12] = 0x00;//bAlternateSetting: 1 bytes. Value used to select an alternate setting for the interface
            bytes_Buffer[13] = 0x02;//bNumEndpoints: 1 bytes. Number of endpoints used for this interface excluding endpoint 0
            bytes_Buffer[14] = 0x08;//bInterfaceClass: 1 bytes. Class code as assigned by the USB
            bytes_Buffer[15] = 0x06;//bInterfaceSubClass: 1 bytes. Subclass code as assigned by the USB
            bytes_Buffer[16] = 0x50;//bInterfaceProtocol: 1 bytes. Protocol code as assigned by the USB
            bytes_Buffer[17] = 0x00;//iInterface: 1 bytes. 



            bytes_Buffer[18] = 0x07;//bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[19] = 0x05;//bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[20] = 0x81;//bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[21] = 0x02;//bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[22] = 0x00;// iServer bits:  bit encoded maximum packet size the endpoint is capable of sending or receiving as part of  normal operation
            bytes_Buffer[23] = 0x02;// server bits 

            // This pad byte makes each endpoint descriptor 8 bytes wide, so every set stays 32
            // bytes and lines up with the wTotalLength of 0x20 written above.
            bytes_Buffer[24] = 0x00;
            bytes_Buffer[25] = 0x07; //bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[26] = 0x05; //bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[27] = 0x02; //bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[28] = 0x02; //bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[29] = 0x00; // iServer bits: bit encoded maximum packet size the endpoint is capable of sending or receiving as part of normal operation
            bytes_Buffer[30] = 0x02; // server bits 
            bytes_Buffer[31] = 0x00;

            //---------------------------------------------
            bytes_Buffer[32] = 0x09;//bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[33] = 0x02;//bDescriptorType: 1 bytes. Configuration Descriptor type
            bytes_Buffer[34] = 0x20;//wTotalLength: 2 bytes. Total length in bytes of data returned,32 bytes
            bytes_Buffer[35] = 0x00;//wTotalLength: 2 bytes.  Total length in bytes of data returned,32 bytes
            bytes_Buffer[36] = 0x01;//bNumInterfaces:  1 bytes.  Number of Interfaces
            bytes_Buffer[37] = 0x01;//bConfigurationValue:  1 bytes.  Value to use as an argument to the  Set Configuration() request to select this configuration
            bytes_Buffer[38] = 0x00;//iConfiguration: 1 bytes.  Index of String Descriptor describing this configuration
            bytes_Buffer[39] = 0x80;//bmAttributes:  1 bytes.  refer to following description
            bytes_Buffer[40] = Max_power;//bMaxPower: 1 bytes.  Maximum Power Consumption in 2mA units

            bytes_Buffer[41] = 0x09; //bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[42] = 0x04;//bDescriptorType: 1 bytes. Interface Descriptor type, constant value 4
            bytes_Buffer[43] = 0x00;//bInterfaceNumber: 1 bytes. Number of interface
            bytes_Buffer[44] = 0x00;//bAlternateSetting: 1 bytes. Value used to select an alternate setting for the interface
            bytes_Buffer[45] = 0x02;//bNumEndpoints: 1 bytes. Number of endpoints used for this interface excluding endpoint 0
            bytes_Buffer[46] = 0x08;//bInterfaceClass: 1 bytes. Class code as assigned by the USB
            bytes_Buffer[47] = 0x06;//bInterfaceSubClass: 1 bytes. Subclass code as assigned by the USB
            bytes_Buffer[48] = 0x50;//bInterfaceProtocol: 1 bytes. Protocol code as assigned by the USB
            bytes_Buffer[49] = 0x00;//iInterface: 1 bytes. 



            bytes_Buffer[50] = 0x07;//bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[51] = 0x05;//bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[52] = 0x81;//bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[53] = 0x02;//bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            // Within each set, the max packet size field is either 0x0040 (64 bytes) or 0x0200
            // (512 bytes), stored low byte first.
            bytes_Buffer[54] = 0x40;// iServer bits:  bit encoded maximum packet size the endpoint is capable of sending or receiving as part of  normal operation
            bytes_Buffer[55] = 0x00;// server bits 

            bytes_Buffer[56] = 0x00;
            bytes_Buffer[57] = 0x07; //bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[58] = 0x05; //bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[59] = 0x02; //bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[60] = 0x02; //bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[61] = 0x40; // iServer bits: bit encoded maximum packet size the endpoint is capable of sending or receiving as part of normal operation
            bytes_Buffer[62] = 0x00; // server bits 
            bytes_Buffer[63] = 0x00;


            //---------------------------------------------

            bytes_Buffer[64] = 0x09;//bLength: 1 bytes: Size of Descriptor.= 9 bytes
            // Sets 3 and 4 use descriptor type 7, Other Speed Configuration. The packet sizes
            // swap: 64 bytes in the first of these sets and 512 bytes in the second.
            bytes_Buffer[65] = 0x07;//bDescriptorType: 1 bytes. Other Speed Configuration Descriptor type
            bytes_Buffer[66] = 0x20;//wTotalLength: 2 bytes. Total length in bytes of data returned,32 bytes
            bytes_Buffer[67] = 0x00;//wTotalLength: 2 bytes.  Total length in bytes of data returned,32 bytes
            bytes_Buffer[68] = 0x01;//bNumInterfaces:  1 bytes.  Number of Interfaces
            bytes_Buffer[69] = 0x01;//bConfigurationValue:  1 bytes.  Value to use as an argument to the  Set Configuration() request to select this configuration
            bytes_Buffer[70] = 0x00;//iConfiguration: 1 bytes.  Index of String Descriptor describing this configuration
            bytes_Buffer[71] = 0x80;//bmAttributes:  1 bytes.  refer to following description
            bytes_Buffer[72] = Max_power;//bMaxPower: 1 bytes.  Maximum Power Consumption in 2mA units



            bytes_Buffer[73] = 0x09; //bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[74] = 0x04;//bDescriptorType: 1 bytes. Interface Descriptor type, constant value 4
            bytes_Buffer[75] = 0x00;//bInterfaceNumber: 1 bytes. Number of interface
            bytes_Buffer[76] = 0x00;//bAlternateSetting: 1 bytes. Value used to select an alternate setting for the interface
            bytes_Buffer[77] = 0x02;//bNumEndpoints: 1 bytes. Number of endpoints used for this interface excluding endpoint 0
            bytes_Buffer[78] = 0x08;//bInterfaceClass: 1 bytes. Class code as assigned by the USB
            bytes_Buffer[79] = 0x06;//bInterfaceSubClass: 1 bytes. Subclass code as assigned by the USB
            bytes_Buffer[80] = 0x50;//bInterfaceProtocol: 1 bytes. Protocol code as assigned by the USB
            bytes_Buffer[81] = 0x00;//iInterface: 1 bytes. 



            bytes_Buffer[82] = 0x07;//bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[83] = 0x05;//bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[84] = 0x81;//bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[85] = 0x02;//bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[86] = 0x40;// iServer bits:  bit encoded maximum packet size the endpoint is capable of sending or receiving as part of  normal operation
            bytes_Buffer[87] = 0x00;// server bits 

            bytes_Buffer[88] = 0x00;
            bytes_Buffer[89] = 0x07; //bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[90] = 0x05; //bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[91] = 0x02; //bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[92] = 0x02; //bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[93] = 0x40; // iServer bits: bit encoded maximum packet size the endpoint is capable of sending or receiving as part of normal operation
            bytes_Buffer[94] = 0x00; // server bits 
            bytes_Buffer[95] = 0x00;
            //---------------------------------------------

            bytes_Buffer[96] = 0x09;//bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[97] = 0x07;//bDescriptorType: 1 bytes. Other Speed Configuration Descriptor type
            bytes_Buffer[98] = 0x20;//wTotalLength: 2 bytes. Total length in bytes of data returned,32 bytes
            bytes_Buffer[99] = 0x00;//wTotalLength: 2 bytes.  Total length in bytes of data returned,32 bytes
            bytes_Buffer[100] = 0x01;//bNumInterfaces:  1 bytes.  Number of Interfaces
            bytes_Buffer[101] = 0x01;//bConfigurationValue:  1 bytes.  Value to use as an argument to the  Set Configuration() request to select this configuration
            bytes_Buffer[102] = 0x00;//iConfiguration: 1 bytes.  Index of String Descriptor describing this configuration
            bytes_Buffer[103] = 0x80;//bmAttributes:  1 bytes.  refer to following description
            bytes_Buffer[104] = Max_power;//bMaxPower: 1 bytes.  Maximum Power Consumption in 2mA units



            bytes_Buffer[105] = 0x09; //bLength: 1 bytes: Size of Descriptor.= 9 bytes
            bytes_Buffer[106] = 0x04;//bDescriptorType: 1 bytes. Interface Descriptor type, constant value 4
            bytes_Buffer[107] = 0x00;//bInterfaceNumber: 1 bytes. Number of interface
            bytes_Buffer[108] = 0x00;//bAlternateSetting: 1 bytes. Value used to select an alternate setting for the interface
            bytes_Buffer[109] = 0x02;//bNumEndpoints: 1 bytes. Number of endpoints used for this interface excluding endpoint 0
            bytes_Buffer[110] = 0x08;//bInterfaceClass: 1 bytes. Class code as assigned by the USB
            bytes_Buffer[111] = 0x06;//bInterfaceSubClass: 1 bytes. Subclass code as assigned by the USB
            bytes_Buffer[112] = 0x50;//bInterfaceProtocol: 1 bytes. Protocol code as assigned by the USB
            bytes_Buffer[113] = 0x00;//iInterface: 1 bytes. 



            bytes_Buffer[114] = 0x07;//bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[115] = 0x05;//bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[116] = 0x81;//bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[117] = 0x02;//bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[118] = 0x00;// iServer bits:  bit encoded maximum packet size the endpoint is capable of sending or receiving as part of  normal operation
            bytes_Buffer[119] = 0x02;// server bits 

            bytes_Buffer[120] = 0x00;
            bytes_Buffer[121] = 0x07; //bLength: 1 bytes: Size of Descriptor.= 7 bytes
            bytes_Buffer[122] = 0x05; //bDescriptorType: 1 bytes. Endpoint Descriptor type, constant value 5
            bytes_Buffer[123] = 0x02; //bEndpointAddress: 1 bytes. A bit encoded address of the endpoint
            bytes_Buffer[124] = 0x02; //bmAttributes: 1 bytes. bit encoded attributes of this endpoint. The Transfer Type bits (1:0) of the Attributes indicate the run-time behaviour of the endpoint
            bytes_Buffer[125] = 0x00; // iServer bits: bit encoded maximum packet size the endpoint is capable of sending or receiving as part of normal operation
            bytes_Buffer[126] = 0x02; // server bits 
            bytes_Buffer[127] = 0x00;
        }
    }
}
