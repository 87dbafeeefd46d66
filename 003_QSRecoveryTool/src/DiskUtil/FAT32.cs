/*
 * Builds the first sectors of a newly formatted FAT32 volume in memory, plus an optional MBR. A
 * caller constructs FAT32 with a nonzero byte capacity and may adjust the reserved-sector, cluster
 * and alignment settings. It then calls a GenerateDriveImage overload, which picks a cluster size,
 * aligns the data region and fills the MBR, boot, FSInfo and FAT-head buffers. GetDriveImage then
 * lays those buffers into one zero-filled array covering the reserved area, both FATs and sixteen
 * clusters. FileSystem supplies the little-endian writers, and DiskPartition builds a separate
 * single-partition MBR.
 */
using System;

namespace DiskUtil
{
	class FileSystem
	{
		public FileSystem()
		{ 
		
		}
		public enum FileSystemType
		{ 
			FAT32=0,
			FAT16,
			exFAT,
			NTFS
		}
		/// <summary>
		/// Writes value little-endian, so 0x1234 at offset 11 puts 0x34 at 11 and 0x12 at 12.
		/// Returns false and writes nothing when buf is null or the two bytes would run past its
		/// end; callers fold this result into their done flag.
		/// </summary>
		public static bool SetU16(UInt16 value, ref byte[] buf, int offset)
		{ 
			bool done = false;
			if (buf!=null)
			{ 
				if (offset+2<=buf.Length)
				{
					buf[offset] = (byte)(value & 0x00FF);
					buf[offset + 1] = (byte)((value >> 8) & 0x00FF);
					done = true;
				}
			}
			return done;
		}
		/// <summary>
		/// Same as SetU16 for four bytes, least significant first, so 0x0FFFFFF8 becomes F8 FF FF
		/// 0F.
		/// </summary>
		public static bool SetU32(UInt32 value, ref byte[] buf, int offset)
		{
			bool done = false;
			if (buf != null)
			{
				if (offset + 4 <= buf.Length)
				{
					buf[offset] = (byte)(value & 0x000000FF);
					buf[offset + 1] = (byte)((value >> 8) & 0x000000FF);
					buf[offset + 2] = (byte)((value >> 16) & 0x000000FF);
					buf[offset + 3] = (byte)((value >> 24) & 0x000000FF);
					done = true;
				}
			}
			return done;
		}
	
	}
	class DiskPartition : FileSystem
	{
		public DiskPartition()
		{ }
		/// <summary>
		/// Returns a 512-byte MBR with one primary partition entry at 0x1BE. It returns null when
		/// the type is not handled or the start is not below TotalSectorCount. The partition runs
		/// from the start sector to the end of the disk.
		/// </summary>
		public static byte[] GenerateMBRImage(UInt32 StartSectorOffset, UInt32 TotalSectorCount, FileSystemType FSType, bool SetActive)
		{
			bool done = true;
			int pos = 0;
			byte fsFlag = 0x00;
			byte[] mbrData = new byte[512];
			// Partition type byte: 0x0C for FAT32 with LBA, 0x07 shared by NTFS and exFAT, and
			// 0x04 for FAT16.
			switch(FSType)
			{ 
				case FileSystemType.FAT16:
					fsFlag = 0x04;
					break;
				case FileSystemType.exFAT:
				case FileSystemType.NTFS:
					fsFlag = 0x07;
					break;
				case FileSystemType.FAT32:
					fsFlag = 0x0C;
					break;
				default:
					done = false;
					break;
			}
			if (StartSectorOffset >= TotalSectorCount) { done = false; }
			// A start of zero would overlap this MBR sector, so it is moved to 1; the range check
			// above saw the original value.
			if (StartSectorOffset==0)
			{ 
				StartSectorOffset = 1;
			}
			mbrData = new byte[512];
			// 0x80 in the entry's status byte marks the partition bootable; otherwise that byte
			// stays 0.
			if (SetActive)
			{
				pos = 0x1BE;
				mbrData[pos] = 0x80;
			}
			// The CHS start and end fields get maximum placeholder values; only the LBA start and
			// length written below give the real position.
			pos = 0x1BF;
			mbrData[pos] = 0xFE;
			pos = 0x1C0;
			SetU16(0xFFFF, ref mbrData, pos);
			pos = 0x1C2;
			mbrData[pos] = fsFlag;
			pos = 0x1C3;
			mbrData[pos] = 0xFE;
			pos = 0x1C4;
			SetU16(0xFFFF, ref mbrData, pos);
			pos = 0x1C6;
			SetU32(StartSectorOffset, ref mbrData, pos);
			// Length is counted from the adjusted start, e.g. a start of 2048 on a
			// 1,000,000-sector disk gives 997,952 sectors.
			pos = 0x1CA;
			SetU32((TotalSectorCount - StartSectorOffset), ref mbrData, pos);
			// Boot signature that marks the sector as a valid MBR.
			mbrData[0x1FE] = 0x55;
			mbrData[0x1FF] = 0xAA;
			// The buffer is filled even on failure and only dropped here, so callers get null for
			// any rejected input.
			if (!done) mbrData = null;
			return mbrData;
		}

	}

