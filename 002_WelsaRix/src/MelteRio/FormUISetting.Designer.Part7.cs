using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Resources;
using System.Media;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices.ComTypes;

namespace MelteRio
{
    public partial class FormUISetting : Form
    {
        private void InitializeComponentPart7()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormUISetting));
            // 
            // comboBox_MFCCLen02
            // 
            this.comboBox_MFCCLen02.Items.AddRange(new object[] {
            resources.GetString("comboBox_MFCCLen02.Items"),
            resources.GetString("comboBox_MFCCLen02.Items1"),
            resources.GetString("comboBox_MFCCLen02.Items2"),
            resources.GetString("comboBox_MFCCLen02.Items3"),
            resources.GetString("comboBox_MFCCLen02.Items4"),
            resources.GetString("comboBox_MFCCLen02.Items5"),
            resources.GetString("comboBox_MFCCLen02.Items6"),
            resources.GetString("comboBox_MFCCLen02.Items7"),
            resources.GetString("comboBox_MFCCLen02.Items8"),
            resources.GetString("comboBox_MFCCLen02.Items9"),
            resources.GetString("comboBox_MFCCLen02.Items10"),
            resources.GetString("comboBox_MFCCLen02.Items11"),
            resources.GetString("comboBox_MFCCLen02.Items12"),
            resources.GetString("comboBox_MFCCLen02.Items13"),
            resources.GetString("comboBox_MFCCLen02.Items14"),
            resources.GetString("comboBox_MFCCLen02.Items15"),
            resources.GetString("comboBox_MFCCLen02.Items16"),
            resources.GetString("comboBox_MFCCLen02.Items17"),
            resources.GetString("comboBox_MFCCLen02.Items18"),
            resources.GetString("comboBox_MFCCLen02.Items19"),
            resources.GetString("comboBox_MFCCLen02.Items20"),
            resources.GetString("comboBox_MFCCLen02.Items21"),
            resources.GetString("comboBox_MFCCLen02.Items22"),
            resources.GetString("comboBox_MFCCLen02.Items23"),
            resources.GetString("comboBox_MFCCLen02.Items24"),
            resources.GetString("comboBox_MFCCLen02.Items25"),
            resources.GetString("comboBox_MFCCLen02.Items26"),
            resources.GetString("comboBox_MFCCLen02.Items27"),
            resources.GetString("comboBox_MFCCLen02.Items28"),
            resources.GetString("comboBox_MFCCLen02.Items29"),
            resources.GetString("comboBox_MFCCLen02.Items30"),
            resources.GetString("comboBox_MFCCLen02.Items31"),
            resources.GetString("comboBox_MFCCLen02.Items32"),
            resources.GetString("comboBox_MFCCLen02.Items33"),
            resources.GetString("comboBox_MFCCLen02.Items34"),
            resources.GetString("comboBox_MFCCLen02.Items35"),
            resources.GetString("comboBox_MFCCLen02.Items36"),
            resources.GetString("comboBox_MFCCLen02.Items37"),
            resources.GetString("comboBox_MFCCLen02.Items38"),
            resources.GetString("comboBox_MFCCLen02.Items39"),
            resources.GetString("comboBox_MFCCLen02.Items40"),
            resources.GetString("comboBox_MFCCLen02.Items41"),
            resources.GetString("comboBox_MFCCLen02.Items42"),
            resources.GetString("comboBox_MFCCLen02.Items43"),
            resources.GetString("comboBox_MFCCLen02.Items44"),
            resources.GetString("comboBox_MFCCLen02.Items45"),
            resources.GetString("comboBox_MFCCLen02.Items46"),
            resources.GetString("comboBox_MFCCLen02.Items47"),
            resources.GetString("comboBox_MFCCLen02.Items48"),
            resources.GetString("comboBox_MFCCLen02.Items49"),
            resources.GetString("comboBox_MFCCLen02.Items50"),
            resources.GetString("comboBox_MFCCLen02.Items51"),
            resources.GetString("comboBox_MFCCLen02.Items52"),
            resources.GetString("comboBox_MFCCLen02.Items53"),
            resources.GetString("comboBox_MFCCLen02.Items54"),
            resources.GetString("comboBox_MFCCLen02.Items55"),
            resources.GetString("comboBox_MFCCLen02.Items56"),
            resources.GetString("comboBox_MFCCLen02.Items57"),
            resources.GetString("comboBox_MFCCLen02.Items58"),
            resources.GetString("comboBox_MFCCLen02.Items59"),
            resources.GetString("comboBox_MFCCLen02.Items60"),
            resources.GetString("comboBox_MFCCLen02.Items61"),
            resources.GetString("comboBox_MFCCLen02.Items62"),
            resources.GetString("comboBox_MFCCLen02.Items63"),
            resources.GetString("comboBox_MFCCLen02.Items64"),
            resources.GetString("comboBox_MFCCLen02.Items65"),
            resources.GetString("comboBox_MFCCLen02.Items66"),
            resources.GetString("comboBox_MFCCLen02.Items67"),
            resources.GetString("comboBox_MFCCLen02.Items68"),
            resources.GetString("comboBox_MFCCLen02.Items69"),
            resources.GetString("comboBox_MFCCLen02.Items70"),
            resources.GetString("comboBox_MFCCLen02.Items71"),
            resources.GetString("comboBox_MFCCLen02.Items72"),
            resources.GetString("comboBox_MFCCLen02.Items73"),
            resources.GetString("comboBox_MFCCLen02.Items74"),
            resources.GetString("comboBox_MFCCLen02.Items75"),
            resources.GetString("comboBox_MFCCLen02.Items76"),
            resources.GetString("comboBox_MFCCLen02.Items77"),
            resources.GetString("comboBox_MFCCLen02.Items78"),
            resources.GetString("comboBox_MFCCLen02.Items79"),
            resources.GetString("comboBox_MFCCLen02.Items80"),
            resources.GetString("comboBox_MFCCLen02.Items81"),
            resources.GetString("comboBox_MFCCLen02.Items82"),
            resources.GetString("comboBox_MFCCLen02.Items83"),
            resources.GetString("comboBox_MFCCLen02.Items84"),
            resources.GetString("comboBox_MFCCLen02.Items85"),
            resources.GetString("comboBox_MFCCLen02.Items86"),
            resources.GetString("comboBox_MFCCLen02.Items87"),
            resources.GetString("comboBox_MFCCLen02.Items88"),
            resources.GetString("comboBox_MFCCLen02.Items89"),
            resources.GetString("comboBox_MFCCLen02.Items90"),
            resources.GetString("comboBox_MFCCLen02.Items91"),
            resources.GetString("comboBox_MFCCLen02.Items92"),
            resources.GetString("comboBox_MFCCLen02.Items93"),
            resources.GetString("comboBox_MFCCLen02.Items94"),
            resources.GetString("comboBox_MFCCLen02.Items95"),
            resources.GetString("comboBox_MFCCLen02.Items96"),
            resources.GetString("comboBox_MFCCLen02.Items97"),
            resources.GetString("comboBox_MFCCLen02.Items98"),
            resources.GetString("comboBox_MFCCLen02.Items99"),
            resources.GetString("comboBox_MFCCLen02.Items100"),
            resources.GetString("comboBox_MFCCLen02.Items101"),
            resources.GetString("comboBox_MFCCLen02.Items102"),
            resources.GetString("comboBox_MFCCLen02.Items103"),
            resources.GetString("comboBox_MFCCLen02.Items104"),
            resources.GetString("comboBox_MFCCLen02.Items105"),
            resources.GetString("comboBox_MFCCLen02.Items106"),
            resources.GetString("comboBox_MFCCLen02.Items107"),
            resources.GetString("comboBox_MFCCLen02.Items108"),
            resources.GetString("comboBox_MFCCLen02.Items109"),
            resources.GetString("comboBox_MFCCLen02.Items110"),
            resources.GetString("comboBox_MFCCLen02.Items111"),
            resources.GetString("comboBox_MFCCLen02.Items112"),
            resources.GetString("comboBox_MFCCLen02.Items113"),
            resources.GetString("comboBox_MFCCLen02.Items114"),
            resources.GetString("comboBox_MFCCLen02.Items115"),
            resources.GetString("comboBox_MFCCLen02.Items116"),
            resources.GetString("comboBox_MFCCLen02.Items117"),
            resources.GetString("comboBox_MFCCLen02.Items118"),
            resources.GetString("comboBox_MFCCLen02.Items119"),
            resources.GetString("comboBox_MFCCLen02.Items120"),
            resources.GetString("comboBox_MFCCLen02.Items121"),
            resources.GetString("comboBox_MFCCLen02.Items122"),
            resources.GetString("comboBox_MFCCLen02.Items123"),
            resources.GetString("comboBox_MFCCLen02.Items124"),
            resources.GetString("comboBox_MFCCLen02.Items125"),
            resources.GetString("comboBox_MFCCLen02.Items126"),
            resources.GetString("comboBox_MFCCLen02.Items127"),
            resources.GetString("comboBox_MFCCLen02.Items128"),
            resources.GetString("comboBox_MFCCLen02.Items129"),
            resources.GetString("comboBox_MFCCLen02.Items130"),
            resources.GetString("comboBox_MFCCLen02.Items131"),
            resources.GetString("comboBox_MFCCLen02.Items132"),
            resources.GetString("comboBox_MFCCLen02.Items133"),
            resources.GetString("comboBox_MFCCLen02.Items134"),
            resources.GetString("comboBox_MFCCLen02.Items135"),
            resources.GetString("comboBox_MFCCLen02.Items136"),
            resources.GetString("comboBox_MFCCLen02.Items137"),
            resources.GetString("comboBox_MFCCLen02.Items138"),
            resources.GetString("comboBox_MFCCLen02.Items139"),
            resources.GetString("comboBox_MFCCLen02.Items140"),
            resources.GetString("comboBox_MFCCLen02.Items141"),
            resources.GetString("comboBox_MFCCLen02.Items142"),
            resources.GetString("comboBox_MFCCLen02.Items143"),
            resources.GetString("comboBox_MFCCLen02.Items144"),
            resources.GetString("comboBox_MFCCLen02.Items145"),
            resources.GetString("comboBox_MFCCLen02.Items146"),
            resources.GetString("comboBox_MFCCLen02.Items147"),
            resources.GetString("comboBox_MFCCLen02.Items148"),
            resources.GetString("comboBox_MFCCLen02.Items149"),
            resources.GetString("comboBox_MFCCLen02.Items150"),
            resources.GetString("comboBox_MFCCLen02.Items151"),
            resources.GetString("comboBox_MFCCLen02.Items152"),
            resources.GetString("comboBox_MFCCLen02.Items153"),
            resources.GetString("comboBox_MFCCLen02.Items154"),
            resources.GetString("comboBox_MFCCLen02.Items155"),
            resources.GetString("comboBox_MFCCLen02.Items156"),
            resources.GetString("comboBox_MFCCLen02.Items157"),
            resources.GetString("comboBox_MFCCLen02.Items158"),
            resources.GetString("comboBox_MFCCLen02.Items159"),
            resources.GetString("comboBox_MFCCLen02.Items160"),
            resources.GetString("comboBox_MFCCLen02.Items161"),
            resources.GetString("comboBox_MFCCLen02.Items162"),
            resources.GetString("comboBox_MFCCLen02.Items163"),
            resources.GetString("comboBox_MFCCLen02.Items164"),
            resources.GetString("comboBox_MFCCLen02.Items165"),
            resources.GetString("comboBox_MFCCLen02.Items166"),
            resources.GetString("comboBox_MFCCLen02.Items167"),
            resources.GetString("comboBox_MFCCLen02.Items168"),
            resources.GetString("comboBox_MFCCLen02.Items169"),
            resources.GetString("comboBox_MFCCLen02.Items170"),
            resources.GetString("comboBox_MFCCLen02.Items171"),
            resources.GetString("comboBox_MFCCLen02.Items172"),
            resources.GetString("comboBox_MFCCLen02.Items173"),
            resources.GetString("comboBox_MFCCLen02.Items174"),
            resources.GetString("comboBox_MFCCLen02.Items175"),
            resources.GetString("comboBox_MFCCLen02.Items176"),
            resources.GetString("comboBox_MFCCLen02.Items177"),
            resources.GetString("comboBox_MFCCLen02.Items178"),
            resources.GetString("comboBox_MFCCLen02.Items179"),
            resources.GetString("comboBox_MFCCLen02.Items180"),
            resources.GetString("comboBox_MFCCLen02.Items181"),
            resources.GetString("comboBox_MFCCLen02.Items182"),
            resources.GetString("comboBox_MFCCLen02.Items183"),
            resources.GetString("comboBox_MFCCLen02.Items184"),
            resources.GetString("comboBox_MFCCLen02.Items185"),
            resources.GetString("comboBox_MFCCLen02.Items186"),
            resources.GetString("comboBox_MFCCLen02.Items187"),
            resources.GetString("comboBox_MFCCLen02.Items188"),
            resources.GetString("comboBox_MFCCLen02.Items189"),
            resources.GetString("comboBox_MFCCLen02.Items190"),
            resources.GetString("comboBox_MFCCLen02.Items191"),
            resources.GetString("comboBox_MFCCLen02.Items192"),
            resources.GetString("comboBox_MFCCLen02.Items193"),
            resources.GetString("comboBox_MFCCLen02.Items194"),
            resources.GetString("comboBox_MFCCLen02.Items195"),
            resources.GetString("comboBox_MFCCLen02.Items196"),
            resources.GetString("comboBox_MFCCLen02.Items197"),
            resources.GetString("comboBox_MFCCLen02.Items198"),
            resources.GetString("comboBox_MFCCLen02.Items199"),
            resources.GetString("comboBox_MFCCLen02.Items200"),
            resources.GetString("comboBox_MFCCLen02.Items201"),
            resources.GetString("comboBox_MFCCLen02.Items202"),
            resources.GetString("comboBox_MFCCLen02.Items203"),
            resources.GetString("comboBox_MFCCLen02.Items204"),
            resources.GetString("comboBox_MFCCLen02.Items205"),
            resources.GetString("comboBox_MFCCLen02.Items206"),
            resources.GetString("comboBox_MFCCLen02.Items207"),
            resources.GetString("comboBox_MFCCLen02.Items208"),
            resources.GetString("comboBox_MFCCLen02.Items209"),
            resources.GetString("comboBox_MFCCLen02.Items210"),
            resources.GetString("comboBox_MFCCLen02.Items211"),
            resources.GetString("comboBox_MFCCLen02.Items212"),
            resources.GetString("comboBox_MFCCLen02.Items213"),
            resources.GetString("comboBox_MFCCLen02.Items214"),
            resources.GetString("comboBox_MFCCLen02.Items215"),
            resources.GetString("comboBox_MFCCLen02.Items216"),
            resources.GetString("comboBox_MFCCLen02.Items217"),
            resources.GetString("comboBox_MFCCLen02.Items218"),
            resources.GetString("comboBox_MFCCLen02.Items219"),
            resources.GetString("comboBox_MFCCLen02.Items220"),
            resources.GetString("comboBox_MFCCLen02.Items221"),
            resources.GetString("comboBox_MFCCLen02.Items222"),
            resources.GetString("comboBox_MFCCLen02.Items223"),
            resources.GetString("comboBox_MFCCLen02.Items224"),
            resources.GetString("comboBox_MFCCLen02.Items225"),
            resources.GetString("comboBox_MFCCLen02.Items226"),
            resources.GetString("comboBox_MFCCLen02.Items227"),
            resources.GetString("comboBox_MFCCLen02.Items228"),
            resources.GetString("comboBox_MFCCLen02.Items229"),
            resources.GetString("comboBox_MFCCLen02.Items230"),
            resources.GetString("comboBox_MFCCLen02.Items231"),
            resources.GetString("comboBox_MFCCLen02.Items232"),
            resources.GetString("comboBox_MFCCLen02.Items233"),
            resources.GetString("comboBox_MFCCLen02.Items234"),
            resources.GetString("comboBox_MFCCLen02.Items235"),
            resources.GetString("comboBox_MFCCLen02.Items236"),
            resources.GetString("comboBox_MFCCLen02.Items237"),
            resources.GetString("comboBox_MFCCLen02.Items238"),
            resources.GetString("comboBox_MFCCLen02.Items239"),
            resources.GetString("comboBox_MFCCLen02.Items240"),
            resources.GetString("comboBox_MFCCLen02.Items241"),
            resources.GetString("comboBox_MFCCLen02.Items242"),
            resources.GetString("comboBox_MFCCLen02.Items243"),
            resources.GetString("comboBox_MFCCLen02.Items244"),
            resources.GetString("comboBox_MFCCLen02.Items245"),
            resources.GetString("comboBox_MFCCLen02.Items246"),
            resources.GetString("comboBox_MFCCLen02.Items247"),
            resources.GetString("comboBox_MFCCLen02.Items248"),
            resources.GetString("comboBox_MFCCLen02.Items249"),
            resources.GetString("comboBox_MFCCLen02.Items250"),
            resources.GetString("comboBox_MFCCLen02.Items251"),
            resources.GetString("comboBox_MFCCLen02.Items252"),
            resources.GetString("comboBox_MFCCLen02.Items253"),
            resources.GetString("comboBox_MFCCLen02.Items254"),
            resources.GetString("comboBox_MFCCLen02.Items255"),
            resources.GetString("comboBox_MFCCLen02.Items256")});
            this.comboBox_MFCCLen02.Name = "comboBox_MFCCLen02";
            this.comboBox_MFCCLen02.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen02_SelectedIndexChanged);
            this.comboBox_MFCCLen02.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn02);
            // 
            // checkBox_IsEnableMFCC02
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC02, "checkBox_IsEnableMFCC02");
            this.checkBox_IsEnableMFCC02.Name = "checkBox_IsEnableMFCC02";
            this.checkBox_IsEnableMFCC02.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC02.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC02_CheckedChanged);
            // 
            // textBox_MFCCContext02
            // 
            resources.ApplyResources(this.textBox_MFCCContext02, "textBox_MFCCContext02");
            this.textBox_MFCCContext02.Name = "textBox_MFCCContext02";
            // 
            // textBox_MFCCName01
            // 
            resources.ApplyResources(this.textBox_MFCCName01, "textBox_MFCCName01");
            this.textBox_MFCCName01.Name = "textBox_MFCCName01";
            // 
            // comboBox_MFCCLen01
            // 
            resources.ApplyResources(this.comboBox_MFCCLen01, "comboBox_MFCCLen01");
            this.comboBox_MFCCLen01.FormattingEnabled = true;
            this.comboBox_MFCCLen01.Items.AddRange(new object[] {
            resources.GetString("comboBox_MFCCLen01.Items"),
            resources.GetString("comboBox_MFCCLen01.Items1"),
            resources.GetString("comboBox_MFCCLen01.Items2"),
            resources.GetString("comboBox_MFCCLen01.Items3"),
            resources.GetString("comboBox_MFCCLen01.Items4"),
            resources.GetString("comboBox_MFCCLen01.Items5"),
            resources.GetString("comboBox_MFCCLen01.Items6"),
            resources.GetString("comboBox_MFCCLen01.Items7"),
            resources.GetString("comboBox_MFCCLen01.Items8"),
            resources.GetString("comboBox_MFCCLen01.Items9"),
            resources.GetString("comboBox_MFCCLen01.Items10"),
            resources.GetString("comboBox_MFCCLen01.Items11"),
            resources.GetString("comboBox_MFCCLen01.Items12"),
            resources.GetString("comboBox_MFCCLen01.Items13"),
            resources.GetString("comboBox_MFCCLen01.Items14"),
            resources.GetString("comboBox_MFCCLen01.Items15"),
            resources.GetString("comboBox_MFCCLen01.Items16"),
            resources.GetString("comboBox_MFCCLen01.Items17"),
            resources.GetString("comboBox_MFCCLen01.Items18"),
            resources.GetString("comboBox_MFCCLen01.Items19"),
            resources.GetString("comboBox_MFCCLen01.Items20"),
            resources.GetString("comboBox_MFCCLen01.Items21"),
            resources.GetString("comboBox_MFCCLen01.Items22"),
            resources.GetString("comboBox_MFCCLen01.Items23"),
            resources.GetString("comboBox_MFCCLen01.Items24"),
            resources.GetString("comboBox_MFCCLen01.Items25"),
            resources.GetString("comboBox_MFCCLen01.Items26"),
            resources.GetString("comboBox_MFCCLen01.Items27"),
            resources.GetString("comboBox_MFCCLen01.Items28"),
            resources.GetString("comboBox_MFCCLen01.Items29"),
            resources.GetString("comboBox_MFCCLen01.Items30"),
            resources.GetString("comboBox_MFCCLen01.Items31"),
            resources.GetString("comboBox_MFCCLen01.Items32"),
            resources.GetString("comboBox_MFCCLen01.Items33"),
            resources.GetString("comboBox_MFCCLen01.Items34"),
            resources.GetString("comboBox_MFCCLen01.Items35"),
            resources.GetString("comboBox_MFCCLen01.Items36"),
            resources.GetString("comboBox_MFCCLen01.Items37"),
            resources.GetString("comboBox_MFCCLen01.Items38"),
            resources.GetString("comboBox_MFCCLen01.Items39"),
            resources.GetString("comboBox_MFCCLen01.Items40"),
            resources.GetString("comboBox_MFCCLen01.Items41"),
            resources.GetString("comboBox_MFCCLen01.Items42"),
            resources.GetString("comboBox_MFCCLen01.Items43"),
            resources.GetString("comboBox_MFCCLen01.Items44"),
            resources.GetString("comboBox_MFCCLen01.Items45"),
            resources.GetString("comboBox_MFCCLen01.Items46"),
            resources.GetString("comboBox_MFCCLen01.Items47"),
            resources.GetString("comboBox_MFCCLen01.Items48"),
            resources.GetString("comboBox_MFCCLen01.Items49"),
            resources.GetString("comboBox_MFCCLen01.Items50"),
            resources.GetString("comboBox_MFCCLen01.Items51"),
            resources.GetString("comboBox_MFCCLen01.Items52"),
            resources.GetString("comboBox_MFCCLen01.Items53"),
            resources.GetString("comboBox_MFCCLen01.Items54"),
            resources.GetString("comboBox_MFCCLen01.Items55"),
            resources.GetString("comboBox_MFCCLen01.Items56"),
            resources.GetString("comboBox_MFCCLen01.Items57"),
            resources.GetString("comboBox_MFCCLen01.Items58"),
            resources.GetString("comboBox_MFCCLen01.Items59"),
            resources.GetString("comboBox_MFCCLen01.Items60"),
            resources.GetString("comboBox_MFCCLen01.Items61"),
            resources.GetString("comboBox_MFCCLen01.Items62"),
            resources.GetString("comboBox_MFCCLen01.Items63"),
            resources.GetString("comboBox_MFCCLen01.Items64"),
            resources.GetString("comboBox_MFCCLen01.Items65"),
            resources.GetString("comboBox_MFCCLen01.Items66"),
            resources.GetString("comboBox_MFCCLen01.Items67"),
            resources.GetString("comboBox_MFCCLen01.Items68"),
            resources.GetString("comboBox_MFCCLen01.Items69"),
            resources.GetString("comboBox_MFCCLen01.Items70"),
            resources.GetString("comboBox_MFCCLen01.Items71"),
            resources.GetString("comboBox_MFCCLen01.Items72"),
            resources.GetString("comboBox_MFCCLen01.Items73"),
            resources.GetString("comboBox_MFCCLen01.Items74"),
            resources.GetString("comboBox_MFCCLen01.Items75"),
            resources.GetString("comboBox_MFCCLen01.Items76"),
            resources.GetString("comboBox_MFCCLen01.Items77"),
            resources.GetString("comboBox_MFCCLen01.Items78"),
            resources.GetString("comboBox_MFCCLen01.Items79"),
            resources.GetString("comboBox_MFCCLen01.Items80"),
            resources.GetString("comboBox_MFCCLen01.Items81"),
            resources.GetString("comboBox_MFCCLen01.Items82"),
            resources.GetString("comboBox_MFCCLen01.Items83"),
            resources.GetString("comboBox_MFCCLen01.Items84"),
            resources.GetString("comboBox_MFCCLen01.Items85"),
            resources.GetString("comboBox_MFCCLen01.Items86"),
            resources.GetString("comboBox_MFCCLen01.Items87"),
            resources.GetString("comboBox_MFCCLen01.Items88"),
            resources.GetString("comboBox_MFCCLen01.Items89"),
            resources.GetString("comboBox_MFCCLen01.Items90"),
            resources.GetString("comboBox_MFCCLen01.Items91"),
            resources.GetString("comboBox_MFCCLen01.Items92"),
            resources.GetString("comboBox_MFCCLen01.Items93"),
            resources.GetString("comboBox_MFCCLen01.Items94"),
            resources.GetString("comboBox_MFCCLen01.Items95"),
            resources.GetString("comboBox_MFCCLen01.Items96"),
            resources.GetString("comboBox_MFCCLen01.Items97"),
            resources.GetString("comboBox_MFCCLen01.Items98"),
            resources.GetString("comboBox_MFCCLen01.Items99"),
            resources.GetString("comboBox_MFCCLen01.Items100"),
            resources.GetString("comboBox_MFCCLen01.Items101"),
            resources.GetString("comboBox_MFCCLen01.Items102"),
            resources.GetString("comboBox_MFCCLen01.Items103"),
            resources.GetString("comboBox_MFCCLen01.Items104"),
            resources.GetString("comboBox_MFCCLen01.Items105"),
            resources.GetString("comboBox_MFCCLen01.Items106"),
            resources.GetString("comboBox_MFCCLen01.Items107"),
            resources.GetString("comboBox_MFCCLen01.Items108"),
            resources.GetString("comboBox_MFCCLen01.Items109"),
            resources.GetString("comboBox_MFCCLen01.Items110"),
            resources.GetString("comboBox_MFCCLen01.Items111"),
            resources.GetString("comboBox_MFCCLen01.Items112"),
            resources.GetString("comboBox_MFCCLen01.Items113"),
            resources.GetString("comboBox_MFCCLen01.Items114"),
            resources.GetString("comboBox_MFCCLen01.Items115"),
            resources.GetString("comboBox_MFCCLen01.Items116"),
            resources.GetString("comboBox_MFCCLen01.Items117"),
            resources.GetString("comboBox_MFCCLen01.Items118"),
            resources.GetString("comboBox_MFCCLen01.Items119"),
            resources.GetString("comboBox_MFCCLen01.Items120"),
            resources.GetString("comboBox_MFCCLen01.Items121"),
            resources.GetString("comboBox_MFCCLen01.Items122"),
            resources.GetString("comboBox_MFCCLen01.Items123"),
            resources.GetString("comboBox_MFCCLen01.Items124"),
            resources.GetString("comboBox_MFCCLen01.Items125"),
            resources.GetString("comboBox_MFCCLen01.Items126"),
            resources.GetString("comboBox_MFCCLen01.Items127"),
            resources.GetString("comboBox_MFCCLen01.Items128"),
            resources.GetString("comboBox_MFCCLen01.Items129"),
            resources.GetString("comboBox_MFCCLen01.Items130"),
            resources.GetString("comboBox_MFCCLen01.Items131"),
            resources.GetString("comboBox_MFCCLen01.Items132"),
            resources.GetString("comboBox_MFCCLen01.Items133"),
            resources.GetString("comboBox_MFCCLen01.Items134"),
            resources.GetString("comboBox_MFCCLen01.Items135"),
            resources.GetString("comboBox_MFCCLen01.Items136"),
            resources.GetString("comboBox_MFCCLen01.Items137"),
            resources.GetString("comboBox_MFCCLen01.Items138"),
            resources.GetString("comboBox_MFCCLen01.Items139"),
            resources.GetString("comboBox_MFCCLen01.Items140"),
            resources.GetString("comboBox_MFCCLen01.Items141"),
            resources.GetString("comboBox_MFCCLen01.Items142"),
            resources.GetString("comboBox_MFCCLen01.Items143"),
            resources.GetString("comboBox_MFCCLen01.Items144"),
            resources.GetString("comboBox_MFCCLen01.Items145"),
            resources.GetString("comboBox_MFCCLen01.Items146"),
            resources.GetString("comboBox_MFCCLen01.Items147"),
            resources.GetString("comboBox_MFCCLen01.Items148"),
            resources.GetString("comboBox_MFCCLen01.Items149"),
            resources.GetString("comboBox_MFCCLen01.Items150"),
            resources.GetString("comboBox_MFCCLen01.Items151"),
            resources.GetString("comboBox_MFCCLen01.Items152"),
            resources.GetString("comboBox_MFCCLen01.Items153"),
            resources.GetString("comboBox_MFCCLen01.Items154"),
            resources.GetString("comboBox_MFCCLen01.Items155"),
            resources.GetString("comboBox_MFCCLen01.Items156"),
            resources.GetString("comboBox_MFCCLen01.Items157"),
            resources.GetString("comboBox_MFCCLen01.Items158"),
            resources.GetString("comboBox_MFCCLen01.Items159"),
            resources.GetString("comboBox_MFCCLen01.Items160"),
            resources.GetString("comboBox_MFCCLen01.Items161"),
            resources.GetString("comboBox_MFCCLen01.Items162"),
            resources.GetString("comboBox_MFCCLen01.Items163"),
            resources.GetString("comboBox_MFCCLen01.Items164"),
            resources.GetString("comboBox_MFCCLen01.Items165"),
            resources.GetString("comboBox_MFCCLen01.Items166"),
            resources.GetString("comboBox_MFCCLen01.Items167"),
            resources.GetString("comboBox_MFCCLen01.Items168"),
            resources.GetString("comboBox_MFCCLen01.Items169"),
            resources.GetString("comboBox_MFCCLen01.Items170"),
            resources.GetString("comboBox_MFCCLen01.Items171"),
            resources.GetString("comboBox_MFCCLen01.Items172"),
            resources.GetString("comboBox_MFCCLen01.Items173"),
            resources.GetString("comboBox_MFCCLen01.Items174"),
            resources.GetString("comboBox_MFCCLen01.Items175"),
            resources.GetString("comboBox_MFCCLen01.Items176"),
            resources.GetString("comboBox_MFCCLen01.Items177"),
            resources.GetString("comboBox_MFCCLen01.Items178"),
            resources.GetString("comboBox_MFCCLen01.Items179"),
            resources.GetString("comboBox_MFCCLen01.Items180"),
            resources.GetString("comboBox_MFCCLen01.Items181"),
            resources.GetString("comboBox_MFCCLen01.Items182"),
            resources.GetString("comboBox_MFCCLen01.Items183"),
            resources.GetString("comboBox_MFCCLen01.Items184"),
            resources.GetString("comboBox_MFCCLen01.Items185"),
            resources.GetString("comboBox_MFCCLen01.Items186"),
            resources.GetString("comboBox_MFCCLen01.Items187"),
            resources.GetString("comboBox_MFCCLen01.Items188"),
            resources.GetString("comboBox_MFCCLen01.Items189"),
            resources.GetString("comboBox_MFCCLen01.Items190"),
            resources.GetString("comboBox_MFCCLen01.Items191"),
            resources.GetString("comboBox_MFCCLen01.Items192"),
            resources.GetString("comboBox_MFCCLen01.Items193"),
            resources.GetString("comboBox_MFCCLen01.Items194"),
            resources.GetString("comboBox_MFCCLen01.Items195"),
            resources.GetString("comboBox_MFCCLen01.Items196"),
            resources.GetString("comboBox_MFCCLen01.Items197"),
            resources.GetString("comboBox_MFCCLen01.Items198"),
            resources.GetString("comboBox_MFCCLen01.Items199"),
            resources.GetString("comboBox_MFCCLen01.Items200"),
            resources.GetString("comboBox_MFCCLen01.Items201"),
            resources.GetString("comboBox_MFCCLen01.Items202"),
            resources.GetString("comboBox_MFCCLen01.Items203"),
            resources.GetString("comboBox_MFCCLen01.Items204"),
            resources.GetString("comboBox_MFCCLen01.Items205"),
            resources.GetString("comboBox_MFCCLen01.Items206"),
            resources.GetString("comboBox_MFCCLen01.Items207"),
            resources.GetString("comboBox_MFCCLen01.Items208"),
            resources.GetString("comboBox_MFCCLen01.Items209"),
            resources.GetString("comboBox_MFCCLen01.Items210"),
            resources.GetString("comboBox_MFCCLen01.Items211"),
            resources.GetString("comboBox_MFCCLen01.Items212"),
            resources.GetString("comboBox_MFCCLen01.Items213"),
            resources.GetString("comboBox_MFCCLen01.Items214"),
            resources.GetString("comboBox_MFCCLen01.Items215"),
            resources.GetString("comboBox_MFCCLen01.Items216"),
            resources.GetString("comboBox_MFCCLen01.Items217"),
            resources.GetString("comboBox_MFCCLen01.Items218"),
            resources.GetString("comboBox_MFCCLen01.Items219"),
            resources.GetString("comboBox_MFCCLen01.Items220"),
            resources.GetString("comboBox_MFCCLen01.Items221"),
            resources.GetString("comboBox_MFCCLen01.Items222"),
            resources.GetString("comboBox_MFCCLen01.Items223"),
            resources.GetString("comboBox_MFCCLen01.Items224"),
            resources.GetString("comboBox_MFCCLen01.Items225"),
            resources.GetString("comboBox_MFCCLen01.Items226"),
            resources.GetString("comboBox_MFCCLen01.Items227"),
            resources.GetString("comboBox_MFCCLen01.Items228"),
            resources.GetString("comboBox_MFCCLen01.Items229"),
            resources.GetString("comboBox_MFCCLen01.Items230"),
            resources.GetString("comboBox_MFCCLen01.Items231"),
            resources.GetString("comboBox_MFCCLen01.Items232"),
            resources.GetString("comboBox_MFCCLen01.Items233"),
            resources.GetString("comboBox_MFCCLen01.Items234"),
            resources.GetString("comboBox_MFCCLen01.Items235"),
            resources.GetString("comboBox_MFCCLen01.Items236"),
            resources.GetString("comboBox_MFCCLen01.Items237"),
            resources.GetString("comboBox_MFCCLen01.Items238"),
            resources.GetString("comboBox_MFCCLen01.Items239"),
            resources.GetString("comboBox_MFCCLen01.Items240"),
            resources.GetString("comboBox_MFCCLen01.Items241"),
            resources.GetString("comboBox_MFCCLen01.Items242"),
            resources.GetString("comboBox_MFCCLen01.Items243"),
            resources.GetString("comboBox_MFCCLen01.Items244"),
            resources.GetString("comboBox_MFCCLen01.Items245"),
            resources.GetString("comboBox_MFCCLen01.Items246"),
            resources.GetString("comboBox_MFCCLen01.Items247"),
            resources.GetString("comboBox_MFCCLen01.Items248"),
            resources.GetString("comboBox_MFCCLen01.Items249"),
            resources.GetString("comboBox_MFCCLen01.Items250"),
            resources.GetString("comboBox_MFCCLen01.Items251"),
            resources.GetString("comboBox_MFCCLen01.Items252"),
            resources.GetString("comboBox_MFCCLen01.Items253"),
            resources.GetString("comboBox_MFCCLen01.Items254"),
            resources.GetString("comboBox_MFCCLen01.Items255"),
            resources.GetString("comboBox_MFCCLen01.Items256")});
            this.comboBox_MFCCLen01.Name = "comboBox_MFCCLen01";
            this.comboBox_MFCCLen01.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen01_SelectedIndexChanged);
            this.comboBox_MFCCLen01.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn01);
            // 
            // checkBox_IsEnableMFCC01
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC01, "checkBox_IsEnableMFCC01");
            this.checkBox_IsEnableMFCC01.Name = "checkBox_IsEnableMFCC01";
            this.checkBox_IsEnableMFCC01.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC01.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC01_CheckedChanged);
            // 
            // textBox_MFCCContext01
            // 
            resources.ApplyResources(this.textBox_MFCCContext01, "textBox_MFCCContext01");
            this.textBox_MFCCContext01.Name = "textBox_MFCCContext01";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // textBox_MFCCName00
            // 
            resources.ApplyResources(this.textBox_MFCCName00, "textBox_MFCCName00");
            this.textBox_MFCCName00.Name = "textBox_MFCCName00";
            // 
            // comboBox_MFCCLen00
            // 
            resources.ApplyResources(this.comboBox_MFCCLen00, "comboBox_MFCCLen00");
            this.comboBox_MFCCLen00.FormattingEnabled = true;
            this.comboBox_MFCCLen00.Items.AddRange(new object[] {
            resources.GetString("comboBox_MFCCLen00.Items"),
            resources.GetString("comboBox_MFCCLen00.Items1"),
            resources.GetString("comboBox_MFCCLen00.Items2"),
            resources.GetString("comboBox_MFCCLen00.Items3"),
            resources.GetString("comboBox_MFCCLen00.Items4"),
            resources.GetString("comboBox_MFCCLen00.Items5"),
            resources.GetString("comboBox_MFCCLen00.Items6"),
            resources.GetString("comboBox_MFCCLen00.Items7"),
            resources.GetString("comboBox_MFCCLen00.Items8"),
            resources.GetString("comboBox_MFCCLen00.Items9"),
            resources.GetString("comboBox_MFCCLen00.Items10"),
            resources.GetString("comboBox_MFCCLen00.Items11"),
            resources.GetString("comboBox_MFCCLen00.Items12"),
            resources.GetString("comboBox_MFCCLen00.Items13"),
            resources.GetString("comboBox_MFCCLen00.Items14"),
            resources.GetString("comboBox_MFCCLen00.Items15"),
            resources.GetString("comboBox_MFCCLen00.Items16"),
            resources.GetString("comboBox_MFCCLen00.Items17"),
            resources.GetString("comboBox_MFCCLen00.Items18"),
            resources.GetString("comboBox_MFCCLen00.Items19"),
            resources.GetString("comboBox_MFCCLen00.Items20"),
            resources.GetString("comboBox_MFCCLen00.Items21"),
            resources.GetString("comboBox_MFCCLen00.Items22"),
            resources.GetString("comboBox_MFCCLen00.Items23"),
            resources.GetString("comboBox_MFCCLen00.Items24"),
            resources.GetString("comboBox_MFCCLen00.Items25"),
            resources.GetString("comboBox_MFCCLen00.Items26"),
            resources.GetString("comboBox_MFCCLen00.Items27"),
            resources.GetString("comboBox_MFCCLen00.Items28"),
            resources.GetString("comboBox_MFCCLen00.Items29"),
            resources.GetString("comboBox_MFCCLen00.Items30"),
            resources.GetString("comboBox_MFCCLen00.Items31"),
            resources.GetString("comboBox_MFCCLen00.Items32"),
            resources.GetString("comboBox_MFCCLen00.Items33"),
            resources.GetString("comboBox_MFCCLen00.Items34"),
            resources.GetString("comboBox_MFCCLen00.Items35"),
            resources.GetString("comboBox_MFCCLen00.Items36"),
            resources.GetString("comboBox_MFCCLen00.Items37"),
            resources.GetString("comboBox_MFCCLen00.Items38"),
            resources.GetString("comboBox_MFCCLen00.Items39"),
            resources.GetString("comboBox_MFCCLen00.Items40"),
            resources.GetString("comboBox_MFCCLen00.Items41"),
            resources.GetString("comboBox_MFCCLen00.Items42"),
            resources.GetString("comboBox_MFCCLen00.Items43"),
            resources.GetString("comboBox_MFCCLen00.Items44"),
            resources.GetString("comboBox_MFCCLen00.Items45"),
            resources.GetString("comboBox_MFCCLen00.Items46"),
            resources.GetString("comboBox_MFCCLen00.Items47"),
            resources.GetString("comboBox_MFCCLen00.Items48"),
            resources.GetString("comboBox_MFCCLen00.Items49"),
            resources.GetString("comboBox_MFCCLen00.Items50"),
            resources.GetString("comboBox_MFCCLen00.Items51"),
            resources.GetString("comboBox_MFCCLen00.Items52"),
            resources.GetString("comboBox_MFCCLen00.Items53"),
            resources.GetString("comboBox_MFCCLen00.Items54"),
            resources.GetString("comboBox_MFCCLen00.Items55"),
            resources.GetString("comboBox_MFCCLen00.Items56"),
            resources.GetString("comboBox_MFCCLen00.Items57"),
            resources.GetString("comboBox_MFCCLen00.Items58"),
            resources.GetString("comboBox_MFCCLen00.Items59"),
            resources.GetString("comboBox_MFCCLen00.Items60"),
            resources.GetString("comboBox_MFCCLen00.Items61"),
            resources.GetString("comboBox_MFCCLen00.Items62"),
            resources.GetString("comboBox_MFCCLen00.Items63"),
            resources.GetString("comboBox_MFCCLen00.Items64"),
            resources.GetString("comboBox_MFCCLen00.Items65"),
            resources.GetString("comboBox_MFCCLen00.Items66"),
            resources.GetString("comboBox_MFCCLen00.Items67"),
            resources.GetString("comboBox_MFCCLen00.Items68"),
            resources.GetString("comboBox_MFCCLen00.Items69"),
            resources.GetString("comboBox_MFCCLen00.Items70"),
            resources.GetString("comboBox_MFCCLen00.Items71"),
            resources.GetString("comboBox_MFCCLen00.Items72"),
            resources.GetString("comboBox_MFCCLen00.Items73"),
            resources.GetString("comboBox_MFCCLen00.Items74"),
            resources.GetString("comboBox_MFCCLen00.Items75"),
            resources.GetString("comboBox_MFCCLen00.Items76"),
            resources.GetString("comboBox_MFCCLen00.Items77"),
            resources.GetString("comboBox_MFCCLen00.Items78"),
            resources.GetString("comboBox_MFCCLen00.Items79"),
            resources.GetString("comboBox_MFCCLen00.Items80"),
            resources.GetString("comboBox_MFCCLen00.Items81"),
            resources.GetString("comboBox_MFCCLen00.Items82"),
            resources.GetString("comboBox_MFCCLen00.Items83"),
            resources.GetString("comboBox_MFCCLen00.Items84"),
            resources.GetString("comboBox_MFCCLen00.Items85"),
            resources.GetString("comboBox_MFCCLen00.Items86"),
            resources.GetString("comboBox_MFCCLen00.Items87"),
            resources.GetString("comboBox_MFCCLen00.Items88"),
            resources.GetString("comboBox_MFCCLen00.Items89"),
            resources.GetString("comboBox_MFCCLen00.Items90"),
            resources.GetString("comboBox_MFCCLen00.Items91"),
            resources.GetString("comboBox_MFCCLen00.Items92"),
            resources.GetString("comboBox_MFCCLen00.Items93"),
            resources.GetString("comboBox_MFCCLen00.Items94"),
            resources.GetString("comboBox_MFCCLen00.Items95"),
            resources.GetString("comboBox_MFCCLen00.Items96"),
            resources.GetString("comboBox_MFCCLen00.Items97"),
            resources.GetString("comboBox_MFCCLen00.Items98"),
            resources.GetString("comboBox_MFCCLen00.Items99"),
            resources.GetString("comboBox_MFCCLen00.Items100"),
            resources.GetString("comboBox_MFCCLen00.Items101"),
            resources.GetString("comboBox_MFCCLen00.Items102"),
            resources.GetString("comboBox_MFCCLen00.Items103"),
            resources.GetString("comboBox_MFCCLen00.Items104"),
            resources.GetString("comboBox_MFCCLen00.Items105"),
            resources.GetString("comboBox_MFCCLen00.Items106"),
            resources.GetString("comboBox_MFCCLen00.Items107"),
            resources.GetString("comboBox_MFCCLen00.Items108"),
            resources.GetString("comboBox_MFCCLen00.Items109"),
            resources.GetString("comboBox_MFCCLen00.Items110"),
            resources.GetString("comboBox_MFCCLen00.Items111"),
            resources.GetString("comboBox_MFCCLen00.Items112"),
            resources.GetString("comboBox_MFCCLen00.Items113"),
            resources.GetString("comboBox_MFCCLen00.Items114"),
            resources.GetString("comboBox_MFCCLen00.Items115"),
            resources.GetString("comboBox_MFCCLen00.Items116"),
            resources.GetString("comboBox_MFCCLen00.Items117"),
            resources.GetString("comboBox_MFCCLen00.Items118"),
            resources.GetString("comboBox_MFCCLen00.Items119"),
            resources.GetString("comboBox_MFCCLen00.Items120"),
            resources.GetString("comboBox_MFCCLen00.Items121"),
            resources.GetString("comboBox_MFCCLen00.Items122"),
            resources.GetString("comboBox_MFCCLen00.Items123"),
            resources.GetString("comboBox_MFCCLen00.Items124"),
            resources.GetString("comboBox_MFCCLen00.Items125"),
            resources.GetString("comboBox_MFCCLen00.Items126"),
            resources.GetString("comboBox_MFCCLen00.Items127"),
            resources.GetString("comboBox_MFCCLen00.Items128"),
            resources.GetString("comboBox_MFCCLen00.Items129"),
            resources.GetString("comboBox_MFCCLen00.Items130"),
            resources.GetString("comboBox_MFCCLen00.Items131"),
            resources.GetString("comboBox_MFCCLen00.Items132"),
            resources.GetString("comboBox_MFCCLen00.Items133"),
            resources.GetString("comboBox_MFCCLen00.Items134"),
            resources.GetString("comboBox_MFCCLen00.Items135"),
            resources.GetString("comboBox_MFCCLen00.Items136"),
            resources.GetString("comboBox_MFCCLen00.Items137"),
            resources.GetString("comboBox_MFCCLen00.Items138"),
            resources.GetString("comboBox_MFCCLen00.Items139"),
            resources.GetString("comboBox_MFCCLen00.Items140"),
            resources.GetString("comboBox_MFCCLen00.Items141"),
            resources.GetString("comboBox_MFCCLen00.Items142"),
            resources.GetString("comboBox_MFCCLen00.Items143"),
            resources.GetString("comboBox_MFCCLen00.Items144"),
            resources.GetString("comboBox_MFCCLen00.Items145"),
            resources.GetString("comboBox_MFCCLen00.Items146"),
            resources.GetString("comboBox_MFCCLen00.Items147"),
            resources.GetString("comboBox_MFCCLen00.Items148"),
            resources.GetString("comboBox_MFCCLen00.Items149"),
            resources.GetString("comboBox_MFCCLen00.Items150"),
            resources.GetString("comboBox_MFCCLen00.Items151"),
            resources.GetString("comboBox_MFCCLen00.Items152"),
            resources.GetString("comboBox_MFCCLen00.Items153"),
            resources.GetString("comboBox_MFCCLen00.Items154"),
            resources.GetString("comboBox_MFCCLen00.Items155"),
            resources.GetString("comboBox_MFCCLen00.Items156"),
            resources.GetString("comboBox_MFCCLen00.Items157"),
            resources.GetString("comboBox_MFCCLen00.Items158"),
            resources.GetString("comboBox_MFCCLen00.Items159"),
            resources.GetString("comboBox_MFCCLen00.Items160"),
            resources.GetString("comboBox_MFCCLen00.Items161"),
            resources.GetString("comboBox_MFCCLen00.Items162"),
            resources.GetString("comboBox_MFCCLen00.Items163"),
            resources.GetString("comboBox_MFCCLen00.Items164"),
            resources.GetString("comboBox_MFCCLen00.Items165"),
            resources.GetString("comboBox_MFCCLen00.Items166"),
            resources.GetString("comboBox_MFCCLen00.Items167"),
            resources.GetString("comboBox_MFCCLen00.Items168"),
            resources.GetString("comboBox_MFCCLen00.Items169"),
            resources.GetString("comboBox_MFCCLen00.Items170"),
            resources.GetString("comboBox_MFCCLen00.Items171"),
            resources.GetString("comboBox_MFCCLen00.Items172"),
            resources.GetString("comboBox_MFCCLen00.Items173"),
            resources.GetString("comboBox_MFCCLen00.Items174"),
            resources.GetString("comboBox_MFCCLen00.Items175"),
            resources.GetString("comboBox_MFCCLen00.Items176"),
            resources.GetString("comboBox_MFCCLen00.Items177"),
            resources.GetString("comboBox_MFCCLen00.Items178"),
            resources.GetString("comboBox_MFCCLen00.Items179"),
            resources.GetString("comboBox_MFCCLen00.Items180"),
            resources.GetString("comboBox_MFCCLen00.Items181"),
            resources.GetString("comboBox_MFCCLen00.Items182"),
            resources.GetString("comboBox_MFCCLen00.Items183"),
            resources.GetString("comboBox_MFCCLen00.Items184"),
            resources.GetString("comboBox_MFCCLen00.Items185"),
            resources.GetString("comboBox_MFCCLen00.Items186"),
            resources.GetString("comboBox_MFCCLen00.Items187"),
            resources.GetString("comboBox_MFCCLen00.Items188"),
            resources.GetString("comboBox_MFCCLen00.Items189"),
            resources.GetString("comboBox_MFCCLen00.Items190"),
            resources.GetString("comboBox_MFCCLen00.Items191"),
            resources.GetString("comboBox_MFCCLen00.Items192"),
            resources.GetString("comboBox_MFCCLen00.Items193"),
            resources.GetString("comboBox_MFCCLen00.Items194"),
            resources.GetString("comboBox_MFCCLen00.Items195"),
            resources.GetString("comboBox_MFCCLen00.Items196"),
            resources.GetString("comboBox_MFCCLen00.Items197"),
            resources.GetString("comboBox_MFCCLen00.Items198"),
            resources.GetString("comboBox_MFCCLen00.Items199"),
            resources.GetString("comboBox_MFCCLen00.Items200"),
            resources.GetString("comboBox_MFCCLen00.Items201"),
            resources.GetString("comboBox_MFCCLen00.Items202"),
            resources.GetString("comboBox_MFCCLen00.Items203"),
            resources.GetString("comboBox_MFCCLen00.Items204"),
            resources.GetString("comboBox_MFCCLen00.Items205"),
            resources.GetString("comboBox_MFCCLen00.Items206"),
            resources.GetString("comboBox_MFCCLen00.Items207"),
            resources.GetString("comboBox_MFCCLen00.Items208"),
            resources.GetString("comboBox_MFCCLen00.Items209"),
            resources.GetString("comboBox_MFCCLen00.Items210"),
            resources.GetString("comboBox_MFCCLen00.Items211"),
            resources.GetString("comboBox_MFCCLen00.Items212"),
            resources.GetString("comboBox_MFCCLen00.Items213"),
            resources.GetString("comboBox_MFCCLen00.Items214"),
            resources.GetString("comboBox_MFCCLen00.Items215"),
            resources.GetString("comboBox_MFCCLen00.Items216"),
            resources.GetString("comboBox_MFCCLen00.Items217"),
            resources.GetString("comboBox_MFCCLen00.Items218"),
            resources.GetString("comboBox_MFCCLen00.Items219"),
            resources.GetString("comboBox_MFCCLen00.Items220"),
            resources.GetString("comboBox_MFCCLen00.Items221"),
            resources.GetString("comboBox_MFCCLen00.Items222"),
            resources.GetString("comboBox_MFCCLen00.Items223"),
            resources.GetString("comboBox_MFCCLen00.Items224"),
            resources.GetString("comboBox_MFCCLen00.Items225"),
            resources.GetString("comboBox_MFCCLen00.Items226"),
            resources.GetString("comboBox_MFCCLen00.Items227"),
            resources.GetString("comboBox_MFCCLen00.Items228"),
            resources.GetString("comboBox_MFCCLen00.Items229"),
            resources.GetString("comboBox_MFCCLen00.Items230"),
            resources.GetString("comboBox_MFCCLen00.Items231"),
            resources.GetString("comboBox_MFCCLen00.Items232"),
            resources.GetString("comboBox_MFCCLen00.Items233"),
            resources.GetString("comboBox_MFCCLen00.Items234"),
            resources.GetString("comboBox_MFCCLen00.Items235"),
            resources.GetString("comboBox_MFCCLen00.Items236"),
            resources.GetString("comboBox_MFCCLen00.Items237"),
            resources.GetString("comboBox_MFCCLen00.Items238"),
            resources.GetString("comboBox_MFCCLen00.Items239"),
            resources.GetString("comboBox_MFCCLen00.Items240"),
            resources.GetString("comboBox_MFCCLen00.Items241"),
            resources.GetString("comboBox_MFCCLen00.Items242"),
            resources.GetString("comboBox_MFCCLen00.Items243"),
            resources.GetString("comboBox_MFCCLen00.Items244"),
            resources.GetString("comboBox_MFCCLen00.Items245"),
            resources.GetString("comboBox_MFCCLen00.Items246"),
            resources.GetString("comboBox_MFCCLen00.Items247"),
            resources.GetString("comboBox_MFCCLen00.Items248"),
            resources.GetString("comboBox_MFCCLen00.Items249"),
            resources.GetString("comboBox_MFCCLen00.Items250"),
            resources.GetString("comboBox_MFCCLen00.Items251"),
            resources.GetString("comboBox_MFCCLen00.Items252"),
            resources.GetString("comboBox_MFCCLen00.Items253"),
            resources.GetString("comboBox_MFCCLen00.Items254"),
            resources.GetString("comboBox_MFCCLen00.Items255"),
            resources.GetString("comboBox_MFCCLen00.Items256")});
            this.comboBox_MFCCLen00.Name = "comboBox_MFCCLen00";
            this.comboBox_MFCCLen00.SelectedIndexChanged += new System.EventHandler(this.comboBox_MFCCLen00_SelectedIndexChanged);
            this.comboBox_MFCCLen00.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpMFCCColumn00);
            // 
            // checkBox_IsEnableMFCC00
            // 
            resources.ApplyResources(this.checkBox_IsEnableMFCC00, "checkBox_IsEnableMFCC00");
            this.checkBox_IsEnableMFCC00.Name = "checkBox_IsEnableMFCC00";
            this.checkBox_IsEnableMFCC00.UseVisualStyleBackColor = true;
            this.checkBox_IsEnableMFCC00.CheckedChanged += new System.EventHandler(this.checkBox_IsEnableMFCC00_CheckedChanged);
            // 
            // textBox_MFCCContext00
            // 
            resources.ApplyResources(this.textBox_MFCCContext00, "textBox_MFCCContext00");
            this.textBox_MFCCContext00.Name = "textBox_MFCCContext00";
            // 
            // label_LeftBytes
            // 
            resources.ApplyResources(this.label_LeftBytes, "label_LeftBytes");
            this.label_LeftBytes.Name = "label_LeftBytes";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboBox_MFCCPlatformNumber);
            this.groupBox5.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // comboBox_MFCCPlatformNumber
            // 
            this.comboBox_MFCCPlatformNumber.FormattingEnabled = true;
            this.comboBox_MFCCPlatformNumber.Items.AddRange(new object[] {
            resources.GetString("comboBox_MFCCPlatformNumber.Items"),
            resources.GetString("comboBox_MFCCPlatformNumber.Items1"),
            resources.GetString("comboBox_MFCCPlatformNumber.Items2"),
            resources.GetString("comboBox_MFCCPlatformNumber.Items3")});
            resources.ApplyResources(this.comboBox_MFCCPlatformNumber, "comboBox_MFCCPlatformNumber");
            this.comboBox_MFCCPlatformNumber.Name = "comboBox_MFCCPlatformNumber";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tabPage_SortingResultUISetting
            // 
            this.tabPage_SortingResultUISetting.Controls.Add(this.gpMPDetial);
            this.tabPage_SortingResultUISetting.Controls.Add(this.panel1);
            this.tabPage_SortingResultUISetting.Controls.Add(this.label9);
            this.tabPage_SortingResultUISetting.Controls.Add(this.label23);
            this.tabPage_SortingResultUISetting.Controls.Add(this.ViewMsgLable00);
            resources.ApplyResources(this.tabPage_SortingResultUISetting, "tabPage_SortingResultUISetting");
            this.tabPage_SortingResultUISetting.Name = "tabPage_SortingResultUISetting";
            this.tabPage_SortingResultUISetting.UseVisualStyleBackColor = true;
            // 
            // gpMPDetial
            // 
            this.gpMPDetial.Controls.Add(this.cbMPDetial03);
            this.gpMPDetial.Controls.Add(this.groupBox14);
            this.gpMPDetial.Controls.Add(this.cbMPDetial06);
            this.gpMPDetial.Controls.Add(this.cbMPDetial00);
            this.gpMPDetial.Controls.Add(this.cbMPDetial02);
            this.gpMPDetial.Controls.Add(this.cbMPDetial01);
            this.gpMPDetial.Controls.Add(this.cbMPDetial07);
            this.gpMPDetial.Controls.Add(this.cbMPDetial04);
            this.gpMPDetial.Controls.Add(this.groupBox15);
            this.gpMPDetial.Controls.Add(this.groupBox16);
            this.gpMPDetial.Controls.Add(this.cbMPDetial05);
            resources.ApplyResources(this.gpMPDetial, "gpMPDetial");
            this.gpMPDetial.Name = "gpMPDetial";
            this.gpMPDetial.TabStop = false;
            // 
            // cbMPDetial03
            // 
            resources.ApplyResources(this.cbMPDetial03, "cbMPDetial03");
            this.cbMPDetial03.Checked = true;
            this.cbMPDetial03.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial03.Name = "cbMPDetial03";
            this.cbMPDetial03.Tag = "NFType";
            this.cbMPDetial03.UseVisualStyleBackColor = true;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.lbDetectDouble);
            this.groupBox14.Controls.Add(this.lbDetectSingle);
            this.groupBox14.Controls.Add(this.lbDetectNomal);
            this.groupBox14.Controls.Add(this.label32);
            this.groupBox14.Controls.Add(this.label33);
            this.groupBox14.Controls.Add(this.label34);
            resources.ApplyResources(this.groupBox14, "groupBox14");
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.TabStop = false;
            // 
            // lbDetectDouble
            // 
            this.lbDetectDouble.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lbDetectDouble, "lbDetectDouble");
            this.lbDetectDouble.Name = "lbDetectDouble";
            this.lbDetectDouble.DoubleClick += new System.EventHandler(this.ColorChanged);
            // 
            // lbDetectSingle
            // 
            this.lbDetectSingle.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lbDetectSingle, "lbDetectSingle");
            this.lbDetectSingle.Name = "lbDetectSingle";
            this.lbDetectSingle.DoubleClick += new System.EventHandler(this.ColorChanged);
            // 
            // lbDetectNomal
            // 
            this.lbDetectNomal.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lbDetectNomal, "lbDetectNomal");
            this.lbDetectNomal.Name = "lbDetectNomal";
            this.lbDetectNomal.DoubleClick += new System.EventHandler(this.ColorChanged);
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // cbMPDetial06
            // 
            resources.ApplyResources(this.cbMPDetial06, "cbMPDetial06");
            this.cbMPDetial06.Checked = true;
            this.cbMPDetial06.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial06.Name = "cbMPDetial06";
            this.cbMPDetial06.Tag = "Plane";
            this.cbMPDetial06.UseVisualStyleBackColor = true;
            this.cbMPDetial06.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // cbMPDetial00
            // 
            resources.ApplyResources(this.cbMPDetial00, "cbMPDetial00");
            this.cbMPDetial00.Checked = true;
            this.cbMPDetial00.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial00.Name = "cbMPDetial00";
            this.cbMPDetial00.Tag = "NFMode";
            this.cbMPDetial00.UseVisualStyleBackColor = true;
            this.cbMPDetial00.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // cbMPDetial02
            // 
            resources.ApplyResources(this.cbMPDetial02, "cbMPDetial02");
            this.cbMPDetial02.Checked = true;
            this.cbMPDetial02.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial02.Name = "cbMPDetial02";
            this.cbMPDetial02.Tag = "Capacity";
            this.cbMPDetial02.UseVisualStyleBackColor = true;
            this.cbMPDetial02.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // cbMPDetial01
            // 
            resources.ApplyResources(this.cbMPDetial01, "cbMPDetial01");
            this.cbMPDetial01.Checked = true;
            this.cbMPDetial01.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial01.Name = "cbMPDetial01";
            this.cbMPDetial01.Tag = "BinLevel";
            this.cbMPDetial01.UseVisualStyleBackColor = true;
            this.cbMPDetial01.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // cbMPDetial07
            // 
            resources.ApplyResources(this.cbMPDetial07, "cbMPDetial07");
            this.cbMPDetial07.Checked = true;
            this.cbMPDetial07.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial07.Name = "cbMPDetial07";
            this.cbMPDetial07.Tag = "SN";
            this.cbMPDetial07.UseVisualStyleBackColor = true;
            this.cbMPDetial07.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // cbMPDetial04
            // 
            resources.ApplyResources(this.cbMPDetial04, "cbMPDetial04");
            this.cbMPDetial04.Checked = true;
            this.cbMPDetial04.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPDetial04.Name = "cbMPDetial04";
            this.cbMPDetial04.Tag = "CE";
            this.cbMPDetial04.UseVisualStyleBackColor = true;
            this.cbMPDetial04.CheckedChanged += new System.EventHandler(this.PreViewTheMsgChanged);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.lbFontFail);
            this.groupBox15.Controls.Add(this.lbFontPass);
        }
    }
}
