namespace MelteRio
{
    using System.Windows.Forms;

    partial class FormUISetting
    {
        void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUISetting));
            object[] items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen05.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen05.Items" + i);
            }
            this.comboBox_MFCCLen05.Items.AddRange(items);
            this.comboBox_MFCCLen05.Name = "comboBox_MFCCLen05";
            this.comboBox_MFCCLen05.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen05_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen05.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn05);
            // 
            // checkBox_IsEnableMFCC05
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC05, "checkBox_IsEnableMFCC05");
            this.checkBox_IsEnableMFCC05.Name = "checkBox_IsEnableMFCC05";
            this.checkBox_IsEnableMFCC05.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC05.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC05_CheckedChanged);
            // 
            // textBox_MFCCContext05
            // 
            resources.ApplyResources(this.textBox_MFCCContext05, "textBox_MFCCContext05");
            this.textBox_MFCCContext05.Name = "textBox_MFCCContext05";
            // 
            // textBox_MFCCName04
            // 
            resources.ApplyResources(this.textBox_MFCCName04, "textBox_MFCCName04");
            this.textBox_MFCCName04.Name = "textBox_MFCCName04";
            // 
            // comboBox_MFCCLen04
            // 
            resources.ApplyResources(this.comboBox_MFCCLen04, "comboBox_MFCCLen04");
            this.comboBox_MFCCLen04.FormattingEnabled = true;
            items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen04.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen04.Items" + i);
            }
            this.comboBox_MFCCLen04.Items.AddRange(items);
            this.comboBox_MFCCLen04.Name = "comboBox_MFCCLen04";
            this.comboBox_MFCCLen04.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen04_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen04.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn04);
            // 
            // checkBox_IsEnableMFCC04
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC04, "checkBox_IsEnableMFCC04");
            this.checkBox_IsEnableMFCC04.Name = "checkBox_IsEnableMFCC04";
            this.checkBox_IsEnableMFCC04.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC04.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC04_CheckedChanged);
            // 
            // textBox_MFCCContext04
            // 
            resources.ApplyResources(this.textBox_MFCCContext04, "textBox_MFCCContext04");
            this.textBox_MFCCContext04.Name = "textBox_MFCCContext04";
            // 
            // textBox_MFCCName03
            // 
            resources.ApplyResources(this.textBox_MFCCName03, "textBox_MFCCName03");
            this.textBox_MFCCName03.Name = "textBox_MFCCName03";
            // 
            // comboBox_MFCCLen03
            // 
            resources.ApplyResources(this.comboBox_MFCCLen03, "comboBox_MFCCLen03");
            this.comboBox_MFCCLen03.FormattingEnabled = true;
            items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen03.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen03.Items" + i);
            }
            this.comboBox_MFCCLen03.Items.AddRange(items);
            this.comboBox_MFCCLen03.Name = "comboBox_MFCCLen03";
            this.comboBox_MFCCLen03.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen03_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen03.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn03);
            // 
            // checkBox_IsEnableMFCC03
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC03, "checkBox_IsEnableMFCC03");
            this.checkBox_IsEnableMFCC03.Name = "checkBox_IsEnableMFCC03";
            this.checkBox_IsEnableMFCC03.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC03.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC03_CheckedChanged);
            // 
            // textBox_MFCCContext03
            // 
            resources.ApplyResources(this.textBox_MFCCContext03, "textBox_MFCCContext03");
            this.textBox_MFCCContext03.Name = "textBox_MFCCContext03";
            // 
            // textBox_MFCCName02
            // 
            resources.ApplyResources(this.textBox_MFCCName02, "textBox_MFCCName02");
            this.textBox_MFCCName02.Name = "textBox_MFCCName02";
            // 
            // comboBox_MFCCLen02
            // 
            resources.ApplyResources(this.comboBox_MFCCLen02, "comboBox_MFCCLen02");
            this.comboBox_MFCCLen02.FormattingEnabled = true;
        }
    }
}