    /// <summary>
    /// Holds the layout settings and the generated sector buffers. The generate methods overwrite
    /// the cluster size, reserved count and sectors per FAT, so values read back afterwards
    /// describe the last image built.
    /// </summary>
    class FAT32:FileSystem
    {
        /// <summary>
        /// Only tested for nonzero before generating; the MBR path also subtracts the alignment gap
        /// from it.
        /// </summary>
        UInt64 TotalCapacityInternal;

        byte[] MBRSector;
        byte[] BootSector;
        byte[] FSInfoSector;
        /// <summary>
        /// Holds the first three 32-bit FAT entries; GetDriveImage places this buffer at the first
        /// sector of each FAT copy.
        /// </summary>
        byte[] RootDirSector;

        UInt16 BytesPerSectorInternal;
        byte SectorsPerClusterInternal;
        UInt16 ReservedSectorsInternal;        
        UInt32 SectorsPerFatInternal;
        /// <summary>
        /// Sector boundary used for the partition start and for aligning the data region; defaults
        /// to 32.
        /// </summary>
        byte AlignmentSectorCountInternal;
        /// <summary>
        /// Sector at which the boot sector sits within the drive image. Only the MBR-creating
        /// overload sets it; the other overload reads it as hidden sectors.
        /// </summary>
        UInt32 BootSectorOffsetInternal;
    

        public FAT32()
        {            
            InitInternalVariables();
        }
        public FAT32(UInt64 TotalCapacityInBytes)
        {
            InitInternalVariables();
            TotalCapacityInternal = TotalCapacityInBytes;
        }
    
        public byte[] MBRSectorData
        { 
            get 
            {
                return MBRSector;
            }
        }
        public byte[] BootSectorData
        {
            get
            {
                return BootSector;
            }
        }
        public byte[] FSInfoSectorData
        {
            get
            {
                return FSInfoSector;
            }
        }
        public byte[] RootDirSectorData
        {
            get
            {
                return RootDirSector;
            }
        }

        public UInt16 ReservedSectorCount {           
            get { return ReservedSectorsInternal; }
            set { ReservedSectorsInternal = value; }
        }
        public byte SectorsPerCluster
        {
            get { return SectorsPerClusterInternal; }
            set { SectorsPerClusterInternal = value; }
        }
        public byte AlignmentSectorCount 
        {
            get { return AlignmentSectorCountInternal; }
            set { AlignmentSectorCountInternal = value; }
        }
        public UInt32 SectorsPerFAT
        { 
            get
            {
                return SectorsPerFatInternal; 
            }
           
        }
        /// <summary>
        /// Defaults give 512-byte sectors, 32 sectors per cluster, 32 reserved sectors and
        /// 32-sector alignment. A capacity of zero makes both generate methods fail until a
        /// capacity is given.
        /// </summary>
        private void InitInternalVariables() 
        {
            BytesPerSectorInternal = 512;
            SectorsPerClusterInternal = (byte)32;
            ReservedSectorsInternal = 32;
            TotalCapacityInternal = 0;
            AlignmentSectorCountInternal = 32;
        }

