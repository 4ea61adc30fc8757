/*
 * Shows one device type of a ladder program at a time in a grid, one row per address. Each row
 * carries the address, its comment, its live value, and marks saying whether the program reads or
 * writes that address. Init walks every block of every line of the program data and fills two sets
 * of flag arrays, one for reads and one for writes. It is rerun each time the device type in the
 * combo box changes, just before the grid rows are rebuilt. A 500 ms timer then refreshes only the
 * value column of those rows from the running ladder's monitor data and blinks the Online label.
 * Comment edits are written back into the program's comment arrays, and value edits are sent to
 * the running node over a TCP connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer{
    /// <summary>
    /// Every handler reads the program data passed to the constructor. When its frmld is null, no
    /// ladder is running, so the grid shows "-" in the value column and that column stays
    /// read-only.
    /// </summary>
    public class frmIOMonitor : Form{
        
        //流れ図データ
        clsLDData lddata;

        //使用状態確認用
        bool[] Used_X;
        /// <summary>
        /// Each Used_ array is indexed by device address and marks addresses the program reads,
        /// such as contacts and function sources. These flags fill the "-| |-" column.
        /// </summary>
        bool[] Used_Y;
        bool[] Used_M;
        bool[] Used_D;
        bool[] Used_T;
        bool[] Used_C;
        bool[] Used_PC;
        bool[] Used_S;

        /// <summary>
        /// The _OUT arrays mark addresses the program writes, through coils, SET/RST, INC/DEC or
        /// function destinations, and fill the "-( )-" column. No write array is kept for X, so a
        /// function label starting with X is flagged as a read even on the output path.
        /// </summary>
        bool[] Used_Y_OUT;
        bool[] Used_M_OUT;
        bool[] Used_D_OUT;
        bool[] Used_T_OUT;
        bool[] Used_C_OUT;
        bool[] Used_PC_OUT;
        bool[] Used_S_OUT;

        /// <summary>
        /// Holds the context menu and timer created in InitializeComponent so that Dispose releases
        /// them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        /// <summary>
        /// Columns by index are 0 address, 1 comment, 2 value, 3 read mark and 4 write mark. The
        /// row arrays built in toolStripComboBox1_TextChanged follow this order, and the edit and
        /// timer handlers address columns 1 and 2 by number.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_LogicName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Add;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Comment;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        
        //Call元から使用しているデバイスをリストアップ
        public void Init(){
            // The start time is only used to print Init's elapsed time to the console at the end.
            DateTime ts = DateTime.Now;

            //X,Yの監視用配列の初期化
            Used_X = new bool[lddata.Comment_X.Length];
            // Sizing each flag array from the matching comment array lets index i of a flag array
            // line up with grid row i, which shows comment i. Reallocating here also clears every
            // mark from the previous call.
            Used_Y = new bool[lddata.Comment_Y.Length];
            Used_M = new bool[lddata.Comment_M.Length];
            Used_D = new bool[lddata.Comment_D.Length];
            Used_T = new bool[lddata.Comment_T.Length];
            Used_C = new bool[lddata.Comment_C.Length];
            Used_PC = new bool[lddata.Comment_PC.Length];
            // S flags are a fixed 32 entries instead of following the length of Comment_S.
            Used_S = new bool[32];  //S:20～28使用、他は無し
            
            Used_Y_OUT = new bool[lddata.Comment_Y.Length];
            Used_M_OUT = new bool[lddata.Comment_M.Length];
            Used_D_OUT = new bool[lddata.Comment_D.Length];            
            Used_T_OUT = new bool[lddata.Comment_T.Length];
            Used_C_OUT = new bool[lddata.Comment_C.Length];
            Used_PC_OUT = new bool[lddata.Comment_PC.Length];
            Used_S_OUT = new bool[32];  //S:20～28使用、他は無し


            //いちいちgetとか書くの面倒だから一時変数に格納して、デバイス名、アドレスを分けて書く。繰り返し処理の排除
            string[] tmp;
            //linepara,parmeterは鎖線の各座標、ファンクション等のパラメータ取得に使っている先述のメインクラス。パラメータは"functions"で取得。

            foreach (lien_parmeter linepara in lddata.Logic_param){//手順
                // Each block holds up to three label strings and a mode. The label text after its
                // device prefix is parsed as the address. For example, "M12" marks index 12 of an
                // M array.
                foreach (block_parm parameter in linepara.lien_parm){//鎖線の座標

                    // Only blocks whose mode compares at or above clsItemList.Func.LD are
                    // examined; all other blocks leave every flag unchanged.
                    if (parameter.mode >= clsItemList.Func.LD){
                        //命令パラメータを格納
                        tmp = new string[3];

                        // The three labels are gathered into one array so the generic branches
                        // below can treat each of them with the same prefix tests.
                        tmp[0] = parameter.label;
                        tmp[1] = parameter.label2;
                        tmp[2] = parameter.label3;

                        //---ファンクションが有る場合---
                        if (parameter.mode == clsItemList.Func.FB){
                                                        
                            //################################
                            //ファンクション出力命令時の処理
                            //################################
                            if (clsItemList.Check_Function_Out(parameter.command_No)){                            

                                //---MOV命令の場合---
                                if (parameter.command_No == "MOV"){
                                    // MOV marks parameter.length consecutive words starting at
                                    // each end. With label "D10", label2 "D20" and length 2, it
                                    // sets Used_D[10], Used_D[11], Used_D_OUT[20] and
                                    // Used_D_OUT[21]. A source that does not start with "D" adds
                                    // no read marks.
                                    try{
                                        for (int i = 0; i < parameter.length; i++){
                                            if (parameter.label.StartsWith("D")){
                                                // The source is re-parsed on every pass, so i only
                                                // offsets the parsed start address.
                                                Used_D[(Convert.ToInt16(parameter.label.Remove(0, 1)) + i)] = true;
                                            }

                                            // In MOV, FMOV and ZRST a bad label or count, or a
                                            // range past the array's end, stops only that block's
                                            // marks.
                                            Used_D_OUT[(Convert.ToInt16(parameter.label2.Remove(0, 1)) + i)] = true;
                                        }
                                    }catch{
                                    }
                                }

                                //-------------
                                else if (parameter.command_No == "FMOV"){
                                    // FMOV takes its word count from label3 with its first
                                    // character dropped, then marks that many words from the
                                    // source (only when it is a D) and from label2.
                                    try{
                                        for (int i = 0; i < Convert.ToInt16(parameter.label3.Remove(0, 1)); i++){
                                            if (parameter.label.StartsWith("D")){
                                                Used_D[(Convert.ToInt16(parameter.label.Remove(0, 1)) + i)] = true;
                                            }

                                            // label2 loses only its first character whatever it
                                            // begins with, so the destination is always counted as
                                            // a D address.
                                            Used_D_OUT[(Convert.ToInt16(parameter.label2.Remove(0, 1)) + i)] = true;
                                        }
                                    }catch{
                                    }
                                }

                                 //---ZRST命令の場合---
                                else if (parameter.command_No == "ZRST"){
                                    // ZRST marks a write range starting at label's address. The
                                    // count comes from the number in label2 after its first
                                    // character. With label "M100" and a label2 number of 3, it
                                    // sets Used_M_OUT[100] through Used_M_OUT[102].
                                    try{

                                        // Only M, D and Y starting labels are handled; a range on
                                        // any other device sets no marks.
                                        if (parameter.label.StartsWith("M")){
                                            for (int i = 0; i < Convert.ToInt16(parameter.label2.Remove(0, 1)); i++){
                                                Used_M_OUT[(Convert.ToInt16(parameter.label.Remove(0, 1)) + i)] = true;
                                            }
                                        }else if (parameter.label.StartsWith("D")){
                                            for (int i = 0; i < Convert.ToInt16(parameter.label2.Remove(0, 1)); i++){
                                                Used_D_OUT[(Convert.ToInt16(parameter.label.Remove(0, 1)) + i)] = true;
                                            }
                                        }else if (parameter.label.StartsWith("Y")){
                                            for (int i = 0; i < Convert.ToInt16(parameter.label2.Remove(0, 1)); i++){
                                                Used_Y_OUT[(Convert.ToInt16(parameter.label.Remove(0, 1)) + i)] = true;
                                            }
                                        }
                                    }catch{
                                    }
                                }

                                
                                //---以下ファンクション出力命令の場合---
                                else{
                                    //####################################
                                    //基本パラメータ & ラベルの設定処理
                                    foreach (string tmp2 in tmp){
                                        // Each label has its own try, so a label that is null, has
                                        // no number after its prefix, or exceeds Int16 or the
                                        // array length is skipped without stopping the other
                                        // labels of the block.
                                        try{
                                            //入力
                                            if (tmp2.StartsWith("X"))Used_X[Convert.ToInt16(tmp2.Remove(0, 1))] = true;

                                            //出力
                                            else if (tmp2.StartsWith("Y"))Used_Y_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("M"))Used_M_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("D"))Used_D_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("T"))Used_T_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("C"))Used_C_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("SD")){
                                            }else if (tmp2.StartsWith("S"))Used_S_OUT[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            else if (tmp2.StartsWith("PC"))Used_PC_OUT[Convert.ToInt16(tmp2.Remove(0, 2))] = true;
                                        }catch{
                                        }
                                    }
                                }
                            }else{
                                //ファンクション出力命令以外

                                //####################################
                                //基本パラメータ & ラベルの設定処理
                                foreach (string tmp2 in tmp){
                                    // Same per-label structure as the function-output path above,
                                    // but every device except X is flagged in the read arrays
                                    // instead of the write arrays.
                                    try{
                                        //入力
                                        if (tmp2.StartsWith("X"))Used_X[Convert.ToInt16(tmp2.Remove(0, 1))] = true;

                                        //出力
                                        else if (tmp2.StartsWith("Y"))Used_Y[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                        else if (tmp2.StartsWith("M"))Used_M[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                        else if (tmp2.StartsWith("D")){
                                            // A D label marks its start word, and for a block
                                            // whose length is above 1 it also marks the following
                                            // words. For example, "D100" with length 3 marks D100,
                                            // D101 and D102.
                                            Used_D[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                            //文字数デバイスの場合
                                            if(parameter.length > 1){
                                                // The loop starts at 1 because the start word was
                                                // already marked on the line above.
                                                for(int i = 1 ; i < parameter.length ; i++)
                                                    Used_D[(Convert.ToInt16(tmp2.Remove(0, 1)) + i)] = true;
                                            }
                                        }
                                        else if (tmp2.StartsWith("T"))Used_T[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                        else if (tmp2.StartsWith("C"))Used_C[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                        else if (tmp2.StartsWith("SD")){
                                        }else if (tmp2.StartsWith("S"))Used_S[Convert.ToInt16(tmp2.Remove(0, 1))] = true;
                                        else if (tmp2.StartsWith("PC"))Used_PC[Convert.ToInt16(tmp2.Remove(0, 2))] = true;
                                    }catch{
                                    }
                                }
                            }
                        }
                        //---以下ファンクションが無い場合---
                        else{
                            // One try covers the whole switch for a plain instruction, so a bad
                            // label marks nothing for that block and the scan moves to the next
                            // block.
                            try{
                                //LD,LDI,LDP,LDF命令の場合
                                switch (parameter.mode){
                                    // The LD, LDI, LDP and LDF modes all read their single label,
                                    // so they share the read-array branch.
                                    case clsItemList.Func.LD:
                                    case clsItemList.Func.LDI:
                                    case clsItemList.Func.LDP:
                                    case clsItemList.Func.LDF:
                                            //入力
                                            if (parameter.label.StartsWith("X"))Used_X[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;

                                            //出力
                                            else if (parameter.label.StartsWith("Y"))Used_Y[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("M"))Used_M[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("D"))Used_D[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("T"))Used_T[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("C"))Used_C[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("SD")){}
                                            else if (parameter.label.StartsWith("S"))Used_S[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("PC"))Used_PC[Convert.ToInt16(parameter.label.Remove(0, 2))] = true;

                                            break;
                                                
                                    //OUT命令の場合	
                                    case clsItemList.Func.OUT:
                                    // The OUT, SET and RST modes write their label, so they set
                                    // the _OUT flags for Y, M, D, T, C, S and PC addresses.
                                    case clsItemList.Func.SET:
                                    case clsItemList.Func.RST:
                                            if (parameter.label.StartsWith("Y"))Used_Y_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("M"))Used_M_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("D"))Used_D_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("T"))Used_T_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("C"))Used_C_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("S"))Used_S_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            else if (parameter.label.StartsWith("PC"))Used_PC_OUT[Convert.ToInt16(parameter.label.Remove(0, 2))] = true;
                                            break;

                                    //INCDEC命令の場合
                                    case clsItemList.Func.INC:
                                    case clsItemList.Func.DEC:
                                            // INC and DEC drop the first character of the label
                                            // and always mark the result as a D write, whatever
                                            // device letter the label has.
                                            Used_D_OUT[Convert.ToInt16(parameter.label.Remove(0, 1))] = true;
                                            break;
                                    // Any other mode at or above LD that is not listed here leaves
                                    // the flags untouched.
                                    default:
                                            break;
                                }
                            }catch{
                            }
                        }
                    }
                }
            }

            // The elapsed time goes only to the console, so it is seen only where console output
            // is attached.
            Console.WriteLine("スレッド処理時間 : " + (DateTime.Now - ts).ToString());
        }

        //コンストラクタ
        public frmIOMonitor(clsLDData _lddata){
            // The designer controls must exist before lddata is kept, because handlers wired here
            // read both.
            InitializeComponent();

            lddata = _lddata;
        }

        private void frmIOMonitor_Load(object sender, EventArgs e){
            // The status bar shows the program name once, when the form loads; it is not refreshed
            // later.
            toolStripStatusLabel_LogicName.Text = lddata.Name;
        }

        //表示デバイスタイプの選択変更
        private void toolStripComboBox1_TextChanged(object sender, EventArgs e){

            //DのみValue値の変更を受け付ける
            if (lddata.frmld != null){
                // The value column is editable only for D and only while a ladder is running.
                // Every other case locks it, because the edit handler can only send a value for
                // the running node.
                if (toolStripComboBox1.Text == "D"){
                    dataGridView1.Columns[2].ReadOnly = false;
                }else{
                    dataGridView1.Columns[2].ReadOnly = true;
                }
            }else{
                dataGridView1.Columns[2].ReadOnly = true;
            }
                       
            // The usage flags are rebuilt on every device change, so marks reflect the program
            // data as it is at the moment of selection.
            Init();

            string tmp, tmp2;

            // data stays null when no ladder is running. Each case below then fills the value
            // column with "-" instead of a live value.
            MonitorData data = null;

            //ラダー起動中
            if (lddata.frmld != null){
                // One snapshot is taken for the whole rebuild, so all rows show values from the
                // same read.
                data = lddata.frmld.Get_Monitor_Data();
            }

            //Itemの選択変更
            switch (toolStripComboBox1.SelectedIndex){
                
                //Input
                case 0:
                    // Rows are cleared and re-added in address order, so row index equals address.
                    // The timer and edit handlers rely on this.
                    dataGridView1.Rows.Clear();

                    // One try wraps the whole loop, so an exception stops adding the remaining
                    // rows and the grid keeps only the rows added so far.
                    try{
                        //0～255
                        for (int i = 0; i < lddata.Comment_X.Length; i++){
                                                        
                            // A "*" in the read column means Init found a read of this address. X
                            // rows never get a write mark, so their last cell is empty.
                            if (Used_X[i]) tmp = "*";
                            else tmp = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){
                                // Bit devices show "1" or "0", while D, C, PC, S and SD show the
                                // stored number converted to text.
                                if (data.X_data[i])dataGridView1.Rows.Add(new object[] { i, lddata.Comment_X[i], "1", tmp, "" });
                                else dataGridView1.Rows.Add(new object[] { i, lddata.Comment_X[i], "0", tmp, "" });
                                
                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_X[i], "-", tmp, "" });
                            }

                        }
                    }catch{                        
                    }

                    break;
                    
                //output
                case 1:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～255
                        for (int i = 0; i < lddata.Comment_Y.Length; i++){


                            // Y rows carry both marks: the read column comes from Used_Y and the
                            // write column from Used_Y_OUT.
                            if (Used_Y[i]) tmp = "*";
                            else tmp = "";
                            
                            if (Used_Y_OUT[i]) tmp2 = "*";
                            else tmp2 = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){

                                if (data.Y_data[i])dataGridView1.Rows.Add(new object[] { i, lddata.Comment_Y[i], "1", tmp, tmp2 });
                                else dataGridView1.Rows.Add(new object[] { i, lddata.Comment_Y[i], "0", tmp, tmp2 });

                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_Y[i], "-", tmp, tmp2 });
                            }

                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                //M                
                case 2:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～8191
                        for (int i = 0; i < lddata.Comment_M.Length; i++){
                            if (Used_M[i]) tmp = "*";
                            else tmp = "";

                            if (Used_M_OUT[i]) tmp2 = "*";
                            else tmp2 = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){

                                if (data.M_data[i])dataGridView1.Rows.Add(new object[] { i, lddata.Comment_M[i], "1", tmp, tmp2 });
                                else dataGridView1.Rows.Add(new object[] { i, lddata.Comment_M[i], "0", tmp, tmp2 });
                                                                
                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_M[i], "-", tmp, tmp2 });
                            }
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                //D
                case 3:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～8191
                        for (int i = 0; i < lddata.Comment_D.Length; i++){
                       
                            if (Used_D[i]) tmp = "*";
                            else tmp = "";

                            if (Used_D_OUT[i]) tmp2 = "*";
                            else tmp2 = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){
                                // D values are always shown in decimal here. Only the timer
                                // refresh applies hex formatting.
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_D[i], data.D_data[i].ToString(), tmp , tmp2});
                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_D[i], "-", tmp, tmp2 });
                            }
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                //T
                case 4:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～199
                        for (int i = 0; i < lddata.Comment_T.Length; i++){

                            if (Used_T[i]) tmp = "*";
                            else tmp = "";

                            if (Used_T_OUT[i]) tmp2 = "*";
                            else tmp2 = "";


                            //ラダーが動いていれば値を代入
                            if (data != null){

                                // For T, the value shown is the Timer_EN flag as "1" or "0", not a
                                // time count.
                                if (data.Timer_EN[i])dataGridView1.Rows.Add(new object[] { i, lddata.Comment_T[i], "1", tmp, tmp2 });
                                else dataGridView1.Rows.Add(new object[] { i, lddata.Comment_T[i], "0", tmp, tmp2 });
                                

                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_T[i], "-", tmp, tmp2 });
                            }

                        }
                    }catch{
                        //データ異常処理
                    }

                    break;
                
                //C
                case 5:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～99
                        for (int i = 0; i < lddata.Comment_C.Length; i++){

                            if (Used_C[i]) tmp = "*";
                            else tmp = "";

                            if (Used_C_OUT[i]) tmp2 = "*";
                            else tmp2 = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){
                                // Counter rows show the raw Count_data value as text.
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_C[i], data.Count_data[i].ToString() , tmp, tmp2 });
                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_C[i], "-", tmp, tmp2 });
                            }

                        }
                    }catch{
                        //データ異常処理
                    }

                    break;
                
                //PC
                case 6:
                    dataGridView1.Rows.Clear();

                    try{
                        //0～15
                        for (int i = 0; i < lddata.Comment_PC.Length; i++){

                            if (Used_PC[i]) tmp = "*";
                            else tmp = "";

                            if (Used_PC_OUT[i]) tmp2 = "*";
                            else tmp2 = "";

                            
                            //ラダーが動いていれば値を代入
                            if (data != null){
                          // PC rows show the PCount_data value as text.
                          dataGridView1.Rows.Add(new object[] { i, lddata.Comment_PC[i], data.PCount_data[i].ToString(), tmp, tmp2 });
                            }else{
                            dataGridView1.Rows.Add(new object[] { i, lddata.Comment_PC[i], "-", tmp, tmp2 });

                            }

                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                //S
                case 7:
                    dataGridView1.Rows.Clear();

                    try{
                        // The S loop runs to the length of Comment_S but reads the 32-entry Used_S
                        // arrays built in Init.
                        for (int i = 0; i < lddata.Comment_S.Length; i++){

                            if (Used_S[i]) tmp = "*";
                            else tmp = "";

                            if (Used_S_OUT[i]) tmp2 = "*";
                            else tmp2 = "";


                            //ラダーが動いていれば値を代入
                            if (data != null){
                                // S rows show S_Data values converted with ToString.
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_S[i], data.S_Data[i].ToString(), tmp, tmp2 });
                            }else{
                                dataGridView1.Rows.Add(new object[] { i, lddata.Comment_S[i], "-", tmp, tmp2 });
                            }
                        }
                    }catch{
                        //データ異常処理
                    }
                    break;
                
                //SD
                case 8:
                    dataGridView1.Rows.Clear();

                    try{
                        // SD rows never carry usage marks, because Init skips every SD label.
                        for (int i = 0; i < lddata.Comment_SD.Length; i++){
                            tmp = "";
                            tmp2 = "";

                            //ラダーが動いていれば値を代入
                            if (data != null){
                                  // SD rows show SD_Data values as text when a ladder is running.
                                  dataGridView1.Rows.Add(new object[] { i, lddata.Comment_SD[i], data.SD_Data[i].ToString(), tmp, tmp2 });
                            }else{
                            dataGridView1.Rows.Add(new object[] { i, lddata.Comment_SD[i], "-", tmp, tmp2 });

                            }

                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                // A combo index outside 0 to 8 leaves the grid untouched, including rows from the
                // previous device.
                default:
                    //未設定
                    break;

            }

        }

        //コメントをラダーファイルに保存する処理
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e){

            // Column 1 holds the comment, and the edited text is stored at the row index, which
            // equals the device address. An edit that leaves the cell empty (null) stores an empty
            // string.
            if(e.ColumnIndex == 1){

                string tmp = "";

                //保存すべきコメントデータ
                if (dataGridView1[e.ColumnIndex,e.RowIndex].Value != null) tmp = dataGridView1[e.ColumnIndex,e.RowIndex].Value.ToString();

                    // The combo index picks the comment array in the same order as the combo
                    // items, X through S.
                    switch (toolStripComboBox1.SelectedIndex){                
                        case 0:
                            lddata.Comment_X[e.RowIndex] = tmp;

                            break;
                            
                        case 1:
                            lddata.Comment_Y[e.RowIndex] = tmp;

                            break;

                        case 2:
                            lddata.Comment_M[e.RowIndex] = tmp;

                            break;

                        case 3:
                            lddata.Comment_D[e.RowIndex] = tmp;
                            
                            break;

                        case 4:
                            lddata.Comment_T[e.RowIndex] = tmp;
                           
                            break;
                        case 5:
                            lddata.Comment_C[e.RowIndex] = tmp;
                            break;

                        case 6:
                            lddata.Comment_PC[e.RowIndex] = tmp;
                            break;

                        case 7:
                            lddata.Comment_S[e.RowIndex] = tmp;
                            break;
                        // SD (index 8) has no case here, so edits to SD comments stay in the grid
                        // only and are lost on the next rebuild.
                        default:
                            break;

                    }
            }else if(e.ColumnIndex == 2){

                // Column 2 can be edited only while it is writable. The timer and the combo
                // handler allow that only for D with a ladder running.
                try{
                    // The cell text must parse as a byte. The column accepts up to three
                    // characters, so "300" fits the cell but Convert.ToByte throws for it, and the
                    // outer catch drops the edit without connecting. An empty cell sends 0.
                    byte val = 0;

                    //ラダー通信中
                    if (dataGridView1[e.ColumnIndex,e.RowIndex].Value != null) val = Convert.ToByte(dataGridView1[e.ColumnIndex,e.RowIndex].Value.ToString());

                    // A new connection is opened for each edit, to the node named by the running
                    // ladder, and closed after a single write.
                    string nodename = lddata.frmld.Call_Node;
                    clstcp_com tcp = new clstcp_com(nodename);

                    try {
                        tcp.Connect();
                        
                        // The row index is passed as the target address, matching the row order
                        // built when D was selected.
                        tcp.Force_Write_Value(e.RowIndex, val);
                        
                        // If Connect or the write throws, Closed is never reached, and the inner
                        // catch swallows the error without restoring the cell.
                        tcp.Closed();
                    }catch {
                        //更新しない
                    }

                }catch{
                }
            }
        }


        private void reloadToolStripMenuItem_Click(object sender, EventArgs e){
           // The timer is already enabled when the form is built, so this call changes nothing
           // while it is running.
           timer1.Start();
        }

        /// <summary>
        /// Runs every 500 ms. Unlike the combo handler, it only rewrites column 2 of rows that
        /// already exist and never re-adds rows or re-runs Init.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e){

            MonitorData data = null;

            try{

                //ラダー起動中なら現在値取得する
                if(lddata.frmld != null)
                    data = lddata.frmld.Get_Monitor_Data();

                //取得失敗
                if (data == null) {
                    toolStripLabel2.Visible = false;
                    dataGridView1.Columns[2].ReadOnly = true;
                    return;
                }

                //Online表示をON⇔OFFする
                if (toolStripLabel2.Visible)toolStripLabel2.Visible = false;
                else toolStripLabel2.Visible= true;

                //対象がD要素なら書き換え可能にする
                if (toolStripComboBox1.Text == "D"){
                    // ReadOnly is set only when it differs from the wanted state; otherwise this
                    // mirrors the rule in the combo handler.
                    if(dataGridView1.Columns[2].ReadOnly == true)dataGridView1.Columns[2].ReadOnly = false;
                }else{
                    if(dataGridView1.Columns[2].ReadOnly == false)dataGridView1.Columns[2].ReadOnly = true;
                }
                

                 //Itemの選択変更
            switch (toolStripComboBox1.SelectedIndex){
                
                //Input
                case 0:
                    //0～255
                    try{
                        // Row i is assumed to be address i. If fewer rows exist, for example
                        // because no device has been picked yet, Rows[i] throws and the catch ends
                        // this device's refresh for the tick.
                        for (int i = 0; i < lddata.Comment_X.Length; i++){
                            //ラダーが動いていれば値を代入
                            if(data != null){
                                        if (data.X_data[i])dataGridView1.Rows[i].Cells[2].Value = "1";
                                        else dataGridView1.Rows[i].Cells[2].Value = "0";
                            }
                        }
                    }catch{                        
                    }
                    break;
                    
                //output
                case 1:
                    //0～255
                    try{
                        for (int i = 0; i < lddata.Comment_Y.Length; i++){
                            //ラダーが動いていれば値を代入
                            if(data != null){
                                        if (data.Y_data[i])dataGridView1.Rows[i].Cells[2].Value = "1";
                                        else dataGridView1.Rows[i].Cells[2].Value = "0";
                            }
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;
                    //M                
                case 2:
                    //0～8191
                    try{
                        // From the M case on, data is used without a null test, because a null
                        // snapshot already returned above.
                        for (int i = 0; i < lddata.Comment_M.Length; i++){
                            
                            if (data.M_data[i])dataGridView1.Rows[i].Cells[2].Value = "1";
                            else dataGridView1.Rows[i].Cells[2].Value = "0";
                            
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                    //D
                case 3:
                    //0～8191
                try{
                    for (int i = 0; i < lddata.Comment_D.Length; i++){
                   
                       //ラダーが動いていれば値を代入
                       if(frmMain.hex_flag){
                        // With frmMain.hex_flag set, D values show as "0x" and upper-case hex with
                        // no padding; 255 becomes "0xFF". Otherwise they show in decimal.
                        dataGridView1.Rows[i].Cells[2].Value = "0x" + data.D_data[i].ToString("X");

                       }else{
                        dataGridView1.Rows[i].Cells[2].Value = data.D_data[i].ToString();
                       }
                    }
                }catch{
                    //データ異常処理
                }

                break;

                                    //T
                case 4:
                    try{
                        //0～199
                        for (int i = 0; i < lddata.Comment_T.Length; i++){
                            // Timer rows again show the enable flag, not an elapsed count.
                            if (data.Timer_EN[i])dataGridView1.Rows[i].Cells[2].Value = "1";
                            else dataGridView1.Rows[i].Cells[2].Value = "0";
                            
                        }
                    }catch{
                        //データ異常処理
                    }
                    break;
                
                //C
                case 5:
                    try{
                        for (int i = 0; i < lddata.Comment_C.Length; i++){
                            // Counter values are rewritten as decimal text each tick.
                            dataGridView1.Rows[i].Cells[2].Value = data.Count_data[i].ToString();                             
                        }

                    }catch{
                        //データ異常処理
                    }

                    break;
                
                //PC
                case 6:
                    try{
                        for (int i = 0; i < lddata.Comment_PC.Length; i++){
                            // PC values are refreshed the same way as counters.
                            dataGridView1.Rows[i].Cells[2].Value = data.PCount_data[i].ToString();
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;
                //S
                case 7:
                    try{
                        for (int i = 0; i < lddata.Comment_S.Length; i++){
                            // S values come from S_Data, converted with ToString.
                            dataGridView1.Rows[i].Cells[2].Value = data.S_Data[i].ToString();
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                //SD
                case 8:
                    try{
                        for (int i = 0; i < lddata.Comment_SD.Length; i++){
                                // SD values are refreshed even though their rows never carry usage
                                // marks.
                                dataGridView1.Rows[i].Cells[2].Value = data.SD_Data[i].ToString();
                        }
                    }catch{
                        //データ異常処理
                    }

                    break;

                // With no device picked (index -1), nothing is refreshed; only the Online blink
                // and the column lock change.
                default:

                    //未設定
                    break;

            }


            }catch{
            }
        }

        protected override void Dispose(bool disposing){
            // Disposing the container also disposes the timer, which stops its ticks.
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo items X, Y, M, D, T, C, PC, S, SD are listed in the order the SelectedIndex
        /// cases 0 to 8 expect. The timer starts enabled at 500 ms, and the Value column is limited
        /// to three characters.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column_Add = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_LogicName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripComboBox1,
            this.toolStripLabel2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(581, 26);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(79, 23);
            this.toolStripLabel1.Text = "Device Type";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Items.AddRange(new object[] {
            "X",
            "Y",
            "M",
            "D",
            "T",
            "C",
            "PC",
            "S",
            "SD"});
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 26);
            this.toolStripComboBox1.TextChanged += new System.EventHandler(this.toolStripComboBox1_TextChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel2.BackColor = System.Drawing.Color.LawnGreen;
            this.toolStripLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(68, 23);
            this.toolStripLabel2.Text = "   Online   ";
            this.toolStripLabel2.Visible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Add,
            this.Column_Comment,
            this.Column_Value,
            this.Column1,
            this.Column2});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 26);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(581, 382);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // Column_Add
            // 
            this.Column_Add.Frozen = true;
            this.Column_Add.HeaderText = "Address";
            this.Column_Add.Name = "Column_Add";
            this.Column_Add.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_Add.ReadOnly = true;
            // 
            // Column_Comment
            // 
            this.Column_Comment.Frozen = true;
            this.Column_Comment.HeaderText = "Comment";
            this.Column_Comment.MaxInputLength = 20;
            this.Column_Comment.Name = "Column_Comment";
            this.Column_Comment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_Comment.Width = 200;
            // 
            // Column_Value
            // 
            this.Column_Value.Frozen = true;
            this.Column_Value.HeaderText = "Value";
            this.Column_Value.MaxInputLength = 3;
            this.Column_Value.Name = "Column_Value";
            this.Column_Value.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_Value.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "-| |-";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.ReadOnly = true;
            this.Column1.Width = 55;
            // 
            // Column2
            // 
            this.Column2.Frozen = true;
            this.Column2.HeaderText = "-( )-";
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.ReadOnly = true;
            this.Column2.Width = 55;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(116, 26);
            // 
            // reloadToolStripMenuItem
            // 
            this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
            this.reloadToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.reloadToolStripMenuItem.Text = "Reload";
            this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel_LogicName});
            this.statusStrip1.Location = new System.Drawing.Point(0, 408);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(581, 23);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(87, 18);
            this.toolStripStatusLabel1.Text = "[Logic Name]";
            // 
            // toolStripStatusLabel_LogicName
            // 
            this.toolStripStatusLabel_LogicName.Name = "toolStripStatusLabel_LogicName";
            this.toolStripStatusLabel_LogicName.Size = new System.Drawing.Size(13, 18);
            this.toolStripStatusLabel_LogicName.Text = "-";
            // 
            // frmIOMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 431);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "frmIOMonitor";
            this.Text = "Device List";
            this.Load += new System.EventHandler(this.frmIOMonitor_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
