/*
 * Rebuilds per-domain firmware and flash layout parameters for high level format from data stored
 * on the flash and data reported by the running firmware. HLF_SetFWParasFromNF drives the flow: it
 * recreates MPParameters with one entry per CE through HLF_AddMPParameters and optionally reads
 * manufacture data. For each domain it then checks and loads ISP header and boot block settings,
 * and builds the bad block table either from the firmware's table (HLF_SetFTLParaFromFWBBT) or
 * from the flash copies (HLF_ManualGetBBT, which reads pages through HLF_ReadBBT).
 * HLF_SetFTLParaFromInkExtPageData decodes the ink die extended page into FTL sizes, remap tables,
 * page status arrays and dummy blocks. The methods share the controller's MPParameters, NFCFG,
 * GalnotoIO and errCode, and callers read errCode to tell a skippable bad copy (READ_ECC_FAIL)
 * from an unresponsive device (DEVICE_NOT_RESPONSE).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;



using LogDGFlow = Addon.LogSystem;

namespace WelsaRix
{
    public partial class DGFlow_MainCtrlXL
    {
        #region HighLvlFormat methods

        /// <summary>
        /// Set the FTL parameters of the domain from the data of the ink die extended page read from NF.
        /// 从NF读取的InkDie扩展页数据设置域的FTL参数。
        /// </summary>
        /// <param name="domainIdx">
        /// The index of domain.
        /// 域的指数。
        /// </param>
        /// <param name="inkDieExtBlk">
        /// The block index of the InkDieExtpage.
        /// InkDieExtpage的块索引。
        /// </param>
        /// <param name="inkDieExtPage">
        /// The page index of the InkDieExtpage.
        /// InkDieExtpage的页面索引。
        /// </param>
        /// <param name="hlfInfo">
        /// Recorded the operations and parameters of the high level format sorting in the sorting tool side.
        /// 记录的排序工具方面的高阶格式排序操作和参数。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_SetFTLParaFromInkExtPageData(byte domainIdx, int inkDieExtBlk, byte inkDieExtPage, HLF_Info hlfInfo)
        {
            // Decodes one ink die extended page into MPParameters[domainIdx]. Multi-byte fields
            // are big-endian pairs read at fixed byte offsets. The layout of the page's page lists
            // depends on NFCFG.operationFlag: the value 16 uses one set of offsets and every other
            // value uses another. The firmware internal version in hlfInfo chooses between two
            // ways of filling normalPageStatus on the non-16 path.
            LogDGFlow.WriteLogFile(portMappingIdx, "[Enter] [HLF_SetFTLParaFromInkExtPageData()]");
            bool opResult = true;
            byte[] inkExtData;
            uint setDataOfst = 0;

            // The buffer is sized from the NF configuration, so every fixed offset read below must
            // fall inside that size. For example, the TLC deleted page list read from offset 1020
            // needs a page larger than 1 KiB.
            inkExtData = new byte[NFInfo.GetInkDieExtPageSizeByNF(NFCFG)];
            // A failed read returns at once, before any field of the domain is changed, and the
            // done line is not logged.
            if (!HLF_GetInkDieExtPageData(domainIdx, inkDieExtBlk, inkDieExtPage, ref inkExtData))
            {
                return false;
            }
            if (opResult)
            {
                // Bytes 324 to 327 fill the four ecuMap entries, and byte 333 is the ink mode. Bit
                // 0x10 of the ink mode chooses SLC ink (set) or TLC ink (clear) in every branch
                // below.
                MPParameters[domainIdx].InkDieExtPages.ecuMap[0] = inkExtData[324];
                MPParameters[domainIdx].InkDieExtPages.ecuMap[1] = inkExtData[325];
                MPParameters[domainIdx].InkDieExtPages.ecuMap[2] = inkExtData[326];
                MPParameters[domainIdx].InkDieExtPages.ecuMap[3] = inkExtData[327];
                MPParameters[domainIdx].InkDieExtPages.nfInkMode = inkExtData[333];

                // Byte 332 has a different meaning on each path. With operationFlag 16 it is the
                // number of listed SLC pages, and the deleted count is slcPageNumPerBlk minus it.
                // For example, with 64 SLC pages and byte 332 equal to 60, slcDelPagesCnt is 4,
                // and the list loop later marks 60 pages. On the other path byte 332 is the
                // deleted count itself, and the list loop marks slcPageNumPerBlk minus that many
                // pages.
                int slcDelPagesCnt = 0;
                if (NFCFG.operationFlag == 16)
                {
                    slcDelPagesCnt = (int)NFCFG.slcPageNumPerBlk - inkExtData[332];
                    // Only TLC ink applies the UI merge setting. The value 1 sets the internal
                    // merge flag and 2 sets the external merge flag. The value 0, or any other
                    // value, sets neither. The flag is set on the last entry of MPParameters.
                    if((MPParameters[domainIdx].InkDieExtPages.nfInkMode & (0x00000010)) != (0x00000010))
                    {
                        switch (UISetting.ManufactureOption.tlcMergeSetting)
                        {

                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    MPParameters[this.MPParameters.Count - 1].SetTLCInternalMergeFlag();
                                    break;
                                }
                            case 2:
                                {
                                    MPParameters[this.MPParameters.Count - 1].SetTLCExternalMergeFlag();
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    slcDelPagesCnt = inkExtData[332];
                }

                #region FTL HLF info from extended ink dies
                //FTL
                MPParameters[domainIdx].FTLParameters.numSecotrPage = inkExtData[512];
                MPParameters[domainIdx].FTLParameters.isBypassEraseStatus = inkExtData[513];

                // Each 16-bit field is the high byte times 256 plus the low byte. For example,
                // bytes 0x01 and 0x00 at offsets 514 and 515 give numPageBlk = 256.
                MPParameters[domainIdx].FTLParameters.numPageBlk = inkExtData[514] * 256 + inkExtData[515];
                MPParameters[domainIdx].FTLParameters.numPageRBlk = inkExtData[516] * 256 + inkExtData[517];
                MPParameters[domainIdx].FTLParameters.numPageTlc = inkExtData[518] * 256 + inkExtData[519];

                MPParameters[domainIdx].FTLParameters.numTotalBlk = inkExtData[520] * 256 + inkExtData[521];
                MPParameters[domainIdx].FTLParameters.numSysBlk = inkExtData[522] * 256 + inkExtData[523];
                MPParameters[domainIdx].FTLParameters.numSlcBlk = inkExtData[524] * 256 + inkExtData[525];
                MPParameters[domainIdx].FTLParameters.sysBlkStart = inkExtData[526] * 256 + inkExtData[527];
                MPParameters[domainIdx].FTLParameters.sysBlkEnd = inkExtData[528] * 256 + inkExtData[529];
                MPParameters[domainIdx].FTLParameters.numLogTable = inkExtData[530];
                MPParameters[domainIdx].FTLParameters.numLogBlkPerLogTable = inkExtData[531];
                MPParameters[domainIdx].FTLParameters.logBlkStart = inkExtData[532] * 256 + inkExtData[533];
                MPParameters[domainIdx].FTLParameters.numSlcBlkPerLogTable = inkExtData[534] * 256 + inkExtData[535];
                MPParameters[domainIdx].FTLParameters.tlcBlkStart = inkExtData[536] * 256 + inkExtData[537];

                MPParameters[domainIdx].FTLParameters.badBlkMarginInSys = inkExtData[538] * 256 + inkExtData[539];
                MPParameters[domainIdx].FTLParameters.badBlkMarginInLog = inkExtData[540] * 256 + inkExtData[541];
                MPParameters[domainIdx].FTLParameters.badBlkMarginInTlc = inkExtData[542] * 256 + inkExtData[543];
                MPParameters[domainIdx].FTLParameters.numTlcBlkForCapacity = inkExtData[544] * 256 + inkExtData[545];

                // These two fields are single bytes. Offsets 546 to 548 and 551 are not read here.
                MPParameters[domainIdx].FTLParameters.numPagePerTable = inkExtData[549];
                MPParameters[domainIdx].FTLParameters.numSecPerPagePerTable = inkExtData[550];
                MPParameters[domainIdx].FTLParameters.numEvenPhyBlk = inkExtData[552] * 256 + inkExtData[553];
                MPParameters[domainIdx].FTLParameters.numOddPhyBlk = inkExtData[554] * 256 + inkExtData[555];


                //SLC remapping
                setDataOfst = 624;
                // The SLC remap table starts at offset 624 with two bytes per SLC block, so it
                // spans 624 to 624 + 2 * numSlcBlk - 1. For example, 40 SLC blocks use offsets 624
                // through 703. slcRemapTable must already hold at least numSlcBlk entries.
                for (int i = 0; i < MPParameters[domainIdx].FTLParameters.numSlcBlk; i++)
                {
                    // C# evaluates the two operands left to right, so the first index reads the
                    // high byte at setDataOfst and the second reads the low byte at setDataOfst +
                    // 1. Each entry therefore advances the offset by two.
                    MPParameters[domainIdx].InkDieExtPages.slcRemapTable[i] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                }

                if (NFCFG.operationFlag == 16)
                {
                    // The SLC page list starts at offset 335. Every SLC page is first marked
                    // usable, and then each listed page index is marked unusable. The array must
                    // be long enough for any listed index.
                    setDataOfst = 335;

                    for (byte i = 0; i < NFCFG.slcPageNumPerBlk; i++)
                    {
                        MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[i] = true;
                    }
                    for (byte i = 0; i < NFCFG.slcPageNumPerBlk - slcDelPagesCnt; i++)
                    {
                        MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[inkExtData[setDataOfst++]] = false;
                    }

                    // The TLC deleted page count is at 421 to 422 and the factory mark offset is
                    // at 486 to 487. The one-byte page indices start at 1020. All normal pages are
                    // reset to usable before either ink case applies.
                    int delPageCount = inkExtData[421] * 256 + inkExtData[422];
                    int delPageIndex = 0;
                    int factoryMarkOfst = inkExtData[486] * 256 + inkExtData[487];
                    setDataOfst = 1020;

                    for (uint i = 0; i < NFCFG.normalPageNumPerBlk; i++)
                    {
                        MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[i] = true;
                    }

                    if ((MPParameters[domainIdx].InkDieExtPages.nfInkMode & 0x00000010) == (0x00000010))
                    {//SLC ink

                        // With SLC ink, the first slcPageNumPerBlk normal page entries copy the
                        // SLC status just built. Normal pages beyond that count stay usable.
                        for (uint i = 0; i < NFCFG.slcPageNumPerBlk; i++)
                        {
                            MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[i] = MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[i];
                        }
                    }
                    else
                    {//TLC ink

                        // A list entry holds only 0 to 255. From list position factoryMarkOfst
                        // onward, 256 is added to each entry, and the value 0xFF00 turns this off.
                        // For example, with factoryMarkOfst 3 and entries 10, 20, 250, 5, 7, the
                        // pages marked unusable are 10, 20, 250, 261 and 263.
                        for (int i = 0; i < delPageCount; i++)
                        {
                            delPageIndex = inkExtData[setDataOfst++];
                            if ((factoryMarkOfst != 0xFF00) && (i >= factoryMarkOfst))
                            {
                                delPageIndex = delPageIndex + 256;
                            }
                            MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[delPageIndex] = false;
                        }

                        //Read back data from inkExtData and set the dummy block address
                        if (opResult)
                        {
                            // Six dummy block numbers are read as 16-bit pairs from offsets 556 to
                            // 567, but only when the domain reports a nonzero TLC deleted page
                            // count. Otherwise all six are set to 0xFFFF.
                            setDataOfst = 556;

                            if (MPParameters[domainIdx].GetTLCDelPageCnt() != 0)
                            {
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[0] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[1] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[2] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[3] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[4] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[5] = inkExtData[setDataOfst++] * 256 + inkExtData[setDataOfst++];
                            }
                            else
                            {
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[0] = 0xFFFF;
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[1] = 0xFFFF;
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[2] = 0xFFFF;
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[3] = 0xFFFF;
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[4] = 0xFFFF;
                                MPParameters[domainIdx].InkDieExtPages.dummyBlks[5] = 0xFFFF;
                            }
                        }
                    }
                }
                else
                {
                    // On this path the deleted page count is at 256 to 257 and the page index list
                    // starts at offset 0. The marker at 258 to 259 adds 256 to page indices:
                    // 0x8000 adds it to every entry, 0xFF00 adds nothing, and any other value adds
                    // it from that list position onward.
                    int delPages = inkExtData[256] * 256 + inkExtData[257];
                    int delPageIndex = 0;
                    int factoryMarkOfst = 0;
                    int factoryMarkOfst1 = inkExtData[258] * 256 + inkExtData[259];
                    if (factoryMarkOfst1 == 0x8000)
                        factoryMarkOfst = 256;
                    setDataOfst = 0;
                    delPageIndex = 0;

                    // Firmware internal versions below 122 use the legacy handling, which changes
                    // normalPageStatus only for TLC ink. Versions 122 and later always reset all
                    // normal pages to usable and then mark the listed ones unusable.
                    uint hlfFWVerOld = 122;
                    if (hlfInfo.fwInterVersion < hlfFWVerOld)
                    {
                        if ((MPParameters[domainIdx].InkDieExtPages.nfInkMode & 0x00000010) != (0x00000010))
                        {
                            // Counts up to 60 set each listed page to true without resetting the
                            // array first. Larger counts reset every entry and then mark
                            // normalPageNumPerBlk minus delPages listed pages false.
                            if (delPages <= 60)
                            {
                                for (byte i = 0; i < delPages; i++)
                                {
                                    delPageIndex = inkExtData[setDataOfst++] + factoryMarkOfst;
                                    switch (factoryMarkOfst1)
                                    {
                                        case 0x8000:
                                        case 0xFF00:

                                            break;
                                        default:
                                            // For example, with a marker of 2 and list entries 4,
                                            // 9, 12, the pages set are 4, 9 and 268.
                                            if (i >= factoryMarkOfst1)
                                                delPageIndex = delPageIndex + 256;
                                            break;
                                    }
                                    MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[delPageIndex] = true;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus.Length; i++)
                                {
                                    MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[i] = true;
                                }
                                for (int i = 0; i < NFCFG.normalPageNumPerBlk - delPages; i++)
                                {
                                    MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[inkExtData[setDataOfst++]] = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus.Length; i++)
                        {
                            MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[i] = true;
                        }
                        // The loop count is normalPageNumPerBlk minus delPages, so with 256 pages
                        // and delPages 250 it reads six list entries from offsets 0 to 5.
                        for (int i = 0; i < NFCFG.normalPageNumPerBlk - delPages; i++)
                        {
                            MPParameters[domainIdx].ftlNFBlkPageCfg.normalPageStatus[inkExtData[setDataOfst++]] = false;
                        }
                    }

                    // This path keeps only two dummy blocks, read from offsets 556 to 559. The
                    // other entries of dummyBlks keep their earlier values.
                    MPParameters[domainIdx].InkDieExtPages.dummyBlks[0] = inkExtData[556] * 256 + inkExtData[557];   //dummy block 0
                    MPParameters[domainIdx].InkDieExtPages.dummyBlks[1] = inkExtData[558] * 256 + inkExtData[559];   //dummy block 1

                    // The SLC page list starts at offset 334 on this path, one byte earlier than
                    // with operationFlag 16. slcPageStatus is replaced with a fresh array sized to
                    // the normal page count and filled with true before the listed pages are
                    // marked false.
                    setDataOfst = 334;
                    MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus = new bool[NFCFG.normalPageNumPerBlk];
                    for (int i = 0; i < MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus.Length; i++)
                    {
                        MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[i] = true;
                    }
                    for (byte i = 0; i < NFCFG.slcPageNumPerBlk - slcDelPagesCnt; i++)
                    {
                        MPParameters[domainIdx].ftlNFBlkPageCfg.slcPageStatus[inkExtData[setDataOfst++]] = false;
                    }
                }
                #endregion

            }


            // The ink mode bit sets the shared SortingResults mode to 4 for SLC ink and to 0 for
            // TLC ink. Because SortingResults is shared, the last domain decoded determines it.
            if ((MPParameters[domainIdx].InkDieExtPages.nfInkMode & 0x00000010) == (0x00000010))
            {
                SortingResults.sortingNFOpMode = 4;
            }
            else
            {
                SortingResults.sortingNFOpMode = 0;
            }

            // The firmware operating mode becomes 2 when any TLC pages are deleted for this
            // domain, and 0 otherwise.
            if (MPParameters[domainIdx].GetTLCDelPageCnt() != 0)
            {
                MPParameters[domainIdx].fwNFOpMode = 2;
            }
            else
            {
                MPParameters[domainIdx].fwNFOpMode = 0;
            }
            LogDGFlow.WriteLogFile(portMappingIdx, "[Done ] [HLF_SetFTLParaFromInkExtPageData()]");
            return opResult;
        }

        /// <summary>
        /// Set the bad bolck information to the domain which specific index from WL table table. Used by DGFlow_MainCtrlXL.HLF_SelfTestByDG(), DGFlow_MainCtrlNRL.HLF_SelfTestByDG() internally.
        /// 设置坏块域考试表的WL表中索引的具体信息。使用了DGFlow_MainCtrlXL.HLF_SelfTestByDG(), DGFlow_MainCtrlNRL.HLF_SelfTestByDG()内部。
        /// </summary>
        /// <param name="hlfInfo">
        /// Recorded the operations and parameters of the high level format sorting in the sorting tool side.
        /// 记录的排序工具方面的高阶格式排序操作和参数。
        /// </param>
        /// <param name="domainIdx">
        /// The index of domain.
        /// 域的指数。
        /// </param>
        /// <param name="fwBBTInfo">
        /// The WL table information of the job running by the DG.
        /// WL表格由DG运行的操作信息。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_SetFTLParaFromFWBBT(HLF_Info hlfInfo, byte domainIdx, List<HLF_FWBBTInfo> fwBBTInfo)
        {
            // Builds the domain's bad block table and blkStatusRemapping from the firmware's
            // table. With sorting tool version 1103 or later, the table read from the flash copies
            // is loaded first, and the firmware entries are added after it. The table is sorted at
            // the end. When the UI skips the FW WL table, fwBBTInfo is not touched, so an empty
            // list is allowed in that case.
            LogDGFlow.WriteLogFile(portMappingIdx, "[Enter] [HLF_SetFTLParaFromBBT()]");
            bool opResult = true;

            // The flag array has one entry per block, so every block number used below must be
            // below numTotalBlk. HLF_ManualGetBBT allocates a new array for the domain, so the
            // flags it sets are the ones kept.
            MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping = new bool[MPParameters[domainIdx].FTLParameters.numTotalBlk];
            uint  totalBadMarkOfst;
            if (hlfInfo.sortingToolVersion >= 1103)
            {
                if (!HLF_ManualGetBBT(domainIdx))
                {
                    return false;
                }
            }
            if (!UISetting.ManufactureOption.isHLFSkipFWWLTable)
            {
                // The first two bytes give the entry count as a big-endian value. Each entry that
                // follows is a two-byte block number, starting at offset 2. For example, a header
                // of 0x00 0x03 means three blocks are read from offsets 2 to 7.
                totalBadMarkOfst = (fwBBTInfo[domainIdx].bbtInFW[0]) * 256u + fwBBTInfo[domainIdx].bbtInFW[1]; //提取FW端坏块条目
                uint ofst = 2;

                try
                {
                    // An index past the table or past numTotalBlk throws, and the catch reports it
                    // as error LOAD_ISP_CODE_FAIL.
                    for (uint badEntryIdx = 0; badEntryIdx < totalBadMarkOfst; badEntryIdx++)
                    {
                        MPParameters[domainIdx].ftlTable.badBlkTable.Add(fwBBTInfo[domainIdx].bbtInFW[ofst] * 256 + fwBBTInfo[domainIdx].bbtInFW[ofst + 1]);
                        MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[fwBBTInfo[domainIdx].bbtInFW[ofst++] * 256 + fwBBTInfo[domainIdx].bbtInFW[ofst++]] = true;
                    }
                }
                catch
                {
                    errCode = CommonSetting.ERRCode.LOAD_ISP_CODE_FAIL;
                    LogDGFlow.WriteLogFile(portMappingIdx, "[ERR ] [LOAD_ISP_CODE_FAIL()]");
                    return false;
                }

                // Each SLC block whose firmware byte is 0 or has bit 0x80 set is treated as bad.
                // Its current remap target is flagged, and the first unflagged block with the same
                // parity is chosen as its new target. That block is also added to the bad table
                // and flagged. For example, if target 7 is bad and blocks 1, 3 and 5 are already
                // flagged, block 9 becomes the new target. If no block qualifies, the remap entry
                // is left unchanged.
                for (uint i = 0; i < MPParameters[domainIdx].FTLParameters.numSlcBlk; i++)
                {
                    if ((fwBBTInfo[domainIdx].bbtSlcDataInFw[i] == 0) || ((fwBBTInfo[domainIdx].bbtSlcDataInFw[i] & 0x80) == 0x80))
                    {
                        //trans new data
                        int newMappingIdx = MPParameters[domainIdx].InkDieExtPages.slcRemapTable[i];
                        MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[newMappingIdx] = true;

                        for (int j = 0; j < MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping.Length; j++)
                        {
                            if ((MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[j] == false) && (newMappingIdx % 2 == j % 2))
                            {
                                MPParameters[domainIdx].InkDieExtPages.slcRemapTable[i] = j;
                                MPParameters[domainIdx].ftlTable.badBlkTable.Add(j);
                                MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[j] = true;
                                break;
                            };
                        }
                    }
                }

                // When byte 3 of the basic info is 0x01, TLC blocks from tlcBlkStart up to
                // numTotalBlk are checked against every second byte of the TLC data, because
                // blkCount steps by 2 for each block. Blocks whose byte is 0 or has bit 0x80 set
                // are added only if they are not already flagged, so this loop adds no duplicates.
                if (fwBBTInfo[domainIdx].basicBBTInfo[3] == 0x01)
                {
                    uint blkCount = 0;
                    //Add factory bad blocks from bin.
                    for (int i = MPParameters[domainIdx].FTLParameters.tlcBlkStart; i < MPParameters[domainIdx].FTLParameters.numTotalBlk; i++)
                    {
                        if (((fwBBTInfo[domainIdx].bbtTlcDataInFw[(int)blkCount] == 0) || ((fwBBTInfo[domainIdx].bbtTlcDataInFw[(int)blkCount] & 0x80) == 0x80)) && (MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[i] == false))
                        {
                            MPParameters[domainIdx].ftlTable.badBlkTable.Add(i);
                            MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[i] = true;
                        }
                        blkCount = blkCount + 2;
                    }
                }
                // The entries are appended out of order, so the list is sorted to leave
                // badBlkTable ascending.
                MPParameters[domainIdx].ftlTable.badBlkTable.Sort();
            }

            LogDGFlow.WriteLogFile(portMappingIdx, "[Done ] [HLF_SetFTLParaFromBBT()]");

            return opResult;
        }
        /// <summary>
        /// Get back the data from the NF BST page.Used by DGFlow_MainCtrlXL.HLF_ReadBadBlkTable() ,DGFlow_MainCtrlNRL.HLF_SelfTestByDG() internally.
        /// 得到的数据中从NF BST页面。使用了DGFlow_MainCtrlXL.HLF_ReadBadBlkTable()内部,DGFlow_MainCtrlNRL.HLF_SelfTestByDG()。
        /// </summary>
        /// <param name="domainIdx">
        /// The index of domain.
        /// 域的指数。
        /// </param>
        /// <param name="blkIdx">
        /// Index of bst flash block that is be read.
        /// 索引的bst闪存块将被读取。
        /// </param>
        /// <param name="pageIdx">
        /// Index of bst page that is be read.
        /// 索引是BST页面。
        /// </param>
        /// <param name="readData">
        /// Input buffer was read back from SRAM.
        /// 输入缓冲区从SRAM取回读。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_ReadBBT(byte domainIdx, int blkIdx, byte pageIdx, byte[] readData)
        {
            // Reads one bad block table page into readData. It sets the byte count (BC) first when
            // the NF configuration enables it, then selects read config 3, reads the page and
            // queries the flash status. The page data reaches the caller only through the array it
            // passed in, because the ref applies to this method's own parameter.
            bool opResult = true;

            // A failure of SetNewBC returns false with whatever errCode SetNewBC left.
            if (NFInfo.IsEnableBC(NFCFG))
            {
                if (!SetNewBC(domainIdx))
                {
                    return false;
                }
            }

            //Firmware: read page command
            if (!GalnotoIO.SetRWConfig(3))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [SetRWConfig)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            if (!GalnotoIO.ReadPageData(blkIdx, pageIdx, ref readData))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ReadPageData)]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }

            byte status;

            // A failed status query is reported as no device response (DEVICE_NOT_RESPONSE). A nonzero status is
            // reported as error READ_ECC_FAIL, which callers may skip as one bad copy.
            if (!GalnotoIO.CommonFlow_ReadNFStatus(out status))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "VerifyBBT ECC Fail! Block Index: " + blkIdx + " Page Index: " + pageIdx);
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            else if (status != 0)
            {
                errCode = CommonSetting.ERRCode.READ_ECC_FAIL;
                return false;
            }

            return opResult;
        }

        /// <summary>
        /// Get the bad block condition by manual operation. Used by DGFlow_MainCtrlXL.HLF_WriteBBT(), DGFlow_MainCtrlNRL.HLF_SelfTestByDG() internally.
        /// 得到人工操作的坏块的情况下。使用了DGFlow_MainCtrlXL.HLF_WriteBBT()方法, DGFlow_MainCtrlNRL.HLF_SelfTestByDG()内部。
        /// </summary>
        /// <param name="domainIdx">
        /// The index of domain.
        /// 域的指数。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_ManualGetBBT(byte domainIdx)
        {
            LogDGFlow.WriteLogFile(portMappingIdx, "[Enter] [HLF_ManualGetBBT()]");
            bool opResult = true;
            // A bad block table copy is read into an 8 KiB buffer as numPagePerTable pages of
            // equal size. For example, with 4 pages per table each page buffer is 2048 bytes. A
            // numPagePerTable of 0 makes the division throw.
            byte[] readBST = new byte[8 * 1024];
            byte[] pageTemp = new byte[readBST.Length / MPParameters[domainIdx].FTLParameters.numPagePerTable];
            byte[] status = new byte[pageTemp.Length];
            MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping = new bool[MPParameters[domainIdx].FTLParameters.numTotalBlk];
            bool pgReadStatus = false;
            // The boot block copies are tried in order. Within a copy, the first page that fails
            // to read stops that copy, and the next copy is tried.
            for (byte readIdx = 0; readIdx < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfBootBlk(); readIdx++)
            {
                for (byte j = 0; j < MPParameters[domainIdx].FTLParameters.numPagePerTable; j++)
                {
                    int blkIdx = MPParameters[domainIdx].mpBootBlkConfig.GetBBTBlkIdx(readIdx);
                    byte pgIdx = (byte)MPParameters[domainIdx].mpBootBlkConfig.GetBBTPageIdx(readIdx, j);
                    if (!HLF_ReadBBT(domainIdx, blkIdx, pgIdx, pageTemp))
                    {
                        pgReadStatus = false;
                        break;
                    }
                    else
                    {
                        pgReadStatus = true;
                        // Page j is placed at j times numSecPerPagePerTable sectors of 512 bytes.
                        // With 4 sectors per page, page 1 goes to offset 2048, so the pages lie
                        // end to end when that product equals the page buffer size.
                        Array.Copy(pageTemp, 0, readBST, j * MPParameters[domainIdx].FTLParameters.numSecPerPagePerTable * 512, pageTemp.Length);
                    }
                }

                // A copy counts as good only if every one of its pages reads well. If no copy
                // passes, the load fails.
                if (pgReadStatus)
                {
                    // Clearing errCode here discards the error left by any copy that failed
                    // earlier.
                    errCode = 0;
                    break;
                }
            }

            // This also fails when the boot block config reports no copies, because pgReadStatus
            // stays false.
            if (!pgReadStatus)
            {
                return false;
            }

            // The table starts with a big-endian entry count, followed by two-byte block numbers.
            // Each entry is appended to badBlkTable and flagged in blkStatusRemapping. An index
            // beyond the buffer or the flag array throws, and the catch reports the error as
            // LOAD_ISP_CODE_FAIL.
            uint tempUint32 = readBST[0] * 256u + readBST[1];
            uint badBlkTemp = 2;

            try
            {
                for (int i = 0; i < tempUint32; i++)
                {
                    MPParameters[domainIdx].ftlTable.badBlkTable.Add(readBST[badBlkTemp] * 256 + readBST[badBlkTemp + 1]);
                    MPParameters[domainIdx].ftlNFBlkPageCfg.blkStatusRemapping[readBST[badBlkTemp++] * 256 + readBST[badBlkTemp++]] = true;
                }
            }
            catch
            {
                errCode = CommonSetting.ERRCode.LOAD_ISP_CODE_FAIL;
                return false;
            }
            MPParameters[domainIdx].ftlTable.badBlkTable.Sort();
            LogDGFlow.WriteLogFile(portMappingIdx, "[Done ] [HLF_ManualGetBBT()]");
            return opResult;
        }

        /// <summary>
        /// Get the ISP header information in user domain. Used by DGFlow_MainCtrlXL.HLF_SetFWParasFromNF() internally.
        /// 取得ISP的报头信息在用户域。使用了DGFlow_MainCtrlXL.HLF_SetFWParasFromNF()内部。
        /// </summary>
        /// <param name="ispHeaderRA">
        /// The input buffer contain raw address of each valid ISP header block in User domain. First element is block index, second element is page index.
        /// 在用户域的输入缓冲区包含地址的每个有效ISP头块的原料。第一个元素是块的索引，第二个元素是页面索引。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_GetISPHeaderRA(out uint[] ispHeaderRA)
        {
            // Asks the device for the raw addresses of the ISP header blocks. In the 512-byte
            // reply, byte 0 is the count and each address is a 32-bit value at offset 1 + 4 * i.
            // The addresses are returned sorted ascending, which lets the caller skip repeated
            // blocks. A count of zero fails with LOAD_ISP_HEADER_FAIL.
            bool opResult = true;
            byte[] data = new byte[512];
            ispHeaderRA = null;

            if (!GalnotoIO.Engineering_ScanISPHeaderRA(ref data))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [Engineering_ScanISPHeaderRA()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            }
            else
            {
                if (data[0] > 0)
                {
                    ispHeaderRA = new uint[data[0]];
                    for (byte i = 0; i < data[0]; i++)
                    {
                        ispHeaderRA[i] = Addon.ByteArray.GetUInt32FromByteArray(data, 1 + i * 4);
                    }
                    ispHeaderRA = ispHeaderRA.OrderBy(x => x).ToArray();
                }
                else
                {
                    LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [ ] [HLF_GetISPHeaderRA]");
                    errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;

                    return false;
                }
            }
            return opResult;
        }
        /// <summary>
        /// Load and set the data in the Boot Blk SettingTable from NF, and get the valid index of HLF BootBlkSettingTable. Used by DGFlow_MainCtrlXL.HLF_SetFWParasFromNF() internally.
        /// 加载和设置在Boot Blk配置表NF数据以及有效指数HLF BootBlkSettingTable回来。使用了DGFlow_MainCtrlXL.HLF_SetFWParasFromNF() 内部。
        /// </summary>
        /// <param name="domainIdx">
        /// The index of domain.
        /// 域的指数。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_LoadBootBlkTableSettingFromNF(byte domainIdx)
        {
            // Loads boot block settings for one domain, first from the ISP headers the device
            // reports and then from HLF setting table entries that are not yet recorded.
            // readRetryIdx counts successful loads across both stages.
            bool opResult = true;
            uint[] tempData;
            // The start value 65535 makes the first address differ from the tracked block, so the
            // first address is always read.
            int raRepeatOfst = 65535;
            byte readRetryIdx = 0;
            byte[] bootBlkSettingTable = null;
            const int ispHeaderBootBlkSettingOfstWithInFlg = 118;

            if (!HLF_GetISPHeaderRA(out tempData))
            {
                return false;
            }
            for (byte ispIdx = 0; ispIdx < tempData.Length; ispIdx++)
            {
                // A raw address holds the block above raBlkOffset bits and the page in its low 8
                // bits. For example, with raBlkOffset 8, address 0x0305 is block 3, page 5. The
                // addresses are sorted, so further addresses in the same block sit next to each
                // other and are skipped once that block has been read.
                if (raRepeatOfst != (tempData[ispIdx] >> NFCFG.raBlkOffset))
                {
                    raRepeatOfst = (int)((long)tempData[ispIdx] / (int)Math.Pow(2, NFCFG.raBlkOffset));

                    // A header that cannot be read is skipped unless the device stopped
                    // responding. For a header that does read, the byte at offset 147 of the
                    // returned table gives the page at which the setting is loaded from the same
                    // block.
                    if (!HLF_ReadISPHeader(raRepeatOfst, (byte)(tempData[ispIdx] & 0xFF), out bootBlkSettingTable))
                    {
                        if (errCode == CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
                        {
                            return false;
                        }
                        errCode = 0;
                    }
                    else
                    {
                        if (!GetBookBlkSetting(domainIdx, raRepeatOfst, bootBlkSettingTable[ispHeaderBootBlkSettingOfstWithInFlg + 29]))
                        {
                            // A READ_ECC_FAIL result means this copy failed and is skipped. Any other
                            // error ends the load.
                            if (errCode == CommonSetting.ERRCode.READ_ECC_FAIL)
                            {
                                errCode = 0;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            readRetryIdx++;
                        }
                    }
                }
            }
            // No valid copy from the ISP headers means there are no settings to go on, so the load
            // fails with LOAD_ISP_HEADER_FAIL.
            if (readRetryIdx == 0)
            {
                errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
                return false;
            }
            else
            {
                // Each HLF boot block setting table entry that IsBlockRecord reports as unrecorded
                // is loaded from its own block and page. READ_ECC_FAIL skips the entry, and any
                // other error ends the load.
                for (byte hlfOfstIdx = 0; hlfOfstIdx < MPParameters[domainIdx].mpBootBlkConfig.GetNumOfHLFBootBlkSettingTable(); hlfOfstIdx++)
                {
                    if (!MPParameters[domainIdx].mpBootBlkConfig.IsBlockRecord(hlfOfstIdx))
                    {
                        int blkIdxToRead = MPParameters[domainIdx].mpBootBlkConfig.GetHLFBootBLKSettingBlkIdx(hlfOfstIdx);
                        byte pageIdxToRead = MPParameters[domainIdx].mpBootBlkConfig.GetHLFBootBLKSettingPageIdx(hlfOfstIdx);

                        if (!GetBookBlkSetting(domainIdx, blkIdxToRead, pageIdxToRead))
                        {

                            if (errCode == CommonSetting.ERRCode.READ_ECC_FAIL)
                            {
                                errCode = 0;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            readRetryIdx++;
                        }
                    }
                }

                if (readRetryIdx == 0)
                {
                    errCode = CommonSetting.ERRCode.LOAD_ISP_HEADER_FAIL;
                    opResult = false;
                }
                else
                {
                    errCode = 0;
                }
            }
            return opResult;
        }




        /// <summary>
        /// Create the MPParameter object. Used by DGFlow_MainCtrlXL.DGFlow_MainCtrlXL() internally.
        /// 创建MPParameter对象。使用了DGFlow_MainCtrlXL.DGFlow_MainCtrlXL()内部。
        /// </summary>
        public virtual void HLF_AddMPParameters()
        {
            // Appends a new domain entry and binds it to this controller's NF config, port, IO
            // object and IC version. It then initializes its FTL parameters and boot block config.
            // The shared SortingResults is reset on every call.
            MPParameters.Add(new MPParameter());
            MPParameters[MPParameters.Count - 1].NFCFG = NFCFG;
            MPParameters[MPParameters.Count - 1].portMappingIdx = (byte)portMappingIdx;
            MPParameters[MPParameters.Count - 1].GalnotoIO = this.GalnotoIO;
            MPParameters[MPParameters.Count - 1].icVer = icVer;

            MPParameters[MPParameters.Count - 1].InitialFTLParameter();
            MPParameters[MPParameters.Count - 1].InitialMpBootBlkConfig(true);
            SortingResults.NFCFG = NFCFG;
            SortingResults.portMappingIdx = portMappingIdx;
            SortingResults.InitialSortingResult();
            // isPassLowHighLvlFormat is indexed by the new domain's position, so it must have room
            // for every domain added.
            isPassLowHighLvlFormat[MPParameters.Count - 1] = true;

            errCode = 0;
        }

        private bool Engi_ReadMainFlow()
        {
            // Reads manufacture data for every domain. It first marks all manufacture tables
            // invalid, then sets up the physical CE map from vendor info, sends the ink die MP ISP
            // and NF config, and finally selects each domain's CE and reads its data. The first
            // step that fails stops the flow.
            LogDGFlow.WriteLogFile(portMappingIdx, "[Enter] [MFTFlow_ReadMainFlow()]");
            bool opResult = true;

            for (byte i = 0; i < MPParameters.Count; i++)
            {
                MPParameters[i].manufactureClass.SetInvalidManufactureTable();
            }

            byte[] venderInfo = new byte[512];
            // If the vendor info read fails, opResult and errCode record it but the flow carries
            // on with the buffer as read.
            if (!GalnotoIO.ROMFunction_GetDeviceVendorInfo(venderInfo))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [DEVICE_NOT_RESPONSE] [ROMFunction_GetDeviceVendorInfo!!!]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                opResult = false;
            }

            // Vendor info byte 16 at 0x51 or above takes the four CE map entries directly from
            // bytes 400 to 403. Below that, byte 400 equal to 1 sets entry 0 to 0, and byte 401
            // equal to 1 sets entry 1 to 2. Entries whose byte is not 1 keep their earlier values.
            if (venderInfo[16] >= 0x51)
            {
                physicalCEIdxMap[0] = venderInfo[400];
                physicalCEIdxMap[1] = venderInfo[401];
                physicalCEIdxMap[2] = venderInfo[402];
                physicalCEIdxMap[3] = venderInfo[403];
            }
            else
            {
                if (venderInfo[400] == 0x01)
                {
                    physicalCEIdxMap[0] = 0;
                }

                if (venderInfo[401] == 0x01)
                {
                    physicalCEIdxMap[1] = 2;
                }
            }

            if (!SendInkDieMPISP())
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [SendInkDieMPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            };

            if (!SendNFCfg2MPISP(0))
            {
                LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [SendNFCfg2MPISP()]");
                errCode = CommonSetting.ERRCode.DEVICE_NOT_RESPONSE;
                return false;
            };

            for (byte i = 0; i < MPParameters.Count; i++)
            {
                // Each domain selects its CE from the physical CE map.
                if (!SelectPhysicalCE(physicalCEIdxMap[i]))
                {
                    LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [InitialEraseMPFlow()]");
                    return false;
                }

                if(!MPParameters[i].manufactureClass.GetMFDataFromNF())
                {
                    LogDGFlow.WriteLogFile(portMappingIdx, "[ERR] [GetMFDataFromNF()]");
                    return false;
                }
            }

            LogDGFlow.WriteLogFile(portMappingIdx, "[Done ] [MFTFlow_ReadMainFlow()]");

            return opResult;
        }

        /// <summary>
        /// Set FW parameter from NF. Used by DGFlow_MainCtrlXL.HLF_SelfTestByDG() internally.
        /// 设置FW参数从设置。使用了DGFlow_MainCtrlXL.HLF_SelfTestByDG()内部。
        /// </summary>
        /// <param name="hlfInfo">
        /// Recorded the operations and parameters of the high level format sorting in the sorting tool side.
        /// 记录的排序工具方面的高阶格式排序操作和参数。
        /// </param>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_SetFWParasFromNF(HLF_Info hlfInfo)
        {
            // Rebuilds every domain for high level format. The order matters: the firmware table
            // is fetched, domains are created, manufacture data is read, and then each domain
            // loads its ISP header settings before its bad block table. The bad block step reads
            // numTotalBlk, numSlcBlk, tlcBlkStart and slcRemapTable for the domain, so these must
            // already be set.
            LogDGFlow.WriteLogFile(portMappingIdx, "[Enter] [HLF_SetFWParasFromNF()]");
            bool opResult = true;
            List<HLF_FWBBTInfo> fwBBTInfo = new List<HLF_FWBBTInfo>();
            // A new list replaces MPParameters, so every domain is rebuilt from scratch and
            // earlier domain state is dropped.
            MPParameters = new List<MPParameter>();

            #region Get the MP parameters from the FW
            if (hlfInfo.isFWRunning)
            {
                // The firmware table is fetched only when the firmware is running and the UI does
                // not skip it. In every other case fwBBTInfo stays empty and is never indexed.
                if (!UISetting.ManufactureOption.isHLFSkipFWWLTable)
                {
                    if (!HLF_GetWLTInFTL(ref fwBBTInfo, hlfInfo))
                    {
                        return false;
                    }
                }
            }
            numOfCE = 0;

            // One domain is created for each CE reported in hlfInfo, and numOfCE counts them.
            for (byte i = 0; i < hlfInfo.pendriveCECnt; i++)
            {
                numOfCE++;
                HLF_AddMPParameters();
            }

            if (hlfInfo.isFWRunning)
            {
                // The else belongs to the inner if. The manufacture tables are marked valid only
                // when the read succeeds. A failure other than DEVICE_NOT_RESPONSE leaves them
                // invalid and lets the format continue.
                if (UISetting.SortingSetting.COMMON.isEnableManuInfoBlk)
                    if (!MFTFlow_ReadMainFlow())
                    {
                        if (errCode == CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        for (byte i = 0; i < MPParameters.Count; i++)
                        {
                            MPParameters[i].manufactureClass.SetValidManufactureTable();
                        }
                    }
            }
            #endregion

            #region Set the nf, mp, ftltable , initial global parameters from fw when the fw is running
            for (byte i = 0; i < MPParameters.Count; i++)
            {
                if (!HLF_CheckISPHeaderStatus(i))
                {
                    return false;
                }

                // Sorting tool versions below 1103 read firmware parameters straight from the ISP
                // header. Version 1103 and later first load the boot block setting tables and then
                // read the parameters.
                if (hlfInfo.sortingToolVersion < 1103)
                {
                    if (!HLF_GetAndSetFWParaFromISPHeader(hlfInfo, i))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!HLF_LoadBootBlkTableSettingFromNF(i))
                    {
                        return false;
                    }
                    if (!HLF_GetFWParaFromISPHeader_1103(i, hlfInfo))
                    {
                        return false;
                    }
                }
                // A running firmware supplies the bad block table, which HLF_SetFTLParaFromFWBBT
                // merges with the flash copy for version 1103 or later. Otherwise the table comes
                // only from the flash copies.
                if (hlfInfo.isFWRunning)
                {
                    if (!HLF_SetFTLParaFromFWBBT(hlfInfo, i, fwBBTInfo))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!HLF_ManualGetBBT(i))
                    {
                        return false;
                    }
                }
            }
            #endregion
            LogDGFlow.WriteLogFile(portMappingIdx, "[Done ] [HLF_SetFWParasFromNF()]");
            return opResult;
        }

        /// <summary>
        /// Scan the boot block setting tables of all ISP header blocks.
        /// 扫描所有ISP头块的Boot Blk配置表。
        /// </summary>
        /// <param name="domainIdx">
        /// Domain index
        /// </param>
        /// <returns>
        /// True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_ScanBootBlkSettingTalbe(byte domainIdx)
        {
            // For each ISP header block, tries the SLC page indices in order and stops at the
            // first page whose boot block setting loads. Errors other than DEVICE_NOT_RESPONSE are
            // cleared and the next page is tried. A device that stops responding returns false.
            // Otherwise the method returns true, even if no block loaded.
            bool opResult = true;

            List<int> ispHeaderList = new List<int>(new ISPheader.SetISPHeaderAddr(NFCFG) { icVer = icVer }.GetISPHeaderBlockList());
            byte[] slcPageIdxList = NFInfo.GetSLCPageIdx(NFCFG, true);

            for (int ispHeaderIdx = 0, validRetryCnt = 0; ispHeaderIdx < ispHeaderList.Count; ispHeaderIdx++)
            {
                for (int slcIdxOfst = 0; slcIdxOfst < slcPageIdxList.Length; slcIdxOfst++)
                {
                    if (GetBookBlkSetting(domainIdx, ispHeaderList[ispHeaderIdx], slcPageIdxList[slcIdxOfst]))
                    {
                        validRetryCnt++;
                        break;
                    }
                    else
                    {
                        if (errCode == CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
                        {
                            return false;
                        }
                        else
                        {
                            errCode = 0;
                        }
                    }
                }
            }

            return opResult;
        }

        private bool HLF_ReInkDieExtPage(byte domainIdx)
        {
            bool opResult = true;

            // The ISP header block list and SLC page order are taken the same way as in
            // HLF_ScanBootBlkSettingTalbe.
            List<int> ispHeaderList = new List<int>(new ISPheader.SetISPHeaderAddr(NFCFG) { icVer = icVer }.GetISPHeaderBlockList());
            byte[] slcPageIdxList = NFInfo.GetSLCPageIdx(NFCFG, true);
            byte[] inkExtPageData = new byte[1024];
            int validRetryCnt = 0;

            // An operationFlag of 16 uses a 2 KiB buffer for the ink die extended page, and every
            // other value uses 1 KiB.
            if (NFCFG.operationFlag == 16)
            {
                inkExtPageData = new byte[1024 * 2];
            }
            else
            {
                inkExtPageData = new byte[1024 * 1];
            }

            for (int ispHeaderIdx = 0; ispHeaderIdx < ispHeaderList.Count; ispHeaderIdx++)
            {
                for (int slcIdxOfst = 0; slcIdxOfst < slcPageIdxList.Length; slcIdxOfst++)
                {
                    if (HLF_GetInkDieExtPageData(domainIdx, ispHeaderList[ispHeaderIdx], slcPageIdxList[slcIdxOfst], ref inkExtPageData))
                    {
                        // A page counts as valid only when its bytes 614 to 617 equal these four
                        // fixed values. The first valid page ends the search within that ISP
                        // header block.
                        if (((inkExtPageData[614] == 0x27) && (inkExtPageData[615] == 0x99) && (inkExtPageData[616] == 0x60) && (inkExtPageData[617] == 0x85)))
                        {
                            validRetryCnt++;
                            break;
                        }
                    }
                    else
                    {
                        // As in the scan above, only DEVICE_NOT_RESPONSE ends the search. Other
                        // read errors are cleared and the next page is tried.
                        if (errCode == CommonSetting.ERRCode.DEVICE_NOT_RESPONSE)
                        {
                            return false;
                        }
                        else
                        {
                            errCode = 0;
                        }
                    }
                }
            }
            return opResult;
        }

        private bool HLF_ReBBT()
        {
            // Gathers the ISP header block list and SLC page indices with the same calls as the
            // scan methods and returns true.
            bool opResult = true;
            List<int> ispHeaderList = new List<int>(new ISPheader.SetISPHeaderAddr(NFCFG) { icVer = icVer }.GetISPHeaderBlockList());
            byte[] slcPageIdxList = NFInfo.GetSLCPageIdx(NFCFG, true);
            byte[] bbtData = new byte[8*1024]; 

            for (int ispHeaderIdx = 0, validRetryCnt = 0; ispHeaderIdx < ispHeaderList.Count; ispHeaderIdx++)
            {
                for (int slcIdxOfst = 0; slcIdxOfst < slcPageIdxList.Length; slcIdxOfst++)
                {
                }
            }
            return opResult;
        }

        /// <summary>
        /// Allocate LBA capacity for each MP domain. Used by DGFlow_MainCtrlXL.HLF_SelfTestByDG() internally.
        /// 分配LBA容量为每个多平面域。使用了DGFlow_MainCtrlXL.HLF_SelfTestByDG()内部。
        /// </summary>
        /// <returns>
        /// The operation result. True for success, false for failure.
        /// 操作结果。真正的成功，虚假的失败。
        /// </returns>
        private bool HLF_AllocateUserCapacity(ref List<MPParameter> mpParameter)
        {
            // Chooses single-domain or multi-domain capacity allocation from the count of the
            // MPParameters field, not from the list passed in. The chosen routine receives
            // mpParameter by reference and may update it. Any failure returns false.
            bool opResult = true;
            if (MPParameters.Count == 1)
            {
                if (!HLF_SetSingleDomainUserCapactiy(ref mpParameter))
                {
                    return false;
                }
            }
            else
            {
                if (!HLF_SetMultiDomainUserCapactiy(ref mpParameter))
                {
                    return false;
                }
            }
            return opResult;
        }

        #endregion HighLvlFormat methods
    }
}
