namespace MelteRio
{
    using System.Windows.Forms;

    partial class FormUISetting
    {
        void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUISetting));
            object[] items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen08.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen08.Items" + i);
            }
            this.comboBox_MFCCLen08.Items.AddRange(items);
            this.comboBox_MFCCLen08.Name = "comboBox_MFCCLen08";
            this.comboBox_MFCCLen08.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen08_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen08.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn08);
            // 
            // checkBox_IsEnableMFCC08
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC08, "checkBox_IsEnableMFCC08");
            this.checkBox_IsEnableMFCC08.Name = "checkBox_IsEnableMFCC08";
            this.checkBox_IsEnableMFCC08.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC08.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC08_CheckedChanged);
            // 
            // textBox_MFCCContext08
            // 
            resources.ApplyResources(this.textBox_MFCCContext08, "textBox_MFCCContext08");
            this.textBox_MFCCContext08.Name = "textBox_MFCCContext08";
            // 
            // textBox_MFCCName07
            // 
            resources.ApplyResources(this.textBox_MFCCName07, "textBox_MFCCName07");
            this.textBox_MFCCName07.Name = "textBox_MFCCName07";
            // 
            // comboBox_MFCCLen07
            // 
            resources.ApplyResources(this.comboBox_MFCCLen07, "comboBox_MFCCLen07");
            this.comboBox_MFCCLen07.FormattingEnabled = true;
            items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen07.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen07.Items" + i);
            }
            this.comboBox_MFCCLen07.Items.AddRange(items);
            this.comboBox_MFCCLen07.Name = "comboBox_MFCCLen07";
            this.comboBox_MFCCLen07.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen07_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen07.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn07);
            // 
            // checkBox_IsEnableMFCC07
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC07, "checkBox_IsEnableMFCC07");
            this.checkBox_IsEnableMFCC07.Name = "checkBox_IsEnableMFCC07";
            this.checkBox_IsEnableMFCC07.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC07.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC07_CheckedChanged);
            // 
            // textBox_MFCCContext07
            // 
            resources.ApplyResources(this.textBox_MFCCContext07, "textBox_MFCCContext07");
            this.textBox_MFCCContext07.Name = "textBox_MFCCContext07";
            // 
            // textBox_MFCCName06
            // 
            resources.ApplyResources(this.textBox_MFCCName06, "textBox_MFCCName06");
            this.textBox_MFCCName06.Name = "textBox_MFCCName06";
            // 
            // comboBox_MFCCLen06
            // 
            resources.ApplyResources(this.comboBox_MFCCLen06, "comboBox_MFCCLen06");
            this.comboBox_MFCCLen06.FormattingEnabled = true;
            items = new object[257];
            items[0] = resources.GetString("comboBox_MFCCLen06.Items");
            for (int i = 1; i < items.Length; i++)
            {
                items[i] = resources.GetString("comboBox_MFCCLen06.Items" + i);
            }
            this.comboBox_MFCCLen06.Items.AddRange(items);
            this.comboBox_MFCCLen06.Name = "comboBox_MFCCLen06";
            this.comboBox_MFCCLen06.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen06_SelectedIndexChanged);//若用comboBox_MFCCName07_SelectedValueChanged则会导致空值跳转失败
            this.comboBox_MFCCLen06.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn06);
            // 
            // checkBox_IsEnableMFCC06
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC06, "checkBox_IsEnableMFCC06");
            this.checkBox_IsEnableMFCC06.Name = "checkBox_IsEnableMFCC06";
            this.checkBox_IsEnableMFCC06.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC06.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC06_CheckedChanged);
            // 
            // textBox_MFCCContext06
            // 
            resources.ApplyResources(this.textBox_MFCCContext06, "textBox_MFCCContext06");
            this.textBox_MFCCContext06.Name = "textBox_MFCCContext06";
            // 
            // textBox_MFCCName05
            // 
            resources.ApplyResources(this.textBox_MFCCName05, "textBox_MFCCName05");
            this.textBox_MFCCName05.Name = "textBox_MFCCName05";
            // 
            // comboBox_MFCCLen05
            // 
            resources.ApplyResources(this.comboBox_MFCCLen05, "comboBox_MFCCLen05");
            this.comboBox_MFCCLen05.FormattingEnabled = true;
        }
    }
}
