/*
 * Moves the settings on this form between its controls and the shared UISetting object, checks
 * them before a test run, and keeps the serial-number Begin, End, Mask and Length fields
 * consistent with one another. UpdateSortingUIClass copies the label texts, colours and detection
 * checkboxes into UISetting.SortingResultUI. CheckUIParameters first runs CheckUSBSerialNumber,
 * which may rewrite the Begin text, and only then compares field lengths. The Mask TextChanged, SN
 * Length and generate-method handlers each rewrite the Begin, End and Mask boxes, so editing any
 * one of them can overwrite the others. The remaining handlers enable or disable controls by mode,
 * and one of them loads a port-mapping INI file into UISetting.USBPortMappingOption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;

namespace MelteRio
{
    #region  FormUISetting

    public partial class FormUISetting : Form
    {

        /// <summary>
        /// 讀UI上的值更新ClassInformation 
        /// </summary>
        public void UpdateSortingUIClass()
        {
            // ************************************************
            //    Step1 : 判斷當下語系，
            //            取得index (英文0 繁中1 簡中2)
            // ************************************************  
            int languageIndex = 0;

            // Only the exact culture names zh-TW and zh-CN select rows 1 and 2 of BackLanguage.
            // Every other culture falls to row 0, including en-US, zh-HK and en-GB.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-TW":
                    languageIndex = 1;
                    break;
                case "zh-CN":
                    languageIndex = 2;
                    break;
                case "en-US":
                    languageIndex = 0;
                    break;
                default:
                    languageIndex = 0;
                    break;

            }

            // ************************************************
            //    Step2 : 讀Label Setting 並更新至UISetting 
            // ************************************************  

            //一次一個groupbox地更新
            foreach (GroupBox eachGP in panel1.Controls.OfType<GroupBox>())
            {
                foreach (TextBox eachTB in eachGP.Controls.OfType<TextBox>())
                {                 
                    // The slot comes from the last character of the TextBox name, so a box whose
                    // name ends in 3 fills slot 3. Only slots 0 to 9 can be reached this way. If a
                    // name inside these group boxes does not end in a digit, Convert.ToInt32
                    // throws a FormatException and the rest of the update does not run.
                    int uiindex = Convert.ToInt32(eachTB.Name.Substring(eachTB.Name.Length - 1, 1));

                    //儲存至暫存中
                    UISetting.SortingResultUI.BackLanguage[languageIndex][uiindex] = eachTB.Text;                    
                }
            }



            // ************************************************
            //    Step3 : 讀標記原廠資訊 並更新至UISetting 
            // ************************************************  
            UISetting.SortingResultUI.HLForamtPass = tbUIMsg0.Text;        
            // Each message field is read from a fixed TextBox in pairs: pass at the even index,
            // fail at the odd index. Renumbering tbUIMsg0 to tbUIMsg9 therefore changes which
            // result each text belongs to.
            UISetting.SortingResultUI.HLForamtFail = tbUIMsg1.Text;       
            UISetting.SortingResultUI.BurnInPass = tbUIMsg2.Text;          
            UISetting.SortingResultUI.BurnInFail = tbUIMsg3.Text;         
            UISetting.SortingResultUI.ForamtPass = tbUIMsg4.Text;         
            UISetting.SortingResultUI.ForamtFail = tbUIMsg5.Text;       
            UISetting.SortingResultUI.SpeedPass = tbUIMsg6.Text;           
            UISetting.SortingResultUI.SpeedFail = tbUIMsg7.Text;
            UISetting.SortingResultUI.MultiCEPass = tbUIMsg8.Text;          
            UISetting.SortingResultUI.MultiCEFail = tbUIMsg9.Text;

            // ************************************************
            //    Step4 : UI樣式 並更新至UISetting 
            // ************************************************  
            UISetting.SortingResultUI.FontSize = Convert.ToByte(tbLableFontSize.Text);
            // The colours are read from each swatch label's BackColor, not from a colour picker.
            // Whatever sets a swatch's background is therefore what gets stored. The font size
            // line above uses Convert.ToByte, which throws on non-numeric text or a value above
            // 255, before any colour is stored.
            UISetting.SortingResultUI.FontColorPass = lbFontPass.BackColor;
            UISetting.SortingResultUI.FontColorFail = lbFontFail.BackColor;
            UISetting.SortingResultUI.LableBgColorPass = lbBgPass.BackColor;
            UISetting.SortingResultUI.LableBgColorFail = lbBgFail.BackColor;

            //新增3種框框顏色 2013/07/19
            UISetting.SortingResultUI.LableDetectNomal = lbDetectNomal.BackColor;
            // The three detection colours for normal, single and double state come from swatch
            // labels in the same way as the pass and fail colours.
            UISetting.SortingResultUI.LableDetectSingleCE = lbDetectSingle.BackColor;
            UISetting.SortingResultUI.LableDetectDoubleCE = lbDetectDouble.BackColor;

            // ************************************************
            //    Step5 : 偵測訊息 並更新至UISetting 
            // ************************************************  

            foreach (CheckBox eachCB in gpMPDetial.Controls.OfType<CheckBox>())
            {
                // The port index comes from the last two characters of the CheckBox name, so a
                // name ending in 07 writes index 7. Every CheckBox in gpMPDetial must end in two
                // digits. Otherwise Convert.ToInt32 throws.
                int portnumber = Convert.ToInt32(eachCB.Name.Substring(eachCB.Name.Length - 2, 2));
                UISetting.SortingResultUI.MsgDetialStatus[portnumber] = eachCB.Checked;

                // The display name comes from the CheckBox Tag, not its Text. Convert.ToString
                // turns a null Tag into an empty string.
                UISetting.SortingResultUI.MsgDetialName[portnumber] = Convert.ToString(eachCB.Tag);
            }

        
        }

        /// <summary>
        /// 開始測試前，檢查參數是否有設定完全
        /// </summary>
        /// <returns></returns>
        public bool CheckUIParameters()
        {
            // Every check below always runs and only clears this flag, so one call can show
            // several error dialogs in a row. The result is true only when no check failed.
            bool isOK = true;  

            //檢查是否有修改SN Mask
            CheckUSBSerialNumber();

            // In user mode the option list is cut down to its first item. The selection is set to
            // 0 before removing items so that it stays on an item that remains. Item 2 is removed
            // before item 1 so that index 1 still refers to the original second entry. Once the
            // list has a single item, later calls remove nothing.
            if (CommonSetting.CommonSetting.enableEngineeringMode)
            {
                //for 工程師模式 所有測試都開啟
            }
            else
            {
                //fot 使用者模式，只開啟顯示測試過程的低階測試
                //(卡量產使用者的邏輯的測試關閉)
                comboBox_OptiOption.SelectedIndex = 0;
                if (comboBox_OptiOption.Items.Count > 2)
                {
                    comboBox_OptiOption.Items.RemoveAt(2);
                }
                if (comboBox_OptiOption.Items.Count > 1)
                {
                    comboBox_OptiOption.Items.RemoveAt(1);
                }
            }

            //Label不該是空的
            if (textBox_DiskLabel.Text == "")
            {
                // The disk label is required even when disk formatting is switched off, because
                // this check does not look at checkBox_isEnableFormatDisk.
                isOK = false;
                MessageBox.Show(" Disk Label is Empty.\r\n Please check Disk Label in the \"File System Setting of Manufactory Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
               
            }

            //檢查Prelaod有沒有指向路徑
            if (checkBox_Preload.Checked)
            {
                // The preload path is only required while Preload is checked. Unchecking Preload
                // also clears this box, in checkBox_MF_Preload_CheckedChanged.
                if (textBox_PreloadPath.Text == "")
                {
                    isOK = false;
                    MessageBox.Show(" Preload Path is Empty.\r\n Please check Preload Path",
                                    "MP Tool UI Parameter Error!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }

            //VID不該是空的
            if (textBox_DescVID.Text == "")
            {
                // VID and PID are only tested for being non-empty here. KeyPress handling for
                // these boxes is not part of this check.
                isOK = false;
                MessageBox.Show(" VID is Empty.\r\n Please check VID in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //PID不該是空的
            if (textBox_DescPID.Text == "")
            {
                isOK = false;
                MessageBox.Show(" PID is Empty.\r\n Please check PID in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //Manufacturer Name不該是空的
            if (textBox_DescManufacName.Text == "")
            {
                isOK = false;
                MessageBox.Show(" Manufacturer Name is Empty.\r\n Please check Manufacturer Name in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //Manufacturer Name不該是空的
            if (textBox_DescManufacName.Text == "")
            {
                isOK = false;
                MessageBox.Show(" Manufacturer Name is Empty.\r\n Please check Manufacturer Name in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //Product Name不該是空的
            if (textBox_DescProductName.Text == "")
            {
                isOK = false;
                MessageBox.Show(" Product Name is Empty.\r\n Please check Product Name in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //Vendor Name不該是空的
            if (textBox_InquiryVendorName.Text == "")
            {
                isOK = false;
                MessageBox.Show(" Vendor Name is Empty.\r\n Please check Vendor Name in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            //Product Name不該是空的
            if (textBox_InquiryProductName.Text == "")
            {
                isOK = false;
                MessageBox.Show(" Product Name is Empty.\r\n Please check Product Name in the \"Description of USB Tab.\"",
                                "MP Tool UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            //然後更改格式
            if (comboBox_SNGenerateMethod.SelectedIndex != 0)
            {
                //SN的開頭 末端 與 Mask的長度必須一致
                if (textBox_SNBegin.Text.Length != int.Parse(comboBox_SNLength.Text))
                {
                    // These length checks run for every generate method except 0, so method 3 is
                    // also checked even though its fields are disabled. With SN Length 8, the
                    // Begin, End and Mask fields must each be exactly 8 characters. int.Parse
                    // throws if the Length box text is empty or not numeric.
                    isOK = false;
                    MessageBox.Show(" \"Serial Number Begin\"'s Length is not the same as \"Serial Number Length\".\r\n Please check Serial Number in the \"Serial Number of USB Tab.\"",
                                    "MP Tool UI Parameter Error!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                }
                if (textBox_SNEnd.Text.Length != int.Parse(comboBox_SNLength.Text))
                {
                    isOK = false;
                    MessageBox.Show(" \"Serial Number End Length\"'s is not the same as \"Serial Number Length\".\r\n Please check Serial Number in the \"Serial Number of USB Tab.\"",
                                    "MP Tool UI Parameter Error!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                if (textBox_SNMask.Text.Length != int.Parse(comboBox_SNLength.Text))
                {
                    isOK = false;
                    MessageBox.Show(" \"Serial Number Mask Length\"'s is not the same as \"Serial Number Length\".\r\n Please check Serial Number in the \"Serial Number of USB Tab.\"",
                                    "MP Tool UI Parameter Error!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }

            //讀取標準值
            try
            {
                // The value is parsed only to prove the field is numeric and is then discarded.
                // Double.Parse uses the current culture, so whether a string like 1,5 is accepted
                // depends on the thread's regional settings.
                Double WLimit = Double.Parse(textBox_RWTestWLimit.Text.Trim());

            }
            catch
            {
                isOK = false;
                MessageBox.Show(" \"Error! 測試標準Write欄位資料輸入錯誤！ ",
                                "UI Parameter Error!",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

            }
            try
            {
                // As with the write limit, any parse failure is caught and reported, including an
                // empty field.
                Double RLimit = Double.Parse(textBox_RWTestRLimit.Text.Trim());
            }
            catch
            {
                isOK = false;
                MessageBox.Show(" \"Error! 測試標準Read欄位資料輸入錯誤！ ",
                                 "UI Parameter Error!",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
            }


            //若是開啟手動群組，則下面的Port號碼要填滿
            int fixPortCount = 0;
            // For manual mapping, a hub entry of "-1" counts as unassigned. The count of assigned
            // entries must equal the chosen port count exactly. For example, 4 chosen ports with 3
            // assigned hubs fails, and so do 5 assigned hubs.
            if (comboBox_PortMappingMethod.SelectedIndex == 1)
            {
                //看看有沒有填滿
                for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
                {
                    if ( !(UISetting.USBPortMappingOption.assignPortHubNumber[i] == "-1"))
                    {
                        fixPortCount++;
                    }
                }
                //有沒有填滿Port
                if (fixPortCount != int.Parse(comboBox_AssignPortNumbers.Text))
                {
                    isOK = false;
                    MessageBox.Show ("Port Mapping is not Finished!",
                                "MP Tool UI Parameter Error!",
                                 MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                }            
            }

            // The caller gets false if any check above failed. All messages have already been
            // shown by then.
            return isOK;
        }

        /// <summary>
        /// event -清除PortMapping資訊
        /// </summary>
        public void ClearPortMappingInfo()
        {

            //清除PortList
            checkedListBox_PortMappingList.Items.Clear();
            
            //顯示Port
            for (int i = 0; i < USB_MAX_PORT_NUMBER; i++)
            {
                // The list is rebuilt from empty with one-based, two-digit labels: index 0 becomes
                // Logical Port 01 and index 15 becomes Logical Port 16.
                checkedListBox_PortMappingList.Items.Insert(i, "Logical Port " + String.Format("{0:D2}", i + 1));
            }

            // The porting table in UISetting is reset after the visible list is rebuilt, so both
            // start from the same cleared state.
            UISetting.USBPortMappingOption.ResetPortingTable();   

            //更新指示訊息
            textBox_PortMappingMainInfo.Text = "";
            // The status box goes back to blank and white. button_LoadPortMappingIni_Click later
            // colours it green on success or red on a read error.
            textBox_PortMappingMainInfo.BackColor = Color.White;              

        }

        /// <summary>
        /// 計算自訂欄位剩餘可用的Bytes
        /// </summary>
        private void UpdateValidBytes()
        {
            // The custom fields share a budget of 256 bytes. Each enabled field subtracts its
            // length. For example, fields 00 and 01 enabled with lengths 100 and 200 leave -44,
            // which is shown in red.
            int leftBytes = 256;

            // The two arrays are paired by position, so enableBoxes[i] controls lengthBoxes[i].
            // When a field is added, both arrays must grow together and in the same order.
            CheckBox[] enableBoxes =
            {
                checkBox_IsEnableMFCC00, checkBox_IsEnableMFCC01, checkBox_IsEnableMFCC02,
                checkBox_IsEnableMFCC03, checkBox_IsEnableMFCC04, checkBox_IsEnableMFCC05,
                checkBox_IsEnableMFCC06, checkBox_IsEnableMFCC07, checkBox_IsEnableMFCC08,
                checkBox_IsEnableMFCC09, checkBox_IsEnableMFCC10, checkBox_IsEnableMFCC11,
                checkBox_IsEnableMFCC12, checkBox_IsEnableMFCC13, checkBox_IsEnableMFCC14
            };
            ComboBox[] lengthBoxes =
            {
                comboBox_MFCCLen00, comboBox_MFCCLen01, comboBox_MFCCLen02,
                comboBox_MFCCLen03, comboBox_MFCCLen04, comboBox_MFCCLen05,
                comboBox_MFCCLen06, comboBox_MFCCLen07, comboBox_MFCCLen08,
                comboBox_MFCCLen09, comboBox_MFCCLen10, comboBox_MFCCLen11,
                comboBox_MFCCLen12, comboBox_MFCCLen13, comboBox_MFCCLen14
            };

            //扣除每個啟用欄位的長度
            for (int i = 0; i < enableBoxes.Length; i++)
            {
                if (enableBoxes[i].Checked && lengthBoxes[i].Text != "")
                {
                    try
                    {
                        // Length text that does not parse is skipped silently and costs nothing
                        // from the budget. Empty text is filtered out before this point.
                        leftBytes -= int.Parse(lengthBoxes[i].Text);
                    }
                    catch
                    {
                    }
                }
            }

            //超出時以紅字顯示
            if (leftBytes < 0)
            {
                label_LeftBytes.ForeColor = Color.Red;
            }
            else
            {
                label_LeftBytes.ForeColor = Color.Black;
            }
            // The label shows the remaining count even when it is negative, for example 剩餘: -44
            // Bytes.
            label_LeftBytes.Text = "剩餘: " + leftBytes.ToString() + " Bytes";
        }

        /// <summary>
        /// Button 組態Port命名
        /// </summary>
        private void comboBox_port_mapping_method_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is automatic mapping and index 1 is manual. Index 3 disables every mapping
            // control. Any other index, such as 2, is treated as hardware mode.
            if (comboBox_PortMappingMethod.SelectedIndex == 0)
            {
                //自動
                button_AutoAssignPort.Enabled = false;
                button_ManualAssignPort.Enabled = false;

                // *************************
                // 連接埠別指定順序
                //      初始化狀態 
                // *************************
                comboBox_SBPortOrder.Enabled = false;
                // In automatic mode only the port-count box stays usable. The assign buttons and
                // the INI loader are disabled.
                comboBox_AssignPortNumbers.Enabled = true;
                button_AutoAssignPort.Enabled = false;
                button_ManualAssignPort.Enabled = false;
                button_LoadPortMappingINI.Enabled = false;

            }
            else if (comboBox_PortMappingMethod.SelectedIndex == 1)
            {
                //手動     
                button_AutoAssignPort.Enabled = true;
                button_ManualAssignPort.Enabled = true;

                // *************************
                // 連接埠別指定順序
                //      初始化狀態 
                // *************************
                comboBox_SBPortOrder.Enabled = false;
                comboBox_AssignPortNumbers.Enabled = true;
                // Manual mode is the only mode that enables the INI loader. CheckUIParameters
                // checks that the port hub numbers are filled only in this mode.
                button_LoadPortMappingINI.Enabled = true;
            }          
            else if (comboBox_PortMappingMethod.SelectedIndex == 3)
            {
                // *************************
                // 連接埠別指定順序
                //      初始化狀態 
                // *************************
                comboBox_SBPortOrder.Enabled = false;
                // Mode 3 locks the port-count box as well, so its current value stays as it is.
                comboBox_AssignPortNumbers.Enabled = false;
                button_AutoAssignPort.Enabled = false;
                button_ManualAssignPort.Enabled = false;
                button_LoadPortMappingINI.Enabled = false;

            }
            else
            {
                //硬體模式
                //自動分配PORT NUMBER
                button_AutoAssignPort.Enabled = false;
                button_ManualAssignPort.Enabled = false;

                // *************************
                // 連接埠別指定順序
                //      初始化狀態 
                // *************************
                comboBox_SBPortOrder.Enabled = true;
                comboBox_AssignPortNumbers.Enabled = false;
               
                // Hardware mode locks the port count and forces it to the item 16. The SB port
                // order box is enabled only in this branch.
                comboBox_AssignPortNumbers.SelectedItem = "16";
                button_AutoAssignPort.Enabled = false;
                button_ManualAssignPort.Enabled = false;
                button_LoadPortMappingINI.Enabled = false;

            }
        }

        /// <summary>
        /// Button - 選取群組中State別代表什麼燈號的Event
        /// </summary>
        private void comboBox_LEDSettingType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //決定換燈號以哪種方式決定
            if (comboBox_LEDSettingType.SelectedIndex == 0)
            {
                //套用群組方式
                comboBox_LEDReadyState.Enabled = false;
                // Group mode locks the three state boxes and fixes them at Ready 4, During MP 2
                // and MP Done 5. Each combo must hold at least that many items plus one, or
                // setting SelectedIndex throws.
                comboBox_LEDDuringMPState.Enabled = false;
                comboBox_LEDMPDoneState.Enabled = false;

                //Port決定態
                comboBox_LEDReadyState.SelectedIndex = 4;
                comboBox_LEDDuringMPState.SelectedIndex = 2;
                //群組結果狀態
                comboBox_LEDMPDoneState.SelectedIndex = 5;

            }
            else
            {
                // Other setting types unlock the boxes and reset only MP Done to 5. Ready and
                // During MP keep whatever was selected before.
                comboBox_LEDReadyState.Enabled = true;
                comboBox_LEDDuringMPState.Enabled = true;
                comboBox_LEDMPDoneState.Enabled = true;

                //群組結果狀態
                comboBox_LEDMPDoneState.SelectedIndex = 5;

            }
        }

        /// <summary>
        /// Button - 依序號長度與產生準則決定 SN Mask的狀態
        /// </summary>
        private void comboBox_SNGenerateMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Method 3 disables all serial fields, including Length. Method 0 disables Begin, End
            // and Mask but keeps Length. Methods 1 (Dec) and 2 (Hex) enable everything and rebuild
            // the End value from the mask.
            if (comboBox_SNGenerateMethod.SelectedIndex == 3)
            {
                //如果直接讀UFD 序號的狀態
                comboBox_SNLength.Enabled = false;
                textBox_SNBegin.Enabled = false;
                textBox_SNEnd.Enabled = false;
                textBox_SNMask.Enabled = false;
            }
            else if (comboBox_SNGenerateMethod.SelectedIndex == 0)
            {
                //序號依Port號碼決定，Begin--End無作用
                textBox_SNBegin.Enabled = false;
                textBox_SNEnd.Enabled = false;
                textBox_SNMask.Enabled = false;

                //剩餘字元 清空
                label_SNLeft.Text = "";
                // Method 0 clears the remaining-characters hint, because no mask is used in this
                // mode.
                comboBox_SNLength.Enabled = true;
            }
            else 
            {
                textBox_SNBegin.Enabled = true;
                textBox_SNEnd.Enabled = true;
                textBox_SNMask.Enabled = true;
                comboBox_SNLength.Enabled = true;

                //依照 模式，修改正確 Mask Code方式
                if (comboBox_SNLength.Text != "")
                {
                    //MASK符號的顯示
                    if (textBox_SNMask.Text.Length < int.Parse(comboBox_SNLength.Text))
                    {
                        // The hint shows how many mask characters are still missing. For example,
                        // SN Length 8 with mask AB## shows Left Char:4.
                        label_SNLeft.Text = "Left Char:" + (int.Parse(comboBox_SNLength.Text) - textBox_SNMask.Text.Length);
                    }
                    else
                    {
                        label_SNLeft.Text = "";
                    }

                    //將Mask組出來
                    char[] maskchar = new char[int.Parse(comboBox_SNLength.Text)];
                    // maskchar is as long as SN Length. Positions past the end of the mask stay
                    // '\0', which marks them as having no mask character. This relies on the mask
                    // not being longer than SN Length.
                    int length;

                    // 逐位將SN MASK化
                    for (length = 0; length < textBox_SNMask.Text.Length; length++)
                    {
                        maskchar[length] = textBox_SNMask.Text[length];                   
                    }

                    //調整結尾格式
                    if (textBox_SNEnd.Text != "")
                    {
                        //結尾MASK
                        char[] endchar = new char[textBox_SNEnd.Text.Length];

                        //Dec
                        if (comboBox_SNGenerateMethod.SelectedIndex == 1)
                        {
                             //照MASK
                            for (length = 0; length < textBox_SNEnd.Text.Length; length++)
                            {
                                // Dec End rebuild. A '#' position becomes 9. A position with a
                                // mask character takes that character. A position with '\0' keeps
                                // the old End character. For example, length 6, mask AB## and End
                                // AB1234 give AB9934.
                                if (maskchar[length] == '#')
                                {
                                    endchar[length] = '9';
                                }
                                else
                                {
                                    endchar[length] = maskchar[length] != '\0' ? maskchar[length] : textBox_SNEnd.Text[length];
                                }
                            } 
                        }
                        //Hex
                        else if (comboBox_SNGenerateMethod.SelectedIndex == 2)
                        {
                            //照MASK
                            for (length = 0; length < textBox_SNEnd.Text.Length; length++)
                            {
                                if (maskchar[length] == '#')
                                {
                                    // Hex follows the same rule as Dec but fills '#' positions
                                    // with F. The same example gives ABFF34.
                                    endchar[length] = 'F';
                                }
                                else
                                {
                                    endchar[length] = maskchar[length] != '\0' ? maskchar[length] : textBox_SNEnd.Text[length];
                                }
                            }                            
                        }

                        //將結尾組回
                        string endnewstring = "";
                        for (length = 0; length < textBox_SNEnd.Text.Length; length++)
                        {
                            endnewstring = endnewstring + endchar[length];
                        }
                        // Only the End box is rewritten here. Begin is adjusted afterwards by the
                        // CheckUSBSerialNumber call at the end of this handler.
                        textBox_SNEnd.Text = endnewstring;
                    }                          
                }
                else
                {
                    //剩餘字元 清空
                    label_SNLeft.Text = "";
                }

            }

            /******************************
             * 當切換模式的時候，
             * 必須檢查參數的正確性
             * ***************************/
            CheckUSBSerialNumber();

        }

        /// <summary>
        /// 第 2 參數，若按下「開始測試」，則會調整產號起始字串(Begin)
        ///             
        ///           此法是為了不讓客戶亂打開始號碼造成產號錯誤
        ///           背後自動調整為Mask最小數目給User知道
        ///           ，防止User填入錯誤資訊造成量產產號Fail
        /// </summary>
        private void CheckUSBSerialNumber()
        {
            //產號方式
            if (comboBox_SNGenerateMethod.SelectedIndex == 1 || comboBox_SNGenerateMethod.SelectedIndex == 2)
            {
                //首先檢查它的Begin與Mask的字串長短是否一致
                if (textBox_SNBegin.Text != "" && textBox_SNMask.Text != "")
                {
                    // This runs only for methods 1 and 2, and only when both Begin and Mask are
                    // non-empty. int.Parse throws if the Length text is empty. The mask must fit
                    // within SN Length.
                    char[] maskchar = new char[int.Parse(comboBox_SNLength.Text)];
                    int length;
                   
                    // 逐位將SN MASK化
                    for (length = 0; length < textBox_SNMask.Text.Length; length++)
                    {
                        maskchar[length] = textBox_SNMask.Text[length];
                    }

                     //取得Begin的結尾化
                    char[] endchar = new char[textBox_SNBegin.Text.Length];


                    // 檢查開始與 MASK的字串
                    for (length = 0; length < textBox_SNBegin.Text.Length; length++)
                    {
                        // 字串在MASK中，OK
                        if (textBox_SNBegin.Text[length] == '#')
                        {
                            // A '#' typed into Begin is kept as it is.
                            endchar[length] = textBox_SNBegin.Text[length];
                        }
                        // 字面與MASK不符，為了防止客戶自行出入資料，故
                        // 依照狀況增加為0之類(Driver端行為一至為0)
                        else
                        {
                             
                            //流水號為DEC 式，但是不得出現 ALPHA 字母
                            if (comboBox_SNGenerateMethod.SelectedIndex == 1)
                            {
                                // In Dec mode any character at or above 'A' in character order
                                // becomes '0', including lowercase letters. Characters below 'A',
                                // such as digits, are kept. For example, Begin AB12 becomes 0012.
                                if(textBox_SNBegin.Text[length] >= 'A')
                                {
                                    endchar[length] = '0';
                                }
                                else
                                {
                                    endchar[length] = textBox_SNBegin.Text[length];
                                }                              
                            }

                            //流水號為Hex 式，檢查下個字元的狀況
                            else if (comboBox_SNGenerateMethod.SelectedIndex == 2)
                            {
                                // In Hex mode Begin characters pass through unchanged. KeyPress
                                // limits typed input to hex digits.
                                endchar[length] = textBox_SNBegin.Text[length];
                            }
                        }
                    }

                    //合理化新的字串
                    string tempstring = "";
                    for (length = 0; length < textBox_SNBegin.Text.Length; length++)
                    {
                        tempstring = tempstring + endchar[length];
                    }
                    //回傳為新的字串
                    textBox_SNBegin.Text = tempstring;

                }

            }
        }

        /// <summary>
        /// While isFirstTimeEnter is true, mask changes leave Begin and End untouched. After that,
        /// each mask edit fully regenerates both fields and discards anything typed into them.
        /// </summary>
        private void textBox_SNMask_TextChanged(object sender, EventArgs e)
        {
            //First load UI the MASK if empty, do nothing, otherwise update.
            if (isFirstTimeEnter == false)
            {
                //剩餘字元 數目軸示
                if (textBox_SNMask.Text.Length < int.Parse(comboBox_SNLength.Text))
                {
                    // The hint is calculated the same way as in the generate-method handler: SN
                    // Length minus mask length. int.Parse throws if the Length box text is empty.
                    label_SNLeft.Text = "Left Char:" + (int.Parse(comboBox_SNLength.Text) - textBox_SNMask.Text.Length);
                }
                else
                {
                    label_SNLeft.Text = "";
                }

                //將開始換掉
                char[] charbeg = new char[textBox_SNMask.Text.Length];
                int IndexL;
                for (IndexL = 0; IndexL < textBox_SNMask.Text.Length; IndexL++)
                {
                    // Begin starts as all zeros and End as all nines (method 1) or all F (any
                    // other method). The mask loop below then overwrites every non-'#' position in
                    // both.
                    charbeg[IndexL] = '0';
                }

                //將結尾換掉
                char[] charend = new char[textBox_SNMask.Text.Length];

                for (IndexL = 0; IndexL < textBox_SNMask.Text.Length; IndexL++)
                {
                    if (comboBox_SNGenerateMethod.SelectedIndex == 1)
                        charend[IndexL] = '9';
                    else
                        charend[IndexL] = 'F';
                }
                string newend = "";
                for (IndexL = 0; IndexL < textBox_SNMask.Text.Length; IndexL++)
                {
                    if (textBox_SNMask.Text[IndexL] != '#')
                    {
                        // Literal mask characters are copied into both Begin and End. For example,
                        // mask SN## with method 1 gives Begin SN00 and End SN99. With method 2 it
                        // gives End SNFF.
                        charbeg[IndexL] = textBox_SNMask.Text[IndexL];
                        charend[IndexL] = textBox_SNMask.Text[IndexL];
                    }

                }

                //合併起始字元
                string newbeg = "";
                for (IndexL = 0; IndexL < textBox_SNMask.Text.Length; IndexL++)
                {
                    newbeg = newbeg + charbeg[IndexL];
                }
                //assign new begin char
                textBox_SNBegin.Text = newbeg;

                //合併結尾的字元
                newend = "";
                for (IndexL = 0; IndexL < textBox_SNMask.Text.Length; IndexL++)
                {
                    newend = newend + charend[IndexL];
                }
                //assign new end char
                textBox_SNEnd.Text = newend;
            }
        }

        /// <summary>
        /// SNLength comboBox Change, it will also change begin, mask, end.
        /// </summary>
        private void comboBox_SNLength_SelectedIndexChanged(object sender, EventArgs e)
        {
            //分配字串的最大限制
            textBox_SNBegin.MaxLength = int.Parse(comboBox_SNLength.Text);
            // MaxLength limits only what the user types, so this limit does not shorten text
            // already in the boxes. The truncation further down does that.
            textBox_SNEnd.MaxLength = int.Parse(comboBox_SNLength.Text);
            textBox_SNMask.MaxLength = int.Parse(comboBox_SNLength.Text);

            //剩餘字元 只有在Dec or Hex號碼模式才會用到
            if (comboBox_SNGenerateMethod.SelectedIndex >= 1 &&
                textBox_SNMask.Text.Length < int.Parse(comboBox_SNLength.Text))
            {
                // The hint is shown for any method of 1 or higher, including method 3, whenever
                // the mask is shorter than SN Length.
                label_SNLeft.Text = "Left Char:" + (int.Parse(comboBox_SNLength.Text) - textBox_SNMask.Text.Length);
            }
            else
            {
                //剩餘字元 清空
                label_SNLeft.Text = "";
            }

            //看看長字元或是短字元的長度
            int length = 0;
            if (int.Parse(comboBox_SNLength.Text) > textBox_SNMask.Text.Length)
            {
                // length is the smaller of SN Length and mask length. Lengthening SN Length
                // therefore never pads the fields. For example, going from 4 to 8 with mask AB##
                // keeps all three fields at 4 characters.
                length = textBox_SNMask.Text.Length;
            }
            else
            {
                length = int.Parse(comboBox_SNLength.Text);
            }

            //用來產生長短字元的字串
            char[] charbeg = new char[int.Parse(comboBox_SNLength.Text)];

            //整理隨著長短分配其開始字串
            if (textBox_SNBegin.Text.Length >= length)
            {
                for (int i = 0; i < length; i++)
                {
                    // Begin keeps its first length characters when it is long enough. For example,
                    // SN Length 8→4 with Begin AB000000 gives AB00.
                    charbeg[i] = textBox_SNBegin.Text[i];
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    // A Begin shorter than length is replaced entirely by zeros. For example,
                    // Begin AB with length 4 becomes 0000, and its letters are lost.
                    charbeg[i] = '0';
                }
            }

            //結尾字串
            char[] charend = new char[int.Parse(comboBox_SNLength.Text)];
            for (int i = 0; i < length && i < textBox_SNEnd.Text.Length; i++)
            {
                // End is copied only as far as it actually goes, so an End shorter than length
                // stays that short instead of being padded.
                charend[i] = textBox_SNEnd.Text[i];
            }

            //MASK字串
            char[] charmask = new char[int.Parse(comboBox_SNLength.Text)];
            for (int i = 0; i < length; i++)
            {
                // Mask is cut to length. For example, AB###### with SN Length 4 becomes AB##.
                charmask[i] = textBox_SNMask.Text[i];
            }



            /* ***************************************
             * 整理隨著長短分配過之Begin字串
             * *********************************** **/
            //包好新的字串
            string newlenbeg = "";
            for (int i = 0; i < length; i++)
            {
                newlenbeg = newlenbeg + charbeg[i];
            }
            //包好新的字串
            textBox_SNBegin.Text = newlenbeg;

            /* ***************************************
             * 整理隨著長短分配過之End字串
             * *********************************** **/
            //包好新的字串
            string newlenend = "";
            for (int i = 0; i < length && i < textBox_SNEnd.Text.Length; i++)
            {
                newlenend = newlenend + charend[i];
            }
            // End is rewritten from the same bounded loop, so AB999999 with length 4 becomes AB99.
            textBox_SNEnd.Text = newlenend;

            /* ***************************************
            * 整理隨著長短分配過之Mask字串
            * *********************************** **/
            //包好新的字串
            string newlenmask = "";
            for (int i = 0; i < length; i++)
            {
                newlenmask = newlenmask + charmask[i];
            }
            textBox_SNMask.Text = newlenmask;
        }

        /// <summary>
        /// 檢查產號輸入的合理數值
        /// </summary>
        private void textBox_SNBegin_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Dec mode accepts only digits and Backspace (code 8). For any method other than 1 or
            // 2, every key is let through. Char.IsDigit also accepts non-ASCII Unicode decimal
            // digits. Pasted text does not raise KeyPress.
            if (comboBox_SNGenerateMethod.SelectedIndex == 1)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (comboBox_SNGenerateMethod.SelectedIndex == 2)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'A' && e.KeyChar <= 'F')
                {
                    // Hex mode accepts upper- and lowercase A to F. Lowercase letters are not
                    // converted to uppercase here.
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'a' && e.KeyChar <= 'f')
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// 檢查產號輸入的合理數值
        /// </summary>
        private void textBox_SNEnd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The End field uses the same key rules as Begin: digits and Backspace in Dec mode,
            // plus A to F in Hex mode.
            if (comboBox_SNGenerateMethod.SelectedIndex == 1)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (comboBox_SNGenerateMethod.SelectedIndex == 2)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'A' && e.KeyChar <= 'F')
                {
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'a' && e.KeyChar <= 'f')
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// 檢查產號輸入的合理數值
        /// </summary>
        private void textBox_SNMask_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (comboBox_SNGenerateMethod.SelectedIndex == 1)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else if (e.KeyChar == '#')
                {
                    // The mask also accepts '#', the placeholder that the other serial handlers
                    // replace with 0, 9 or F.
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (comboBox_SNGenerateMethod.SelectedIndex == 2)
            {
                if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'A' && e.KeyChar <= 'F')
                {
                    e.Handled = false;
                }
                else if (e.KeyChar >= 'a' && e.KeyChar <= 'f')
                {
                    e.Handled = false;
                }
                //Backspace Key
                else if ((int)e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else if (e.KeyChar == '#')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// Button - Load Port Mapping File
        /// </summary>
        private void button_LoadPortMappingIni_Click(object sender, EventArgs e)
        {
            // The dialog opens in the application's startup folder and lists only .ini files.
            openFileDialog1.InitialDirectory = Application.StartupPath;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.ShowReadOnly = true;
            openFileDialog1.Filter = "PortMapping (.ini)|*.ini";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog1.FileName;



                //若能開啟檔案，那就繼續下面動作
                //分割副檔名部分
                string[] filePath0 = filePath.Trim().Split('\\');
                // The file is read only if it exists. Otherwise the handler returns without
                // changing any setting.
                if (File.Exists(filePath))
                {
                    Addon.IniFileReader ckReadINI = new Addon.IniFileReader(filePath);
                    string iniSection = "PortMappingUISetting";

                    UISetting.USBPortMappingOption.portMappingINIPath = filePath;
                    // The values are read from the PortMappingUISetting section of the chosen
                    // file.
                    UISetting.USBPortMappingOption.portMappingMethodIdx = (byte)ckReadINI.GetUInt8(iniSection, "PortMappingMethod");
                    UISetting.USBPortMappingOption.assignPortNumbers = (byte)ckReadINI.GetUInt8(iniSection, "AssignPortNumbers");
                    // A port count of 0 is treated as a read error. The count is forced to 1 and
                    // the status box turns red. isPortMappingAbsoPath is set to true only on the
                    // success path.
                    if (UISetting.USBPortMappingOption.assignPortNumbers == 0)
                    {
                        UISetting.USBPortMappingOption.assignPortNumbers = 1;
                        MessageBox.Show(" PortMapping.INI Read Error!",
                                        "PortMapping.INI Read Error!",
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                        textBox_PortMappingMainInfo.Text = " PortMapping.INI Read Error!";
                        textBox_PortMappingMainInfo.BackColor = Color.Red;
                    }
                    else
                    {
                        isPortMappingAbsoPath = true;
                        textBox_PortMappingMainInfo.Text = "Load PortMapping.ini Success!";
                        textBox_PortMappingMainInfo.BackColor = Color.Green;
                    }

                    // The hub and port entries for all 16 logical ports are still read when the
                    // count was reported as an error. Keys are numbered from zero:
                    // LogicalPortHub00 to LogicalPortHub15.
                    for (int i = 0; i < 16; i++)
                    {
                        UISetting.USBPortMappingOption.assignPortHubNumber[i] = ckReadINI.GetString(iniSection, "LogicalPortHub" + String.Format("{0:D2}", i));
                    }
                    for (int i = 0; i < 16; i++)
                    {
                        // Port numbers are read as Int32 into assignPortPortNumber. The hub values
                        // above are kept as strings, because CheckUIParameters compares them with
                        // "-1".
                        UISetting.USBPortMappingOption.assignPortPortNumber[i] = ckReadINI.GetInt32(iniSection, "LogicalPortPort" + String.Format("{0:D2}", i));
                    }
                    //Upadte UI Container
                    UpdateUIContainer();
                    //Store it
                    CommonSetting.CommonSetting.settingPortMappingFilePath = filePath;

                }

            }
        }

        /// <summary>
        /// Preload CheckBox Changed
        /// </summary>
        private void checkBox_MF_Preload_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking Preload clears the path as well as disabling it. Re-enabling Preload
            // starts from an empty path.
            if (checkBox_Preload.Checked)
            {
                textBox_PreloadPath.Enabled = true;
                button_MF_Preload.Enabled = true;
            }
            else
            {
                textBox_PreloadPath.Text = "";
                textBox_PreloadPath.Enabled = false;
                button_MF_Preload.Enabled = false;    
            }
        }

        /// <summary>
        /// Preload Path Button Click
        /// </summary>
        private void button_MF_Preload_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            // The path changes only when the folder dialog returns OK.
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                // UpdateClassInformation below runs whether or not a folder was chosen.
                textBox_PreloadPath.Text = folderDlg.SelectedPath;                
            }

            //Update UI Class information
            UpdateClassInformation();
        }

        private void checkBox_isEnableFormatDisk_CheckedChanged(object sender, EventArgs e)
        {
            // When formatting is enabled and Preload is already checked, the path is restored from
            // UISetting.ManufactureOption.preloadPath rather than kept from the box.
            if (checkBox_isEnableFormatDisk.Checked)
            {
                textBox_DiskLabel.Enabled = true;
                checkBox_Preload.Enabled = true;

                if (checkBox_Preload.Checked)
                {
                    textBox_PreloadPath.Text = UISetting.ManufactureOption.preloadPath;
                    textBox_PreloadPath.Enabled = true;
                    button_MF_Preload.Enabled = true;
                }
                else
                {
                    textBox_PreloadPath.Text = "";
                    textBox_PreloadPath.Enabled = false;
                    button_MF_Preload.Enabled = false;
                }
            }
            else
            {
                // Preload is unchecked before it is disabled, so turning formatting off also turns
                // Preload off.
                checkBox_Preload.Checked = false;
                checkBox_Preload.Enabled = false;
                textBox_PreloadPath.Enabled = false;
                button_MF_Preload.Enabled = false;
                textBox_DiskLabel.Enabled = false;
            }
        }

        private void radioButton_BadSectorSetupBinCap_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked state is handled. When this button is unchecked, nothing here
            // re-enables the custom capacity box or restores its cleared text.
            if (radioButton_SectorSetupBinCap.Checked)
            {
                button_ExecBinUISetup.Enabled = true;
                textBox_SectorSetupCustomCapacity.Enabled = false;
                textBox_SectorSetupCustomCapacity.Text = "";
            }
        }



    }



    #endregion
}