        /// <summary>
        /// Needs a successful GenerateDriveImage first. Returns null unless the boot, FSInfo and
        /// FAT-head buffers exist, or when an MBR exists but the boot sector offset is zero.
        /// Everything not copied in stays zero, leaving the FATs empty beyond their head entries
        /// and the data clusters zeroed.
        /// </summary>
        public byte[] GetDriveImage()
        {
            bool done = false;
            int offset;
            int DataSize=0;
            byte[] FATImage=null;
            if (BootSector!=null && FSInfoSector!=null && RootDirSector!=null)
            {
                done = true;
                if (MBRSector!=null)
                {
                    if (BootSectorOffsetInternal!=0)
                    { 
                        DataSize+=(int)(BootSectorOffsetInternal*BytesPerSectorInternal);
                    }
                    else
                    {
                        done = false;
                    }
                }
                // Size covers the reserved sectors, two FATs and 16 clusters. For example, 34
                // reserved, 975 sectors per FAT and 8 sectors per cluster give (34+1950+128)*512 =
                // 1,081,344 bytes, plus 16,384 for a 32-sector MBR gap.
                DataSize += (int)(((ReservedSectorsInternal + SectorsPerFatInternal * 2) + SectorsPerClusterInternal*16) * BytesPerSectorInternal);
                FATImage = new byte[DataSize];
                offset=0;
                if (MBRSector!=null)
                {
                    Array.Copy(MBRSector, 0, FATImage, 0, (int)MBRSector.Length);
                }
                // Boot sector goes at the first volume sector and FSInfo right after it, matching
                // FSInfo sector number 1 in the boot sector.
                offset = (int)BootSectorOffsetInternal *(int)BytesPerSectorInternal;
                Array.Copy(BootSector, 0, FATImage, offset, (int)BootSector.Length);

                offset = ((int)BootSectorOffsetInternal+1)* (int)BytesPerSectorInternal;
                Array.Copy(FSInfoSector, 0, FATImage, offset, (int)FSInfoSector.Length);

                // Backup copies go at volume sectors 6 and 7, matching backup boot sector number 6
                // in the boot sector.
                offset = ((int)BootSectorOffsetInternal + 6) * (int)BytesPerSectorInternal;
                Array.Copy(BootSector, 0, FATImage, offset, (int)BootSector.Length);

                offset = ((int)BootSectorOffsetInternal + 7) * (int)BytesPerSectorInternal;
                Array.Copy(FSInfoSector, 0, FATImage, offset, (int)FSInfoSector.Length);

                // The FAT head entries go to the first sector of FAT 1 and, one FAT length later,
                // to FAT 2.
                offset = ((int)BootSectorOffsetInternal + ReservedSectorsInternal) * (int)BytesPerSectorInternal;
                Array.Copy(RootDirSector, 0, FATImage, offset, (int)RootDirSector.Length);

                offset = ((int)BootSectorOffsetInternal + ReservedSectorsInternal + (int)SectorsPerFAT) * (int)BytesPerSectorInternal;
                Array.Copy(RootDirSector, 0, FATImage, offset, (int)RootDirSector.Length);
            }
            if (!done)
            {
                FATImage = null;
            }
            return FATImage;
        }
        /// <summary>
        /// Builds all sector buffers for TotalSectorCount sectors, optionally preceded by an MBR
        /// whose partition starts at the alignment sector. Returns false when the capacity is zero,
        /// no cluster size fits or a field write fails. The buffers are still built when the
        /// cluster search fails.
        /// </summary>
        public bool GenerateDriveImage(uint TotalSectorCount, string VolLabelStr, bool CreateMBR, bool SetActive)
        {
            bool done = false;
            int pos=0;
            Int64 EstateOfSectoer;

            string FSName = "STSSD";
            char[] cStrAry = VolLabelStr.ToCharArray();
            if (TotalCapacityInternal!=0)
            {
                done = true;
                if (CreateMBR)
                {
                    MBRSector = new byte[BytesPerSectorInternal];
                    
                    if (SetActive)
                    {
                        pos = 0x1BE;
                        MBRSector[pos] = 0x80;
                    }
                    pos = 0x1BF;
                    MBRSector[pos] = 0xFE;
                    pos = 0x1C0;
                    SetU16(0xFFFF,ref MBRSector, pos);
                    pos = 0x1C2;
                    MBRSector[pos] = 0x0C;
                    pos = 0x1C3;
                    MBRSector[pos] = 0xFE;
                    pos = 0x1C4;
                    SetU16(0xFFFF,ref MBRSector, pos);
                    pos = 0x1C6;
                    // The partition, and with it the boot sector, starts at the alignment sector,
                    // which is sector 32 by default.
                    BootSectorOffsetInternal = AlignmentSectorCountInternal;
                    SetU32(BootSectorOffsetInternal,ref MBRSector, pos);

                    TotalCapacityInternal -= (UInt64)((AlignmentSectorCountInternal) * BytesPerSectorInternal);
                    // From here TotalSectorCount means partition sectors; it is used as the MBR
                    // length, for FAT sizing and as the boot sector total.
                    TotalSectorCount -= BootSectorOffsetInternal;
                    pos = 0x1CA;
                    SetU32(TotalSectorCount,ref MBRSector, pos);
                    
                    MBRSector[0x1FE] = 0x55;
                    MBRSector[0x1FF] = 0xAA;
                }
                else
                {
                   
                    MBRSector = null;
                }
                // Steps the cluster size by powers of two until one FAT's entry count is between
                // 65,537 and 268,435,455. It doubles when there are too many entries and halves
                // when there are too few. The search fails when it would need more than 128 or
                // fewer than 1 sector per cluster.
                do
                {
                    SectorsPerFatInternal = GetSectorsPerFAT(TotalSectorCount, (ushort)(ReservedSectorsInternal + AlignmentSectorCountInternal - 1), SectorsPerClusterInternal, 2, 512);
                    // Counts the entries one FAT can hold: each FAT32 entry is 4 bytes, so 975
                    // sectors give 975*512/4 = 124,800.
                    EstateOfSectoer = (SectorsPerFatInternal * BytesPerSectorInternal) / 4;
                    if (EstateOfSectoer > 268435455)
                    {
                        if (SectorsPerClusterInternal < 128)
                        {
                            SectorsPerClusterInternal *= 2;
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                    else if (EstateOfSectoer > 65536)
                    {
                        // Entry count is in range, so the current cluster size is kept.
                        break;
                    }
                    else
                    {
                        // Too few entries: halving the cluster size raises the count, and 1 sector
                        // per cluster is the floor.
                        if (SectorsPerClusterInternal > 1)
                        {
                            SectorsPerClusterInternal /= 2;
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                } while (done);

                // Pads the reserved area so the data region starts on an alignment boundary. With
                // 32 reserved, alignment 32 and 975 sectors per FAT, (63+1950) % 32 = 29, so
                // reserved becomes 63-29 = 34. Data then starts at volume sector 1984, which is
                // 62*32. The FAT size was computed with 63 reserved sectors, the most this padding
                // can give.
                EstateOfSectoer = (ReservedSectorsInternal + AlignmentSectorCountInternal - 1) + (SectorsPerFAT * 2);
                EstateOfSectoer %= AlignmentSectorCountInternal;
                // ReservedSectorsInternal is overwritten, so a repeated call starts from the
                // padded value.
                ReservedSectorsInternal = (UInt16)(ReservedSectorsInternal + (AlignmentSectorCountInternal - 1));
                if (EstateOfSectoer > 0)
                {
                    ReservedSectorsInternal -= (UInt16)EstateOfSectoer;
                }
                // Boot sector: a jump instruction, the OEM name from FSName, then the BIOS
                // parameter block at the standard FAT32 offsets.
                BootSector = new byte[BytesPerSectorInternal];
                BootSector[0] = 0xEB;
                BootSector[1] = 0x58;
                BootSector[2] = 0x90;
                pos = 3;
                foreach (var k in FSName.ToCharArray())
                {
                    BootSector[pos++] = (byte)k;
                }
                pos = 11;
                done &= SetU16(BytesPerSectorInternal, ref BootSector, pos);
                pos = 13;
                BootSector[pos] = SectorsPerClusterInternal;
                pos = 14;
                done &= SetU16(ReservedSectorsInternal, ref BootSector, pos);
                // Two FATs, and media descriptor 0xF8 for a fixed disk.
                pos = 16;
                BootSector[pos] = 0x02;
                pos = 21;
                BootSector[pos] = 0xF8;
                pos = 24;
                // Fixed geometry of 63 sectors per track and 255 heads.
                done &= SetU16(63, ref BootSector, pos);
                pos = 26;
                done &= SetU16(255, ref BootSector, pos);
                pos = 28;
                // Hidden sectors: the sectors before this volume, that is, the MBR gap.
                done &= SetU32(BootSectorOffsetInternal, ref BootSector, pos);
                pos = 32;
                done &= SetU32(TotalSectorCount, ref BootSector, pos);                
                pos = 36;
                done &= SetU32(SectorsPerFatInternal, ref BootSector, pos);
                // Root directory starts at cluster 2, FSInfo is volume sector 1 and the backup
                // boot sector is sector 6, the positions GetDriveImage copies to.
                pos = 44;
                done &= SetU32(2, ref BootSector, pos);
                pos = 48;
                done &= SetU16(1, ref BootSector, pos);
                pos = 50;
                done &= SetU16(6, ref BootSector, pos);
                // Extended boot signature, which marks the serial, label and type fields that
                // follow as present.
                pos = 66;
                BootSector[pos] = 0x29;
                pos = 67;
                // Volume serial taken from the low 32 bits of the current time's binary form, so
                // images made at different times differ.
                done &= SetU32((UInt32)(DateTime.Now.ToBinary() & 0x00000000FFFFFFFF), ref BootSector, pos);
                pos = 71;

                // The label fills offsets 71 to 81: at most 11 characters, each cut to its low
                // byte; a shorter label leaves the remaining bytes zero.
                foreach (char k in cStrAry)
                {
                    BootSector[pos++] = (byte)k;
                    if (pos >= 82)
                    {
                        break;
                    }
                }
                pos = 82;
                // File system type string, exactly eight bytes at offsets 82 to 89.
                foreach (char k in "FAT32   ".ToCharArray())
                {
                    BootSector[pos++] = (byte)k;
                    if (pos >= 90)
                    {
                        break;
                    }
                }            
                BootSector[510] = 0x55;
                BootSector[511] = 0xAA;
                // FSInfo sector: lead and structure signatures at offsets 0 and 484, a free count
                // of 0xFFFFFFFF meaning unknown, and a next-free hint of cluster 2.
                FSInfoSector = new byte[BytesPerSectorInternal];
                pos = 0;
                done &= SetU32(0x41615252, ref FSInfoSector, pos);
                pos = 484;
                done &= SetU32(0x61417272, ref FSInfoSector, pos);
                pos = 488;
                done &= SetU32(0xFFFFFFFF, ref FSInfoSector, pos);
                pos = 492;
                done &= SetU32(2, ref FSInfoSector, pos);
                FSInfoSector[510] = 0x55;
                FSInfoSector[511] = 0xAA;
                // First three FAT entries: the media entry 0x0FFFFFF8, a reserved end-of-chain,
                // and end-of-chain for cluster 2 so the root directory is one cluster long.
                RootDirSector = new byte[BytesPerSectorInternal];
                pos = 0;
                done &= SetU32(0x0FFFFFF8, ref RootDirSector, pos);
                pos = 4;
                done &= SetU32(0x0FFFFFFF, ref RootDirSector, pos);
                pos = 8;
                done &= SetU32(0x0FFFFFFF, ref RootDirSector, pos);
            }
            return done;
        }
     
        /// <summary>
        /// Variant for a volume that starts at VolumeStartSectorOffset on an existing disk. It
        /// builds no MBR and leaves MBRSector and BootSectorOffsetInternal as they are, so hidden
        /// sectors come from the latter.
        /// </summary>
        public bool GenerateDriveImage(uint TotalSectorCount, string VolLabelStr, long VolumeStartSectorOffset)
        {
            bool done = false;
            int pos = 0;
            Int64 EstateOfSectoer;

            string FSName = "STSSD";
            char[] cStrAry = VolLabelStr.ToCharArray();
            if (TotalCapacityInternal != 0)
            {
                done = true;               
                do
                {
                    // Same cluster search as the MBR overload; TotalSectorCount is used unchanged
                    // here.
                    SectorsPerFatInternal = GetSectorsPerFAT(TotalSectorCount, (ushort)(ReservedSectorsInternal + AlignmentSectorCountInternal - 1), SectorsPerClusterInternal, 2, 512);
                    EstateOfSectoer = (SectorsPerFatInternal * BytesPerSectorInternal) / 4;
                    if (EstateOfSectoer > 268435455)
                    {
                        if (SectorsPerClusterInternal < 128)
                        {
                            SectorsPerClusterInternal *= 2;
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                    else if (EstateOfSectoer > 65536)
                    {
                        break;
                    }
                    else
                    {
                        if (SectorsPerClusterInternal > 1)
                        {
                            SectorsPerClusterInternal /= 2;
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                } while (done);

                // Same padding as the MBR overload, but it includes the volume's start, so the
                // data region is aligned to absolute disk sectors. With a start of 2048 and the
                // example values, (2048+63+1950) % 32 = 29, which still gives 34 reserved sectors.
                EstateOfSectoer = VolumeStartSectorOffset + ReservedSectorsInternal + AlignmentSectorCountInternal - 1 + (SectorsPerFAT * 2);
                EstateOfSectoer %= AlignmentSectorCountInternal;
                ReservedSectorsInternal = (UInt16)(ReservedSectorsInternal + (AlignmentSectorCountInternal - 1));
                if (EstateOfSectoer > 0)
                {
                    ReservedSectorsInternal -= (UInt16)EstateOfSectoer;
                }
                BootSector = new byte[BytesPerSectorInternal];
                BootSector[0] = 0xEB;
                BootSector[1] = 0x58;
                BootSector[2] = 0x90;
                pos = 3;
                foreach (var k in FSName.ToCharArray())
                {
                    BootSector[pos++] = (byte)k;
                }
                pos = 11;
                done &= SetU16(BytesPerSectorInternal, ref BootSector, pos);
                pos = 13;
                BootSector[pos] = SectorsPerClusterInternal;
                pos = 14;
                done &= SetU16(ReservedSectorsInternal, ref BootSector, pos);
                pos = 16;
                BootSector[pos] = 0x02;
                pos = 21;
                BootSector[pos] = 0xF8;
                pos = 24;
                done &= SetU16(63, ref BootSector, pos);
                pos = 26;
                done &= SetU16(255, ref BootSector, pos);
                pos = 28;
                done &= SetU32(BootSectorOffsetInternal, ref BootSector, pos);
                pos = 32;
                done &= SetU32(TotalSectorCount, ref BootSector, pos);
                pos = 36;
                done &= SetU32(SectorsPerFatInternal, ref BootSector, pos);
                pos = 44;
                done &= SetU32(2, ref BootSector, pos);
                pos = 48;
                done &= SetU16(1, ref BootSector, pos);
                pos = 50;
                done &= SetU16(6, ref BootSector, pos);
                pos = 66;
                BootSector[pos] = 0x29;
                pos = 67;
                done &= SetU32((UInt32)(DateTime.Now.ToBinary() & 0x00000000FFFFFFFF), ref BootSector, pos);
                pos = 71;

                foreach (char k in cStrAry)
                {
                    BootSector[pos++] = (byte)k;
                    if (pos >= 82)
                    {
                        break;
                    }
                }
                pos = 82;
                foreach (char k in "FAT32   ".ToCharArray())
                {
                    BootSector[pos++] = (byte)k;
                    if (pos >= 90)
                    {
                        break;
                    }
                }
                BootSector[510] = 0x55;
                BootSector[511] = 0xAA;
                FSInfoSector = new byte[BytesPerSectorInternal];
                pos = 0;
                done &= SetU32(0x41615252, ref FSInfoSector, pos);
                pos = 484;
                done &= SetU32(0x61417272, ref FSInfoSector, pos);
                pos = 488;
                done &= SetU32(0xFFFFFFFF, ref FSInfoSector, pos);
                pos = 492;
                done &= SetU32(2, ref FSInfoSector, pos);
                FSInfoSector[510] = 0x55;
                FSInfoSector[511] = 0xAA;
                RootDirSector = new byte[BytesPerSectorInternal];
                pos = 0;
                done &= SetU32(0x0FFFFFF8, ref RootDirSector, pos);
                pos = 4;
                done &= SetU32(0x0FFFFFFF, ref RootDirSector, pos);
                pos = 8;
                done &= SetU32(0x0FFFFFFF, ref RootDirSector, pos);
            }
            return done;
        }
        /// <summary>
        /// Estimates sectors per FAT as 4*(total-reserved) / (cluster bytes + 4*FATCount) + 1,
        /// where callers pass reserved plus alignment minus 1. For 1,000,000 sectors, 63 reserved
        /// and 8 sectors per cluster: 3,999,748 / 4104 = 974, and adding 1 gives 975.
        /// </summary>
        uint GetSectorsPerFAT(uint TotalSectorCount, uint ReservedSectorCount, uint SectorsPerCluster, byte FATCount, uint BytesPerSector)
        {
            UInt64 ticks1, ticks2;
            ulong Wks=4;

            ticks1 = Wks*(TotalSectorCount - ReservedSectorCount);
            ticks2 = (ulong)((SectorsPerCluster * BytesPerSector + Wks * FATCount));
            UInt64 ticks = (ticks1 / ticks2) + 1;
            return (uint)ticks;
        }

    }

}
