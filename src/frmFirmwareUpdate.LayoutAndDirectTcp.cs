/*
 * Builds the firmware-update window and runs its direct TCP link to a node. InitializeComponent
 * lays out several parts: an address group with a Discovery button, and two firmware panels, each
 * with a read-only path box, a file button and an Update button. It also adds a progress bar and a
 * "Network Status" grid of small numbered labels made by CreateNodeLabel. NetworkInformation and
 * nicInfo list the Ethernet adapters that support IPv4, with their addresses, masks and gateways.
 * TcpConnect opens _tcpClient on port 12345 at the address typed in the gateway box. The r8c_ and
 * nxp_ methods then write short command frames on that open client, and disconnectTCP shuts it
 * down and drops it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;

using System.IO;

using System.Threading;

using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;



namespace LDProgrammer
{
    /// <summary>
    ///  Firmware update form.
    /// </summary>
    public partial class frmFirmwareUpdate : Form
    {


        /// <summary>
        /// The one connection shared by every send and read method here. It is null until
        /// TcpConnect runs and null again after disconnectTCP, so each user checks it for null and
        /// for a connected socket first.
        /// </summary>
        TcpClient _tcpClient;

        /// <summary>
        /// Used here only as a lock object in nxp_wcclk_caribration. The capacity of 1024 is a
        /// starting size, not a limit.
        /// </summary>
        List<byte> _bufList = new List<byte>(1024);






        #region Designer

        // ネットワーク状態表示用ラベルの作成
        private Label CreateNodeLabel(string name, int x, int y, string text)
        {
            // Every node label gets the same look, a 25 × 18 size and the same TabIndex. Where one
            // label differs, the caller changes BackColor, Size or Margin after the call.
            Label label = new Label();
            // DarkGray is the same colour as the "Disconnect" sample in panel1, so a new label
            // starts out looking disconnected.
            label.BackColor = Color.DarkGray;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Font = new Font("MS UI Gothic", 6.75f);
            label.Location = new Point(x, y);
            label.Margin = new Padding(1, 0, 1, 0);
            label.Name = name;
            label.Size = new Size(25, 18);
            label.TabIndex = 21;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            // All labels, including the three colour samples, send clicks to label254_Click, so
            // that handler can tell which label was hit only from its sender argument.
            label.Click += new EventHandler(label254_Click);
            return label;
        }

        /// <summary>
        /// In the node grid, the top row at y = 48 reads 1 to 32 from x = 24 to x = 738, in steps
        /// of about 23 px. Each row 17 px lower adds 32, so the label at (24, 65) reads "33". The
        /// bottom row at y = 167 ends at "255", which is created hidden at x = 715, and there is no
        /// label at (738, 167). groupBox2, groupBox3, groupBox4 and both Update buttons start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar1 = new ProgressBar();
            groupBox2 = new GroupBox();
            panel1 = new Panel();
            label_color3_comment = new Label();
            label_color2_comment = new Label();
            label_color1_comment = new Label();
            label5 = new Label();
            comboBox_iplist = new ComboBox();
            groupBox1 = new GroupBox();
            cmbox_GatewayIpAddress = new ComboBox();
            btn_Discovery = new Button();
            btn_Close = new Button();
            groupBox3 = new GroupBox();
            button_nxp_uppdate = new Button();
            button_nxp_file = new Button();
            textBox_nxp = new TextBox();
            groupBox4 = new GroupBox();
            button_r8_file = new Button();
            button_r8_update = new Button();
            textBox_r8 = new TextBox();
            openFileDialog1 = new OpenFileDialog();
            backgroundWorker1 = new BackgroundWorker();

            // panel1 の色見本
            label_color1 = CreateNodeLabel("label_color1", 8, 8, "");
            label_color1.BackColor = Color.CornflowerBlue;
            label_color2 = CreateNodeLabel("label_color2", 152, 8, "");
            label_color2.BackColor = SystemColors.Window;
            label_color3 = CreateNodeLabel("label_color3", 312, 8, "");
            label_color3.BackColor = Color.DarkGray;

            // ノード表示ラベル
            label254 = CreateNodeLabel("label254", 715, 167, "255");
            label254.Visible = false;
            label256 = CreateNodeLabel("label256", 553, 167, "248");
            label224 = CreateNodeLabel("label224", 553, 150, "216");
            label192 = CreateNodeLabel("label192", 553, 133, "184");
            label160 = CreateNodeLabel("label160", 553, 116, "152");
            label128 = CreateNodeLabel("label128", 553, 99, "120");
            label96 = CreateNodeLabel("label96", 553, 82, "88");
            label64 = CreateNodeLabel("label64", 553, 65, "56");
            label32 = CreateNodeLabel("label32", 553, 48, "24");
            label255 = CreateNodeLabel("label255", 369, 167, "240");
            label223 = CreateNodeLabel("label223", 369, 150, "208");
            label191 = CreateNodeLabel("label191", 369, 133, "176");
            label159 = CreateNodeLabel("label159", 369, 116, "144");
            label127 = CreateNodeLabel("label127", 369, 99, "112");
            label95 = CreateNodeLabel("label95", 369, 82, "80");
            label63 = CreateNodeLabel("label63", 369, 65, "48");
            label17 = CreateNodeLabel("label17", 369, 48, "16");
            label222 = CreateNodeLabel("label222", 715, 150, "223");
            label190 = CreateNodeLabel("label190", 715, 133, "191");
            label158 = CreateNodeLabel("label158", 715, 116, "159");
            label126 = CreateNodeLabel("label126", 715, 99, "127");
            label94 = CreateNodeLabel("label94", 715, 82, "95");
            label62 = CreateNodeLabel("label62", 715, 65, "63");
            label31 = CreateNodeLabel("label31", 715, 48, "31");
            label253 = CreateNodeLabel("label253", 185, 167, "232");
            label221 = CreateNodeLabel("label221", 185, 150, "200");
            label189 = CreateNodeLabel("label189", 185, 133, "168");
            label157 = CreateNodeLabel("label157", 185, 116, "136");
            label125 = CreateNodeLabel("label125", 185, 99, "104");
            label93 = CreateNodeLabel("label93", 185, 82, "72");
            label61 = CreateNodeLabel("label61", 185, 65, "40");
            label9 = CreateNodeLabel("label9", 185, 48, "8");
            label252 = CreateNodeLabel("label252", 530, 167, "247");
            label220 = CreateNodeLabel("label220", 530, 150, "215");
            label188 = CreateNodeLabel("label188", 530, 133, "183");
            label156 = CreateNodeLabel("label156", 530, 116, "151");
            label124 = CreateNodeLabel("label124", 530, 99, "119");
            label92 = CreateNodeLabel("label92", 530, 82, "87");
            label60 = CreateNodeLabel("label60", 530, 65, "55");
            label30 = CreateNodeLabel("label30", 530, 48, "23");
            label251 = CreateNodeLabel("label251", 346, 167, "239");
            label219 = CreateNodeLabel("label219", 346, 150, "207");
            label187 = CreateNodeLabel("label187", 346, 133, "175");
            label155 = CreateNodeLabel("label155", 346, 116, "143");
            label123 = CreateNodeLabel("label123", 346, 99, "111");
            label91 = CreateNodeLabel("label91", 346, 82, "79");
            label59 = CreateNodeLabel("label59", 346, 65, "47");
            label16 = CreateNodeLabel("label16", 346, 48, "15");
            label250 = CreateNodeLabel("label250", 691, 167, "254");
            label218 = CreateNodeLabel("label218", 691, 150, "222");
            label218.Margin = new Padding(0);
            label186 = CreateNodeLabel("label186", 691, 133, "190");
            label154 = CreateNodeLabel("label154", 691, 116, "158");
            label122 = CreateNodeLabel("label122", 691, 99, "126");
            label90 = CreateNodeLabel("label90", 691, 82, "94");
            label58 = CreateNodeLabel("label58", 691, 65, "62");
            label29 = CreateNodeLabel("label29", 691, 48, "30");
            label249 = CreateNodeLabel("label249", 162, 167, "231");
            label217 = CreateNodeLabel("label217", 162, 150, "199");
            label185 = CreateNodeLabel("label185", 162, 133, "167");
            label153 = CreateNodeLabel("label153", 162, 116, "135");
            label121 = CreateNodeLabel("label121", 162, 99, "103");
            label89 = CreateNodeLabel("label89", 162, 82, "71");
            label57 = CreateNodeLabel("label57", 162, 65, "39");
            label8 = CreateNodeLabel("label8", 162, 48, "7");
            label248 = CreateNodeLabel("label248", 507, 167, "246");
            label216 = CreateNodeLabel("label216", 507, 150, "214");
            label184 = CreateNodeLabel("label184", 507, 133, "182");
            label152 = CreateNodeLabel("label152", 507, 116, "150");
            label120 = CreateNodeLabel("label120", 507, 99, "118");
            label88 = CreateNodeLabel("label88", 507, 82, "86");
            label56 = CreateNodeLabel("label56", 507, 65, "54");
            label28 = CreateNodeLabel("label28", 507, 48, "22");
            label247 = CreateNodeLabel("label247", 323, 167, "238");
            label215 = CreateNodeLabel("label215", 323, 150, "206");
            label183 = CreateNodeLabel("label183", 323, 133, "174");
            label151 = CreateNodeLabel("label151", 323, 116, "142");
            label119 = CreateNodeLabel("label119", 323, 99, "110");
            label87 = CreateNodeLabel("label87", 323, 82, "78");
            label55 = CreateNodeLabel("label55", 323, 65, "46");
            label15 = CreateNodeLabel("label15", 323, 48, "14");
            label246 = CreateNodeLabel("label246", 668, 167, "253");
            label214 = CreateNodeLabel("label214", 668, 150, "221");
            label182 = CreateNodeLabel("label182", 668, 133, "189");
            label150 = CreateNodeLabel("label150", 668, 116, "157");
            label118 = CreateNodeLabel("label118", 668, 99, "125");
            label86 = CreateNodeLabel("label86", 668, 82, "93");
            label54 = CreateNodeLabel("label54", 668, 65, "61");
            label27 = CreateNodeLabel("label27", 668, 48, "29");
            label245 = CreateNodeLabel("label245", 139, 167, "230");
            label213 = CreateNodeLabel("label213", 139, 150, "198");
            label181 = CreateNodeLabel("label181", 139, 133, "166");
            label149 = CreateNodeLabel("label149", 139, 116, "134");
            label117 = CreateNodeLabel("label117", 139, 99, "102");
            label85 = CreateNodeLabel("label85", 139, 82, "70");
            label53 = CreateNodeLabel("label53", 139, 65, "38");
            label7 = CreateNodeLabel("label7", 139, 48, "6");
            label244 = CreateNodeLabel("label244", 484, 167, "245");
            label212 = CreateNodeLabel("label212", 484, 150, "213");
            label180 = CreateNodeLabel("label180", 484, 133, "181");
            label148 = CreateNodeLabel("label148", 484, 116, "149");
            label116 = CreateNodeLabel("label116", 484, 99, "117");
            label84 = CreateNodeLabel("label84", 484, 82, "85");
            label52 = CreateNodeLabel("label52", 484, 65, "53");
            label26 = CreateNodeLabel("label26", 484, 48, "21");
            label243 = CreateNodeLabel("label243", 300, 167, "237");
            label211 = CreateNodeLabel("label211", 300, 150, "205");
            label179 = CreateNodeLabel("label179", 300, 133, "173");
            label147 = CreateNodeLabel("label147", 300, 116, "141");
            label115 = CreateNodeLabel("label115", 300, 99, "109");
            label83 = CreateNodeLabel("label83", 300, 82, "77");
            label51 = CreateNodeLabel("label51", 300, 65, "45");
            label14 = CreateNodeLabel("label14", 300, 48, "13");
            label242 = CreateNodeLabel("label242", 645, 167, "252");
            label210 = CreateNodeLabel("label210", 645, 150, "220");
            label178 = CreateNodeLabel("label178", 645, 133, "188");
            label146 = CreateNodeLabel("label146", 645, 116, "156");
            label114 = CreateNodeLabel("label114", 645, 99, "124");
            label82 = CreateNodeLabel("label82", 645, 82, "92");
            label50 = CreateNodeLabel("label50", 645, 65, "60");
            label25 = CreateNodeLabel("label25", 645, 48, "28");
            label241 = CreateNodeLabel("label241", 116, 167, "229");
            label209 = CreateNodeLabel("label209", 116, 150, "197");
            label177 = CreateNodeLabel("label177", 116, 133, "165");
            label145 = CreateNodeLabel("label145", 116, 116, "133");
            label113 = CreateNodeLabel("label113", 116, 99, "101");
            label81 = CreateNodeLabel("label81", 116, 82, "69");
            label49 = CreateNodeLabel("label49", 116, 65, "37");
            label6 = CreateNodeLabel("label6", 116, 48, "5");
            label240 = CreateNodeLabel("label240", 461, 167, "244");
            label208 = CreateNodeLabel("label208", 461, 150, "212");
            label176 = CreateNodeLabel("label176", 461, 133, "180");
            label144 = CreateNodeLabel("label144", 461, 116, "148");
            label112 = CreateNodeLabel("label112", 461, 99, "116");
            label80 = CreateNodeLabel("label80", 461, 82, "84");
            label48 = CreateNodeLabel("label48", 461, 65, "52");
            label24 = CreateNodeLabel("label24", 461, 48, "20");
            label239 = CreateNodeLabel("label239", 277, 167, "236");
            label207 = CreateNodeLabel("label207", 277, 150, "204");
            label175 = CreateNodeLabel("label175", 277, 133, "172");
            label143 = CreateNodeLabel("label143", 277, 116, "140");
            label111 = CreateNodeLabel("label111", 277, 99, "108");
            label79 = CreateNodeLabel("label79", 277, 82, "76");
            label47 = CreateNodeLabel("label47", 277, 65, "44");
            label13 = CreateNodeLabel("label13", 277, 48, "12");
            label238 = CreateNodeLabel("label238", 622, 167, "251");
            label206 = CreateNodeLabel("label206", 622, 150, "219");
            label174 = CreateNodeLabel("label174", 622, 133, "187");
            label142 = CreateNodeLabel("label142", 622, 116, "155");
            label110 = CreateNodeLabel("label110", 622, 99, "123");
            label78 = CreateNodeLabel("label78", 622, 82, "91");
            label46 = CreateNodeLabel("label46", 622, 65, "59");
            label23 = CreateNodeLabel("label23", 622, 48, "27");
            label237 = CreateNodeLabel("label237", 93, 167, "228");
            label205 = CreateNodeLabel("label205", 93, 150, "196");
            label173 = CreateNodeLabel("label173", 93, 133, "164");
            label141 = CreateNodeLabel("label141", 93, 116, "132");
            label109 = CreateNodeLabel("label109", 93, 99, "100");
            label77 = CreateNodeLabel("label77", 93, 82, "68");
            label45 = CreateNodeLabel("label45", 93, 65, "36");
            label4 = CreateNodeLabel("label4", 93, 48, "4");
            label236 = CreateNodeLabel("label236", 438, 167, "243");
            label204 = CreateNodeLabel("label204", 438, 150, "211");
            label172 = CreateNodeLabel("label172", 438, 133, "179");
            label140 = CreateNodeLabel("label140", 438, 116, "147");
            label108 = CreateNodeLabel("label108", 438, 99, "115");
            label76 = CreateNodeLabel("label76", 438, 82, "83");
            label44 = CreateNodeLabel("label44", 438, 65, "51");
            label22 = CreateNodeLabel("label22", 438, 48, "19");
            label235 = CreateNodeLabel("label235", 254, 167, "235");
            label203 = CreateNodeLabel("label203", 254, 150, "203");
            label171 = CreateNodeLabel("label171", 254, 133, "171");
            label139 = CreateNodeLabel("label139", 254, 116, "139");
            label107 = CreateNodeLabel("label107", 254, 99, "107");
            label75 = CreateNodeLabel("label75", 254, 82, "75");
            label43 = CreateNodeLabel("label43", 254, 65, "43");
            label12 = CreateNodeLabel("label12", 254, 48, "11");
            label234 = CreateNodeLabel("label234", 599, 167, "250");
            label202 = CreateNodeLabel("label202", 599, 150, "218");
            label170 = CreateNodeLabel("label170", 599, 133, "186");
            label138 = CreateNodeLabel("label138", 599, 116, "154");
            label106 = CreateNodeLabel("label106", 599, 99, "122");
            label74 = CreateNodeLabel("label74", 599, 82, "90");
            label42 = CreateNodeLabel("label42", 599, 65, "58");
            label21 = CreateNodeLabel("label21", 599, 48, "26");
            label233 = CreateNodeLabel("label233", 70, 167, "227");
            label201 = CreateNodeLabel("label201", 70, 150, "195");
            label169 = CreateNodeLabel("label169", 70, 133, "163");
            label137 = CreateNodeLabel("label137", 70, 116, "131");
            label105 = CreateNodeLabel("label105", 70, 99, "99");
            label73 = CreateNodeLabel("label73", 70, 82, "67");
            label41 = CreateNodeLabel("label41", 70, 65, "35");
            label3 = CreateNodeLabel("label3", 70, 48, "3");
            label232 = CreateNodeLabel("label232", 415, 167, "242");
            label200 = CreateNodeLabel("label200", 415, 150, "210");
            label168 = CreateNodeLabel("label168", 415, 133, "178");
            label136 = CreateNodeLabel("label136", 415, 116, "146");
            label104 = CreateNodeLabel("label104", 415, 99, "114");
            label72 = CreateNodeLabel("label72", 415, 82, "82");
            label40 = CreateNodeLabel("label40", 415, 65, "50");
            label20 = CreateNodeLabel("label20", 415, 48, "18");
            label231 = CreateNodeLabel("label231", 231, 167, "234");
            label199 = CreateNodeLabel("label199", 231, 150, "202");
            label167 = CreateNodeLabel("label167", 231, 133, "170");
            label135 = CreateNodeLabel("label135", 231, 116, "138");
            label103 = CreateNodeLabel("label103", 231, 99, "106");
            label71 = CreateNodeLabel("label71", 231, 82, "74");
            label39 = CreateNodeLabel("label39", 231, 65, "42");
            label11 = CreateNodeLabel("label11", 231, 48, "10");
            label230 = CreateNodeLabel("label230", 576, 167, "249");
            label198 = CreateNodeLabel("label198", 576, 150, "217");
            label166 = CreateNodeLabel("label166", 576, 133, "185");
            label134 = CreateNodeLabel("label134", 576, 116, "153");
            label102 = CreateNodeLabel("label102", 576, 99, "121");
            label70 = CreateNodeLabel("label70", 576, 82, "89");
            label70.Size = new Size(24, 18);
            label38 = CreateNodeLabel("label38", 576, 65, "57");
            label38.Size = new Size(24, 18);
            label19 = CreateNodeLabel("label19", 576, 48, "25");
            label229 = CreateNodeLabel("label229", 47, 167, "226");
            label197 = CreateNodeLabel("label197", 47, 150, "194");
            label165 = CreateNodeLabel("label165", 47, 133, "162");
            label133 = CreateNodeLabel("label133", 47, 116, "130");
            label101 = CreateNodeLabel("label101", 47, 99, "98");
            label69 = CreateNodeLabel("label69", 47, 82, "66");
            label37 = CreateNodeLabel("label37", 47, 65, "34");
            label2 = CreateNodeLabel("label2", 47, 48, "2");
            label228 = CreateNodeLabel("label228", 392, 167, "241");
            label196 = CreateNodeLabel("label196", 392, 150, "209");
            label164 = CreateNodeLabel("label164", 392, 133, "177");
            label132 = CreateNodeLabel("label132", 392, 116, "145");
            label100 = CreateNodeLabel("label100", 392, 99, "113");
            label68 = CreateNodeLabel("label68", 392, 82, "81");
            label36 = CreateNodeLabel("label36", 392, 65, "49");
            label18 = CreateNodeLabel("label18", 392, 48, "17");
            label227 = CreateNodeLabel("label227", 208, 167, "233");
            label195 = CreateNodeLabel("label195", 208, 150, "201");
            label163 = CreateNodeLabel("label163", 208, 133, "169");
            label131 = CreateNodeLabel("label131", 208, 116, "137");
            label99 = CreateNodeLabel("label99", 208, 99, "105");
            label67 = CreateNodeLabel("label67", 208, 82, "73");
            label35 = CreateNodeLabel("label35", 208, 65, "41");
            label10 = CreateNodeLabel("label10", 208, 48, "9");
            label226 = CreateNodeLabel("label226", 24, 167, "225");
            label194 = CreateNodeLabel("label194", 24, 150, "193");
            label162 = CreateNodeLabel("label162", 24, 133, "161");
            label130 = CreateNodeLabel("label130", 24, 116, "129");
            label98 = CreateNodeLabel("label98", 24, 99, "97");
            label66 = CreateNodeLabel("label66", 24, 82, "65");
            label34 = CreateNodeLabel("label34", 24, 65, "33");
            label1 = CreateNodeLabel("label1", 24, 48, "1");
            label225 = CreateNodeLabel("label225", 738, 150, "224");
            label193 = CreateNodeLabel("label193", 738, 133, "192");
            label161 = CreateNodeLabel("label161", 738, 116, "160");
            label129 = CreateNodeLabel("label129", 738, 99, "128");
            label97 = CreateNodeLabel("label97", 738, 82, "96");
            label65 = CreateNodeLabel("label65", 738, 65, "64");
            label33 = CreateNodeLabel("label33", 738, 48, "32");

            groupBox2.SuspendLayout();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            this.SuspendLayout();

            // progressBar1
            progressBar1.Location = new Point(51, 370);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(640, 23);
            progressBar1.TabIndex = 20;

            // groupBox2
            groupBox2.Controls.AddRange(new Control[] {
                panel1, label254, label5, label256, label224, label192, label160, label128, label96, label64, label32,
                comboBox_iplist,
                label255, label223, label191, label159, label127, label95, label63, label17,
                label222, label190, label158, label126, label94, label62, label31,
                label253, label221, label189, label157, label125, label93, label61, label9,
                label252, label220, label188, label156, label124, label92, label60, label30,
                label251, label219, label187, label155, label123, label91, label59, label16,
                label250, label218, label186, label154, label122, label90, label58, label29,
                label249, label217, label185, label153, label121, label89, label57, label8,
                label248, label216, label184, label152, label120, label88, label56, label28,
                label247, label215, label183, label151, label119, label87, label55, label15,
                label246, label214, label182, label150, label118, label86, label54, label27,
                label245, label213, label181, label149, label117, label85, label53, label7,
                label244, label212, label180, label148, label116, label84, label52, label26,
                label243, label211, label179, label147, label115, label83, label51, label14,
                label242, label210, label178, label146, label114, label82, label50, label25,
                label241, label209, label177, label145, label113, label81, label49, label6,
                label240, label208, label176, label144, label112, label80, label48, label24,
                label239, label207, label175, label143, label111, label79, label47, label13,
                label238, label206, label174, label142, label110, label78, label46, label23,
                label237, label205, label173, label141, label109, label77, label45, label4,
                label236, label204, label172, label140, label108, label76, label44, label22,
                label235, label203, label171, label139, label107, label75, label43, label12,
                label234, label202, label170, label138, label106, label74, label42, label21,
                label233, label201, label169, label137, label105, label73, label41, label3,
                label232, label200, label168, label136, label104, label72, label40, label20,
                label231, label199, label167, label135, label103, label71, label39, label11,
                label230, label198, label166, label134, label102, label70, label38, label19,
                label229, label197, label165, label133, label101, label69, label37, label2,
                label228, label196, label164, label132, label100, label68, label36, label18,
                label227, label195, label163, label131, label99, label67, label35, label10,
                label226, label194, label162, label130, label98, label66, label34, label1,
                label225, label193, label161, label129, label97, label65, label33 });
            groupBox2.Enabled = false;
            groupBox2.Location = new Point(27, 162);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(776, 200);
            groupBox2.TabIndex = 19;
            groupBox2.TabStop = false;
            groupBox2.Text = "Network Status";

            // panel1
            panel1.Controls.Add(label_color3_comment);
            panel1.Controls.Add(label_color1);
            panel1.Controls.Add(label_color2_comment);
            panel1.Controls.Add(label_color3);
            panel1.Controls.Add(label_color1_comment);
            panel1.Controls.Add(label_color2);
            panel1.Location = new Point(328, 13);
            panel1.Name = "panel1";
            panel1.Size = new Size(435, 32);
            panel1.TabIndex = 22;

            // label_color3_comment
            label_color3_comment.AutoSize = true;
            label_color3_comment.Location = new Point(344, 13);
            label_color3_comment.Name = "label_color3_comment";
            label_color3_comment.Size = new Size(62, 12);
            label_color3_comment.TabIndex = 22;
            label_color3_comment.Text = "Disconnect";

            // label_color2_comment
            label_color2_comment.AutoSize = true;
            label_color2_comment.Location = new Point(184, 13);
            label_color2_comment.Name = "label_color2_comment";
            label_color2_comment.Size = new Size(113, 12);
            label_color2_comment.TabIndex = 22;
            label_color2_comment.Text = "Connect (No Update)";

            // label_color1_comment
            label_color1_comment.AutoSize = true;
            label_color1_comment.Location = new Point(38, 13);
            label_color1_comment.Name = "label_color1_comment";
            label_color1_comment.Size = new Size(95, 12);
            label_color1_comment.TabIndex = 22;
            label_color1_comment.Text = "Connect (Update)";

            // label5
            label5.AutoSize = true;
            label5.Location = new Point(24, 24);
            label5.Name = "label5";
            label5.Size = new Size(83, 12);
            label5.TabIndex = 2;
            label5.Text = "Select Network";

            // comboBox_iplist
            comboBox_iplist.FormattingEnabled = true;
            comboBox_iplist.Location = new Point(120, 20);
            comboBox_iplist.Name = "comboBox_iplist";
            comboBox_iplist.Size = new Size(121, 20);
            comboBox_iplist.TabIndex = 1;
            comboBox_iplist.SelectedIndexChanged += new EventHandler(comboBox_iplist_SelectedIndexChanged);
            comboBox_iplist.Enter += new EventHandler(cmbox_GatewayIpAddress_Enter);
            comboBox_iplist.Leave += new EventHandler(cmbox_GatewayIpAddress_Leave);

            // groupBox1
            groupBox1.Controls.Add(cmbox_GatewayIpAddress);
            groupBox1.Controls.Add(btn_Discovery);
            groupBox1.Location = new Point(24, 24);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(165, 112);
            groupBox1.TabIndex = 18;
            groupBox1.TabStop = false;
            groupBox1.Text = "IP Address";

            // cmbox_GatewayIpAddress
            cmbox_GatewayIpAddress.FormattingEnabled = true;
            cmbox_GatewayIpAddress.Location = new Point(24, 32);
            cmbox_GatewayIpAddress.Name = "cmbox_GatewayIpAddress";
            cmbox_GatewayIpAddress.Size = new Size(121, 20);
            cmbox_GatewayIpAddress.TabIndex = 3;
            cmbox_GatewayIpAddress.Enter += new EventHandler(cmbox_GatewayIpAddress_Enter);
            cmbox_GatewayIpAddress.Leave += new EventHandler(cmbox_GatewayIpAddress_Leave);

            // btn_Discovery
            btn_Discovery.Location = new Point(40, 72);
            btn_Discovery.Name = "btn_Discovery";
            btn_Discovery.Size = new Size(88, 24);
            btn_Discovery.TabIndex = 6;
            btn_Discovery.Text = "Discovery";
            btn_Discovery.UseVisualStyleBackColor = true;
            btn_Discovery.Click += new EventHandler(btn_Discovery_Click);

            // btn_Close
            btn_Close.DialogResult = DialogResult.Cancel;
            btn_Close.Location = new Point(723, 370);
            btn_Close.Name = "btn_Close";
            btn_Close.Size = new Size(75, 23);
            btn_Close.TabIndex = 17;
            btn_Close.Text = "Close";
            btn_Close.UseVisualStyleBackColor = true;
            btn_Close.Click += new EventHandler(btn_Close_Click);

            // groupBox3
            groupBox3.Controls.Add(button_nxp_uppdate);
            groupBox3.Controls.Add(button_nxp_file);
            groupBox3.Controls.Add(textBox_nxp);
            groupBox3.Enabled = false;
            groupBox3.Location = new Point(200, 16);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(488, 64);
            groupBox3.TabIndex = 21;
            groupBox3.TabStop = false;
            groupBox3.Text = "NXP Firmware";

            // button_nxp_uppdate
            button_nxp_uppdate.Enabled = false;
            button_nxp_uppdate.Location = new Point(400, 16);
            button_nxp_uppdate.Name = "button_nxp_uppdate";
            button_nxp_uppdate.Size = new Size(75, 32);
            button_nxp_uppdate.TabIndex = 2;
            button_nxp_uppdate.Text = "Update";
            button_nxp_uppdate.UseVisualStyleBackColor = true;
            button_nxp_uppdate.Click += new EventHandler(button_nxp_uppdate_Click);

            // button_nxp_file
            button_nxp_file.Location = new Point(352, 22);
            button_nxp_file.Name = "button_nxp_file";
            button_nxp_file.Size = new Size(24, 23);
            button_nxp_file.TabIndex = 1;
            button_nxp_file.Text = "-";
            button_nxp_file.UseVisualStyleBackColor = true;
            button_nxp_file.Click += new EventHandler(button_nxp_file_Click);

            // textBox_nxp
            textBox_nxp.BackColor = SystemColors.Window;
            textBox_nxp.Location = new Point(16, 25);
            textBox_nxp.Name = "textBox_nxp";
            textBox_nxp.ReadOnly = true;
            textBox_nxp.Size = new Size(328, 19);
            textBox_nxp.TabIndex = 0;

            // groupBox4
            groupBox4.Controls.Add(button_r8_file);
            groupBox4.Controls.Add(button_r8_update);
            groupBox4.Controls.Add(textBox_r8);
            groupBox4.Enabled = false;
            groupBox4.Location = new Point(200, 88);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(488, 64);
            groupBox4.TabIndex = 21;
            groupBox4.TabStop = false;
            groupBox4.Text = "R8C Firmware";

            // button_r8_file
            button_r8_file.Location = new Point(352, 22);
            button_r8_file.Name = "button_r8_file";
            button_r8_file.Size = new Size(24, 23);
            button_r8_file.TabIndex = 1;
            button_r8_file.Text = "-";
            button_r8_file.UseVisualStyleBackColor = true;
            button_r8_file.Click += new EventHandler(button_r8_file_Click);

            // button_r8_update
            button_r8_update.Enabled = false;
            button_r8_update.Location = new Point(400, 16);
            button_r8_update.Name = "button_r8_update";
            button_r8_update.Size = new Size(75, 32);
            button_r8_update.TabIndex = 2;
            button_r8_update.Text = "Update";
            button_r8_update.UseVisualStyleBackColor = true;
            button_r8_update.Click += new EventHandler(button_r8_update_Click);

            // textBox_r8
            textBox_r8.BackColor = SystemColors.Window;
            textBox_r8.Location = new Point(16, 25);
            textBox_r8.Name = "textBox_r8";
            textBox_r8.ReadOnly = true;
            textBox_r8.Size = new Size(328, 19);
            textBox_r8.TabIndex = 0;

            // openFileDialog1
            openFileDialog1.Filter = "bin file|*.bin";

            // backgroundWorker1
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

            // frmFirmwareUpdate
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(822, 411);
            this.Controls.Add(groupBox4);
            this.Controls.Add(groupBox3);
            this.Controls.Add(progressBar1);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(btn_Close);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmFirmwareUpdate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Firmware Update";
            this.FormClosing += new FormClosingEventHandler(frmFirmwareUpdate_FormClosing);
            this.FormClosed += new FormClosedEventHandler(frmFirmwareUpdate_FormClosed);
            this.Load += new EventHandler(frmFirmwareUpdate_Load);

            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer


        //*****************************
        private Color  onlineColor = Color.Black;


        // For scan byte
        byte Receive_Data = 0;
   
        // For form Data
        private byte[] pPacket = new byte[1024];
        int pPos;

        // For Online Flag
        private bool[]  pOnline = new bool[256] ;
        // For Network Identification
        private int  RID ;

        private Label[,]  pLabel =  new System.Windows.Forms.Label[17,16] ;

        private bool TimeOutFlag;



        //*****************************************************************************************
        //   byte function    
        //*****************************************************************************************

        void OnlineHide()
        {
            // Hides the colour legend.
            panel1.Visible = false;

            // Only the six labels 250 to 255 get their text colour reset here. The rest of the
            // grid keeps whatever ForeColor it has.
            label250.ForeColor = onlineColor;
            label251.ForeColor = onlineColor;
            label252.ForeColor = onlineColor;
            label253.ForeColor = onlineColor;
            label254.ForeColor = onlineColor;
            label255.ForeColor = onlineColor;

            // 0x100 is 256, the full length of pOnline, so every flag from 0 to 255 is cleared.
            for (int i=0; i<0x100; i++)
            {
                pOnline[i] = false;
            }
        }
 


        //*****************************************************************************************
        //     Related to control
        //*****************************************************************************************

        // Main




        // TCP接続
        private void TcpConnect()
        {
            // TCP
            _tcpClient = new TcpClient();

            // The value is in milliseconds. nxp_wcclk_caribration multiplies it by 1000 to get its
            // Poll wait in microseconds, and reads on this client's stream in readThread also time
            // out after it.
            _tcpClient.ReceiveTimeout = 2000;

            // The file paths are cleared before the connect attempt, so a failed connect also
            // leaves both boxes empty.
            textBox_nxp.Text = "";
            textBox_r8.Text = "";

            try
            {
                // The port is fixed; only the address comes from the user.
                int myPort = 12345;
                string ip = cmbox_GatewayIpAddress.Text;

                // A malformed entry makes Parse throw. That lands in the same catch as a refused
                // connection, so both cases show one message.
                IPAddress ipAdd = IPAddress.Parse(ip);

                //Connect
                _tcpClient.Connect(ipAdd, myPort);

            }
            catch
            {
                MessageBox.Show("TCP/IP connection is failed.", "error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The return still runs the finally block below, which closes the client that did
                // not connect.
                return;
            }
            finally
            {
                // The finally block closes the client when the connect failed; a connected client
                // stays open for the update.
                if (!_tcpClient.Client.Connected)
                {
                    disconnectTCP();
                }
            }

        }

        // 切断する
        private void disconnectTCP()
        {
            if (_tcpClient != null)
            {
                // Shutdown is sent only on a connected socket. An unconnected client goes straight
                // to Close.
                if (_tcpClient.Client.Connected)
                {
                    _tcpClient.Client.Shutdown(SocketShutdown.Both);
                }

                try
                {
                    _tcpClient.Close();
                }
                catch (Exception ex)
                {
                    // Only the exception's Source is shown, not its message.
                    MessageBox.Show(ex.Source, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // A closed client has no socket left, so it is dropped and a second call does
                // nothing.
                _tcpClient = null;
            }

        }









                                  
        




        /// <summary>
        /// NICリストを組み込んだ、NICインフォメーションクラス
        /// </summary>
        private static class NetworkInformation
        {
            /// <summary>
            /// NIC情報からネットワーク情報を取得
            /// </summary>
            /// <returns></returns>
            public static nicInfo[] GetInformation()
            {
                // The caller gets one nicInfo per Ethernet adapter that supports IPv4, in the
                // order the system returns them, or an empty array if none qualify. Other adapter
                // types, such as wireless or loopback, are skipped.
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces(); //ネットワークアダプタ(NIC)の情報を取得する

                var list = new List<nicInfo>();

                foreach (NetworkInterface ni in nics)
                {
                    //ネットワークインターフェイスの種類： イーサネット ケーブル経由で接続されているネットワーク インターフェイスの場合

                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        // Only adapters that report IPv4 support are passed to nicInfo, which reads
                        // their IPv4 unicast address when they have one.
                        if (ni.Supports(NetworkInterfaceComponent.IPv4))

                        {
                            list.Add(new nicInfo(ni));
                        }
                    }
                }
                return list.ToArray();
            }
        }


        #region 5.nicInfo  ゲートウェイも取得 [L05.nicInfo class & GetGatewayAddress] ------------*
        private class nicInfo : IComparable
        {
            /// <summary>
            /// ドロップダウンリストに表示する Property
            /// </summary>
            public override string ToString() { return IPv4Address + "(" + Name + ")"; }
            /// <summary>
            /// リンクする 他の NIC プロパティの配列
            /// </summary>
            public IPAddress[] DhcpServer { get; private set; }
            /// <summary>
            /// Ethernet 以外の 他の NIC プロパティ
            /// </summary>
            public bool DhcpEnabled { get; private set; }
            /// <summary>
            /// Holds at most one address, set by GetGatewayAddress. It is empty when the adapter
            /// has no IPv4 gateway.
            /// </summary>
            public IPAddress[] Gateway { get; private set; }

            /// <summary>
            /// The first IPv4 unicast entry found in the constructor, or null when there is none.
            /// </summary>
            UnicastIPAddressInformation unicast;

            #region IComparable メンバ
            public int CompareTo(object obj)
            {
                return IPv4Address.ToString().CompareTo(((nicInfo)obj).IPv4Address.ToString());
            }
            #endregion

            #region Constructor

            public nicInfo(NetworkInterface ni)
            {
                // All settings below come from this one property snapshot, except the gateway,
                // which GetGatewayAddress reads again from ni.
                IPInterfaceProperties ic = ni.GetIPProperties();

                // Copies the DHCP server list into an array of the same length, which is empty
                // when the adapter lists none.
                DhcpServer = new IPAddress[ic.DhcpServerAddresses.Count];
                ic.DhcpServerAddresses.CopyTo(DhcpServer, 0);

                // The gateway is looked up on this adapter, ni, alone.
                GetGatewayAddress(ni);

                foreach (UnicastIPAddressInformation item in ic.UnicastAddresses)
                {
                    // Takes the first IPv4 unicast address only; if the adapter has none, unicast
                    // stays null and the IPv4 fields stay unset.
                    if (item.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        unicast = item;
                        break;
                    }
                }

                DNSenabled = ic.IsDnsEnabled;
                DhcpEnabled = ic.IsDynamicDnsEnabled;
                DNSsearch = ic.DnsSuffix;
                Name = ni.Name;
                // Description, NetworkInterfaceType, ループバックを含む 他のNIC
                Description = ic.DnsSuffix;
                // When built through GetInformation, this is always "Ethernet", since other types
                // are filtered out before construction.
                NetworkInterfaceType = ni.NetworkInterfaceType.ToString();
                // Hardware
                if (BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes()) != "")
                {
                    // BitConverter writes the bytes as hyphen-separated hex pairs, such as
                    // 00-1A-2B-3C-4D-5E. An adapter with no physical address yields an empty
                    // string and gets the fixed text below instead.
                    IPv4MAC = BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                }
                else
                {
                    IPv4MAC = "0000000000000";
                }

                // IPv4 -----------------------*

                if (unicast != null && unicast.Address.GetAddressBytes().Length == 4)
                { /*'IP(v4)-Protocol Version 4*/
                    // Reached only when an IPv4 unicast address was found; the four-byte length
                    // check repeats the InterNetwork test.
                    IPv4Address = unicast.Address;

                    if (unicast.IPv4Mask == null)
                    {   // IPAddress 型=> String に変換"0.0.0.0" なら、インターフェイスが 無効 と判定してます。
                        IPv4Mask = IPAddress.Parse("0.0.0.0");
                        IPv4NetworkAddress = IPAddress.Parse("0.0.0.0");
                    }
                    else
                    {
                        IPv4Mask = unicast.IPv4Mask;
                        IPv4NetworkAddress = CalcNetworkIPAddress(IPv4Address, IPv4Mask);
                    }
                }
            }
            #endregion


            #region Property
            /// <summary>
            /// DnsSearch - §DNS§
            /// </summary> 
            public string DNSsearch { get; private set; }
            /// <summary>
            /// DNSenabled - §DNS§
            /// </summary> 
            public bool DNSenabled { get; private set; }

            /// <summary>
            /// 物理アダプタ の名前を返します
            /// </summary>
            public string Name { get; private set; }
            /// <summary>
            /// ループバックアドレスで接続しているかを返します
            /// </summary>
            public string Description { get; private set; }
            /// <summary>
            /// Lan なら Ethernet
            /// </summary> 
            public string NetworkInterfaceType { get; private set; }

            /// <summary>
            /// IPv4 MACAddress の取得
            /// </summary>
            public string IPv4MAC { get; private set; }

            /// <summary>
            /// ipv4 が有効かを返します
            /// </summary>
            public bool IPv4Enabled { get; private set; }
            /// <summary>
            /// IPv4Address の取得
            /// </summary>
            public IPAddress IPv4Address { get; private set; }
            /// <summary>
            /// IPv4 サブネットマスク の取得
            /// </summary>
            public IPAddress IPv4Mask { get; private set; }
            /// <summary>
            /// IPv4 ネットワークアドレス の取得
            /// </summary>
            public IPAddress IPv4NetworkAddress { get; private set; }

            /// <summary>
            /// IPv6 IPv6Address の取得
            /// </summary>
            public IPAddress IPv6Address { get; private set; }
            #endregion
            #region  Method
            /// <summary>
            /// ネットワーク アドレス を計算
            /// IPAddressとサブネットマスクからネットワークアドレスを求める
            /// </summary>
            /// <param name="address">IPアドレス</param>
            /// <param name="subnetMask">サブネットマスク</param>
            /// <returns>ネットワークアドレス</returns>
            private static IPAddress CalcNetworkIPAddress(IPAddress address, IPAddress subnetMask)
            {
                // Works byte by byte over the address length, so the mask must have at least as
                // many bytes as the address; for IPv4 both have four.
                var ip_bytes = address.GetAddressBytes();
                var sn_bytes = subnetMask.GetAddressBytes();
                var net_bytes = new byte[ip_bytes.Length];

                for (int i = 0; i < net_bytes.Length; i++)
                {
                    // Keeps an address bit only where the mask bit is set. For example, 0xC0 &
                    // 0xFF = 0xC0, and 0x14 & 0x00 = 0x00.
                    net_bytes[i] = (byte)(ip_bytes[i] & sn_bytes[i]);
                }

                return new IPAddress(net_bytes);
            }

            public IPAddress[] GetGatewayAddress(NetworkInterface ni)
            {
                List<IPAddress> gateway_list = new List<IPAddress>(); //Gateway設定を Lt型 の「List<IPAddress>」に保持する

                // Reset first so that an adapter without an IPv4 gateway ends with an empty array
                // rather than null.
                Gateway = new IPAddress[0];

                foreach (GatewayIPAddressInformation gate in ni.GetIPProperties().GatewayAddresses)
                {   // Gatewayは1つの設定しか保持できないだろうが...foreach分
                    // Each IPv4 gateway found replaces the array, so only the adapter's last one
                    // is kept and gateway_list is never filled.
                    if (gate.Address.AddressFamily == AddressFamily.InterNetwork)
                    {   // IPv4 な Dhcp サーバー  / IPv4 用のルータ など 確認
                        Gateway = new IPAddress[] { gate.Address }; //ゲートウェイアドレスを確認できたら 配列に追加
                    }
                }
                // The constructor ignores this return value and relies on the Gateway property
                // instead.
                return Gateway;
            }


            #endregion
        }
        #endregion {L05.nicInfo class & GetGatewayAddress} -----------------*


        /// <summary> R8へのリセットキャンセル
        /// </summary> 
        private void r8c_reset_cancel()
        {
            byte[] send_data = new byte[16];
            string data;
            string tmp_str;
            int i;
            int length;

            byte[] recv_data = new byte[128 * 4];
            string recv_str;

            bool repeat;


            StreamReader sr;
            StreamWriter sw;

            if (_tcpClient != null)
            {
                if (_tcpClient.Client.Connected)
                {
                    if (_tcpClient.GetStream() != null)
                    {

                        // The reader and writer wrap the client's shared NetworkStream and are
                        // left undisposed, because disposing either would close that stream and
                        // end the connection.
                        sr = new StreamReader(_tcpClient.GetStream());
                        sw = new StreamWriter(_tcpClient.GetStream());

                        // read mode
                        send_data[0] = 0x7c;
                        send_data[1] = 0x7c;
                        send_data[2] = 0x7c;
                        send_data[3] = 0x02;
                        send_data[4] = 0x00;
                        send_data[5] = 0x08;
                        send_data[6] = 0x0d;
                        // The frame is the seven bytes 0x7c 0x7c 0x7c 0x02 0x00 0x08 0x0d. Setting
                        // length to 7 sends only these and leaves out the other nine zero bytes of
                        // the array.
                        length = 7;

                        // Every byte of this frame is below 0x80, so turning it into ASCII text
                        // and writing that through the StreamWriter puts the same seven bytes on
                        // the wire.
                        tmp_str = System.Text.Encoding.ASCII.GetString(send_data, 0, length);
                        sw.Write(tmp_str);
                        sw.Flush();

                        // No reply is read. The 10 ms pause is the only gap before the caller goes
                        // on.
                        Thread.Sleep(10);

                    }
                }
            }
        }

        /// <summary> R8へのファイル送信完了回数
        /// </summary> 
        private void r8c_file_send_count()
        {
            // Follows the same send-only pattern as r8c_reset_cancel, but the frame starts 0x76
            // 0x00 0x00 instead of three 0x7c bytes. The last four bytes are the same.
            byte[] send_data = new byte[16];
            string data;
            string tmp_str;
            int i;
            int length;

            byte[] recv_data = new byte[128 * 4];
            string recv_str;

            bool repeat;


            StreamReader sr;
            StreamWriter sw;

            if (_tcpClient != null)
            {
                if (_tcpClient.Client.Connected)
                {
                    if (_tcpClient.GetStream() != null)
                    {

                        sr = new StreamReader(_tcpClient.GetStream());
                        sw = new StreamWriter(_tcpClient.GetStream());

                        // read mode
                        send_data[0] = 0x76;
                        send_data[1] = 0x00;
                        send_data[2] = 0x00;
                        send_data[3] = 0x02;
                        send_data[4] = 0x00;
                        send_data[5] = 0x08;
                        send_data[6] = 0x0d;
                        length = 7;

                        // As in r8c_reset_cancel, every byte here is below 0x80, so the text round
                        // trip keeps all seven bytes unchanged.
                        tmp_str = System.Text.Encoding.ASCII.GetString(send_data, 0, length);
                        sw.Write(tmp_str);
                        sw.Flush();

                        Thread.Sleep(10);
                    }
                }
            }
        }


        /// <summary> NXP導電路設定
        /// </summary>  
        private int  nxp_wcclk_caribration(UInt16 count)
        {
            byte[] send_data = new byte[16];
            string data;
            string tmp_str;
            int i;
            int length;

            byte[] recv_data = new byte[128 * 4];
            string recv_str;

            bool repeat;


            StreamReader sr;
            StreamWriter sw;

            int ret;

            // -1 is the failure result (no reply); 0 means the node closed the connection, and
            // 1 that a reply was read.
            ret = -1;

            if (_tcpClient != null)
            {
                if (_tcpClient.Client.Connected)
                {
                    if (_tcpClient.GetStream() != null)
                    {

                        sr = new StreamReader(_tcpClient.GetStream());
                        sw = new StreamWriter(_tcpClient.GetStream());

                        // The frame is built as hex text and then converted to bytes. For count =
                        // 0x012C (300), the text is "7c7c7c2f90ff01ff2c030d": 22 characters,
                        // giving 11 bytes.
                        data = "7c7c7c2f";  // mcu cfg
                        data += "90";

                        data += "ff";
                        // The high byte goes first, and each count byte is preceded by "ff". The
                        // {0:x2} format pads to two lower-case hex digits, so every value keeps
                        // its two-character slot.
                        data += String.Format("{0:x2}", (count >> 8) & 0xff);

                        data += "ff";
                        data += String.Format("{0:x2}", count & 0xff);

                        data += "030d";

                        // Always 11 bytes, since the text length never changes, which fits in the
                        // 16-byte send_data.
                        length = data.Length / 2;
                        for (i = 0; i < length; i++)
                        {
                            // Each pair of hex characters is parsed in base 16 into one byte; for
                            // example, "2c" becomes 0x2C.
                            send_data[i] = Convert.ToByte(data.Substring(i * 2, 2), 16);
                        }

                        // The bytes are written as they are: 0x90 and 0xff here would not survive
                        // a text encoding.
                        sw.BaseStream.Write(send_data, 0, length);
                        sw.Flush();

                        repeat = true;
                        do
                        {
                            // The reply is waited for up to the client's 2 s receive timeout; if
                            // none comes, the loop ends and the method returns -1.
                            if (_tcpClient.Client.Poll(_tcpClient.ReceiveTimeout * 1000, SelectMode.SelectRead))
                            {
                                //受信ポインタクリア
                                Array.Clear(recv_data, 0, recv_data.Length);
                                recv_str = null;

                                recv_str = null;


                                lock (_bufList)
                                {
                                    // Any readable event ends the loop after this pass, so each
                                    // call makes at most one Receive.
                                    repeat = false;
                                }

                                // Reads up to 512 bytes (128 * 4); a longer reply stays in the
                                // socket for later reads. Receive returns 0 when the peer has
                                // closed the connection, and that value is what the method
                                // returns.
                                ret = _tcpClient.Client.Receive(recv_data);

                                //ターミネート
                                if (ret > 0)
                                {
                                    // The reply is turned into text but not passed back; the
                                    // caller learns only 1, 0 or -1.
                                    recv_str = System.Text.Encoding.ASCII.GetString(recv_data, 0, ret);

                                    ret = 1;    // ok
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                            Thread.Sleep(10);
                        }
                        while (repeat);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the shared stream in a loop until a read fails, and does nothing when the client
        /// is null or not connected. Read blocks; because TcpConnect set a 2 s ReceiveTimeout, an
        /// idle link makes Read throw after 2 s, which shows a message and ends the loop.
        /// </summary>
        public void readThread()
        {
            // 受信データのバッファ(送信される文字列の長さがわからないので適当に…)
            byte[] buffer = new byte[1024];
            // 送受信ストリーム
            NetworkStream networkStream = null;

            if (_tcpClient != null)
            {
                if (_tcpClient.Client.Connected)
                {
                    if (_tcpClient.GetStream() != null)
                    {
                        networkStream = _tcpClient.GetStream();
                    }
                }

                if (networkStream == null)
                {
                    return;
                }

                // 無限ループ
                while (true)
                {
                    try
                    {
                        // データを受信する
                        int receivedDataLength = networkStream.Read(buffer, 0, buffer.Length);
                        if (receivedDataLength != 0)
                        {
                            // 受信したデータを文字列に変換
                            string message = System.Text.Encoding.ASCII.GetString(buffer);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any read error lands here, including the timeout and an
                        // ObjectDisposedException after disconnectTCP has closed the client. The
                        // method returns after the message.
                        MessageBox.Show(ex.Source, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                }

            }
        }

        // NXP送信処理
        #region  ファームウエアの更新




        #endregion  ファームウエアの更新


 

        #region ファームウエアの更新


        #endregion ファームウエアの更新



    

    }
}
