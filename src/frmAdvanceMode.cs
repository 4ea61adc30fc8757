/*
 * Reads one ladder instruction typed as text, a command followed by up to three space-separated
 * arguments, and turns it into a checked parameter set for a block. On load the text box is filled
 * either with the key that opened the form or, when editing, with the block's current command and
 * labels rebuilt as text. While typing, KeyUp shows one of two owned suggestion forms: the command
 * list while only one token exists, and the variable list once a later token starts with a known
 * device prefix. Picks from either list are written back into the text box. Return expands
 * shorthand into a base command plus a length, passes it to clsCommandCheck, and closes with OK
 * only when no error comes back, leaving the result in update_param. Both suggestion forms are
 * created in Load, and KeyDown, KeyUp and FormClosing use them.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// mode=add時の表示
    /// </summary>
    public partial class frmAdvanceMode : Form
    {
        /// <summary>
        /// Block being added or edited; Load reads its mode, command_No, length, labels and source,
        /// and button1_Click passes it on to frmCommandInput.
        /// </summary>
        CBlock block;
        /// <summary>
        /// Passed to frmAdvanceComment for variable suggestions and to frmCommandInput.
        /// </summary>
        clsLDData lddata;

        #region public値
        /// <summary>
        /// Filled by command_chk through ref on Return, or copied from frmCommandInput in
        /// button1_Click; the caller should read it only after an OK result.
        /// </summary>
        public block_parm update_param;

        /// <summary>
        /// After Return this holds the expanded command, e.g. "MOV2" becomes "MOV" with length 2
        /// and "GT" becomes "GT (&gt;)", not the text as typed.
        /// </summary>
        public String command = "";
        /// <summary>
        /// arg1, arg2 and arg3 are cleared at the start of every Return and refilled from the
        /// tokens, so an unused argument is an empty string.
        /// </summary>
        public String arg1 = "";
        public int source = -1;
        public String arg2 = "";
        public int source2 = -1;
        public String arg3 = "";
        public int sub_cmd = -1;        //使用無し
        #endregion

        #region private値
        /// <summary>
        /// ORコマンドが入力された場合にtrue
        /// </summary>
        public bool OR_Flag = false;

        /// <summary>
        /// 列は省略コマンドのリスト(LD～Deccの12種類)
        /// </summary>
        private String[] Com_Bit = { "LD", "LDI",  "LDP",  "LDF" , "OUT", "INV" , "LBL" , "JMP" , "RST" , "SET" , "INC" , "DEC"};
        /// <summary>
        /// ANDの省略コマンドのリスト(ANDコマンド後に分岐)
        /// </summary>
        private String[] Com_Bit_AND = {"AND", "ANDI", "ANDP", "ANDF"};
        /// <summary>
        /// ORの省略コマンドのリスト(OUTコマンド後に分岐)
        /// </summary>
        private String[] Com_Bit_OR = { "OR", "ORI", "ORP", "ORF" };

        /// <summary>
        /// 省略MOVコマンドのリスト
        /// </summary>
        private String[] Com_Mov = { "MOV" , "MOV1" , "MOV2" , "MOV3" , "MOV4"};
        /// <summary>
        /// 省略MRAコマンドのリスト
        /// </summary>
        private String[] Com_MRA = { "MRA" , "MRA1" , "MRA2"};
        /// <summary>
        /// 省略MRIコマンドのリスト
        /// </summary>
        private String[] Com_MRI = { "MRI" , "MRI1" , "MRI2"};
        /// <summary>
        /// 省略MRICコマンドのリスト
        /// </summary>
        private String[] Com_MRIC = { "MRIC" , "MRIC1" , "MRIC2"};
        /// <summary>
        /// 省略RZPコマンドのリスト
        /// </summary>
        private String[] Com_RZP = { "RZP", "RZP1", "RZP2" };

        /// <summary>
        /// 省略データ比較コマンドのリスト(EQ,GT,GE,LT,LE,NE)
        /// </summary>
        private String[] Com_Condition = {"EQ" , "GT", "GE", "LT" , "LE" , "NE"};
        /// <summary>
        /// 省略データ比較コマンドのリスト(=,>,>=,<,<=,!=)
        /// フォーマット記号から省略語に変換するときに使用するリスト
        /// </summary>
        private String[] Com_Condition_Sign = { "=", ">", ">=", "<", "<=", "!=" };
        /// <summary>
        /// Com_Conditionをフォーマット記号に変換するリスト
        /// </summary>
        private String[] Com_Condition_change = { "EQ (=)", "GT (>)", "GE (>=)", "LT (<)", "LE (<=)", "NE (!=)"};

        /// <summary>
        /// 動作系コマンドのリスト
        /// </summary>
        private String[] Com_Action = {"TON" , "CTU" , "PCT"};

        /// <summary>
        /// 変数種類のリスト
        /// SDはiQPlus用
        /// </summary>
        private String[] Header = { "X", "Y", "M", "D", "T", "C", "P", "PC", "H", "S", "SD"};
        
        /// <summary>
        /// 条件演算の場合に桁数を入れる
        /// </summary>
        public byte length = 0;
        /// <summary>
        /// Set by the token-count switch on Return to record which arguments were typed.
        /// </summary>
        private bool arg1_enable = false;
        private bool arg2_enable = false;
        private bool cmd_length_enable = false;

        private bool source_flag = false;

        /// <summary>
        /// 条件演算の場合に桁数を入れる(2個目)
        /// </summary>
        public byte length2 = 0;
        private bool source_flag2 = false;

        /// <summary>
        /// A space means the form was opened without a typed character, which lets Load fill the
        /// text from the block instead.
        /// </summary>
        private char ini_char = ' ';


        public clsItemList.Func mode;

        /// <summary>
        /// 変数入力候補画面
        /// </summary>
        private frmAdvanceComment frmcomment;
        /// <summary>
        /// コマンド入力候補画面
        /// </summary>
        private frmAdvanceCommand frmcommand;
        #endregion

        /// <summary>
        /// 引数のchar(1文字)をframmmandCommentに引き渡す変数
        /// </summary>
        public frmAdvanceMode(char _c , CBlock _block, clsLDData _lddata)
        {
            this.InitializeComponent();

            ini_char = _c;
            block = _block;
            lddata = _lddata;
        }

        /// <summary>
        /// 画面起動時の処理
        /// 起動画面にkeycode担っと場合はその文字。
        /// mode=changeの場合は編集中のコマンドを表示
        /// frmAdvanceComment、frmAdvanceCommandの初期処理
        /// 使用するイベントはfrmAdvanceComment,frmAdvanceCommandで共通
        /// </summary>
        private void frmAdvanceMode_Load(object sender, EventArgs e)
        {
            //起動画面にkeycode担っと場合
            if (ini_char != ' ')
            {
                //表示画面にchar追加
                this.textBox1.Text = ini_char + this.textBox1.Text;
                // Caret moves to the end so further typing follows the seeded character.
                textBox1.SelectionStart = textBox1.Text.Length;
            }
            else if (block.mode != CBlockMode.add && block.mode != CBlockMode.ln)//modeがadd,ln以外
            {
                String com_text;
                com_text = this.block.command_No;

                //mode=change時してコマンドの文字列を編集
                if (Com_Condition_change.Contains(com_text))
                {
                    // Stored comparison commands look like "GT (>)"; they are shown as shorthand
                    // plus length, so "GT (>)" with length 2 becomes "GT2", which the Return
                    // handler parses back to the same command and length.
                    int conditionIndex = Array.IndexOf(Com_Condition_change, com_text);
                    com_text = Com_Condition[conditionIndex] + this.block.length;
                }
                else if (Com_Mov.Contains(com_text))
                {
                    // The length is appended, e.g. "MOV" with length 3 shows as "MOV3", which
                    // Return maps back to MOV with length 3.
                    com_text = com_text + this.block.length;
                }
                else if (com_text == "MRA")
                {
                    // MRA, MRIC, MRI and RZP get their length appended the same way, e.g. "MRA"
                    // with length 2 shows as "MRA2", which Return maps back to length 2.
                    com_text = com_text + this.block.length;
                }
                else if (com_text == "MRIC")
                {
                    com_text = com_text + this.block.length;
                }
                else if (com_text == "MRI")
                {
                    com_text = com_text + this.block.length;
                }
                else if (com_text == "RZP")
                {
                    com_text = com_text + this.block.length;
                }

                //変数生成
                String s_Arg1 = this.block.label;
                // A non-negative source is appended after a dot, so label X0 with source 3 shows
                // as "X0.3"; a negative source adds nothing.
                if (this.block.source >= 0)
                {
                    s_Arg1 = s_Arg1 + "." + this.block.source;
                }
                String s_Arg2 = this.block.label2;
                String s_Arg3 = this.block.label3;

                // For MEP only the command is shown; all three arguments are blanked.
                if(this.block.command_No == "MEP")
                {
                    s_Arg1 = "";
                    s_Arg2 = "";
                    s_Arg3 = "";
                }

                String edit_text = com_text + " " + s_Arg1 + " " + s_Arg2 + " " + s_Arg3;
                // Every "??" is removed from the joined text, then Trim drops the spaces left at
                // the ends by empty parts, e.g. "LD X0  " becomes "LD X0".
                edit_text = edit_text.Replace("??", "").Trim();

                this.textBox1.Text = edit_text;
                textBox1.SelectionStart = textBox1.Text.Length;
            }                    

            //adevanceComment起動準備
            frmcomment = new frmAdvanceComment(lddata);
            // New suggestion forms are made on each Load; OnSendArgt delivers an entry picked from
            // a list, and the FormClosing handlers copy the list's Text back into textBox1 when it
            // closes.
            frmcomment.OnSendArgt += frmcomment_OnSendArgt;
            frmcomment.FormClosing += frmcomment_FormClosing;

            //adevanceCommand起動準備
            frmcommand = new frmAdvanceCommand();
            frmcommand.OnSendArgt += frmcommand_OnSendArgt;
            frmcommand.FormClosing += frmcommand_FormClosing;

            //textBox1上での各アクションに対する処理
            textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox1_KeyUp);
        }

        /// <summary>
        /// 表示画面上で行われたキー入力によってコマンドの実行or画面を閉じる
        /// Ret:入力チェッくを行いひょうじがページを閉じる
        /// Escape:画面を閉じる
        /// </summary>
        private void frmAdvanceMode_KeyDown(object sender, KeyEventArgs e)
        {

            // With KeyPreview on, this form sees keys before textBox1. While a suggestion list is
            // visible, Up and Down move its selection, and Return takes the highlighted entry
            // unless the text already ends with it; in that case Return falls through to the
            // command check.
            if (frmcomment.Visible)
            {
                
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    e.Handled = true;

                    frmcomment.listBox_Next(e.KeyCode);
                }
                else if(e.KeyCode == Keys.Return && frmcomment.Text != "" && !textBox1.Text.EndsWith(frmcomment.Text))
                {
                    //textに何かしら入っている状態でEnterが入力された場合画面を閉じないように
                    frmcomment.listBox1_DoubleClick(null, null);

                    // Returning here skips the command check, so this Return only completes the
                    // text and a second Return submits it.
                    return;
                }
            }
            else if(frmcommand.Visible)
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    e.Handled = true;

                    frmcommand.listBox_Next(e.KeyCode);
                }
                else if(e.KeyCode == Keys.Return && frmcommand.Text != "" && !textBox1.Text.EndsWith(frmcommand.Text))
                {
                    //textに何かしら入っている状態でEnterが入力された場合画面を閉じないように
                    frmcommand.listBox1_DoubleClick(null,null);
                    return;
                }
            }


            // Each Return starts with empty arguments and a cleared OR_Flag, so values from an
            // earlier refused attempt do not carry into this one.
            if (e.KeyCode == Keys.Return)
            {
                arg1 = "";
                arg2 = "";
                arg3 = "";
                OR_Flag = false;

                // Any exception thrown inside is caught by the empty catch below, and the form
                // stays open with no message.
                try
                {
                    //Returnで
                    String[] tokens = this.textBox1.Text.Trim().Split(' ');

                    // Consecutive spaces produce empty tokens that count toward tokens.Length, so "LD
                    // X0" is read as three tokens with an empty first argument. One token is a
                    // command only, two add one argument, three add two.
                    switch (tokens.Length)
                    {
                        case 1:
                            arg1_enable = false;
                            arg2_enable = false;
                            break;

                        case 2:
                            arg1 = tokens[1];
                            arg1_enable = true;
                            arg2_enable = false;
                            break;

                        case 3:
                            arg1 = tokens[1];
                            arg2 = tokens[2];
                            arg1_enable = true;
                            arg2_enable = true;
                            break;

                        // Four tokens are accepted only for FMOV, which takes all three arguments,
                        // and for a plain comparison shorthand such as "EQ", where tokens[1] is
                        // skipped: "EQ x D0 D1" gives arguments D0 and D1.
                        case 4:
                            if(tokens[0] == "FMOV")
                            {
                                arg1 = tokens[1];
                                arg2 = tokens[2];
                                arg3 = tokens[3];
                                arg1_enable = true;
                                arg2_enable = true;
                            }
                            else if(Com_Condition.Contains(tokens[0]))
                            {
                                arg1 = tokens[2];
                                arg2 = tokens[3];
                                arg1_enable = true;
                                arg2_enable = true;
                            }
                            else
                            {
                                MessageBox.Show("Too many arguments.", "Error");
                                return;
                            }
                            break;

                        // Five or more tokens are always refused before any expansion.
                        default:
                            MessageBox.Show("Too many arguments.", "Error");
                            return;
                    }

                    //省略ビット命令の置き換え
                    command = tokens[0];
                    // AND and OR forms map by position onto the first four entries of Com_Bit,
                    // e.g. "ANDI" is index 1 and becomes "LDI", and "ORP" becomes "LDP".
                    if (Com_Bit_AND.Contains(command))
                    {
                        int n = Array.IndexOf(Com_Bit_AND, command);

                        command = Com_Bit[n]; 
                    }
                    else if (Com_Bit_OR.Contains(command))
                    {
                        //ORコマンドの場合入力画面を終了するだけ(Form側はdialogresult.OKで終了)
                        int n = Array.IndexOf(Com_Bit_OR, command);
                        command = Com_Bit[n];
                        // Once the command has become its LD counterpart, the public OR_Flag is
                        // the only record that it was typed in OR form.
                        OR_Flag = true;
                    }


                    //省略系命令の置き換え
                    if (Com_Mov.Contains(command))
                    {
                        // "MOV" and "MOV1" both give length 1, and the suffix digit of the others
                        // becomes the length; the command is then stored as plain "MOV".
                        if (command == "MOV" || command == "MOV1")
                        {
                            length = 1;
                        }
                        else if (command == "MOV2")
                        {
                            length = 2;
                        }
                        else if (command == "MOV3")
                        {
                            length = 3;
                        }
                        else if (command == "MOV4")
                        {
                            length = 4;
                        }

                        command = "MOV";
                    }
                    else if (Com_Condition.Contains(command))
                    {
                        // Plain comparison shorthand such as "NE" becomes "NE (!=)" with a default
                        // length of 1.
                        int n = Array.IndexOf(Com_Condition, command);
                        command = Com_Condition_change[n];
                        length = 1;
                    }
                    else if (Com_Condition_Sign.Contains(command))
                    {
                        // A sign is looked up by position, so ">=" is index 2 and becomes "GE
                        // (>=)" with length 1.
                        int n = Array.IndexOf(Com_Condition_Sign, command);
                        command = Com_Condition_change[n];
                        length = 1;
                    }
                    else if (command.Length > 2 && Com_Condition.Contains(command.Substring(0, 2)) && Char.IsDigit(command[2]))
                    {
                        // Only the third character is read as the length, so "GT4" gives length 4
                        // and the command "GT (>)". Other text goes on to the check, which refuses
                        // it with a message.
                        length = Convert.ToByte(command.Substring(2, 1));

                        int n = Array.IndexOf(Com_Condition, command.Substring(0, 2));
                        command = Com_Condition_change[n];
                    }
                    else if (Com_Condition_change.Contains(command))
                    {
                    }
                    else if (Com_MRI.Contains(command))
                    {
                        // Index 0 ("MRI") and 1 ("MRI1") give length 1 and index 2 ("MRI2") gives
                        // length 2; the MRIC, MRA and RZP branches below use the same mapping.
                        int n = Array.IndexOf(Com_MRI, command);
                        switch (n)
                        {
                            case 0:
                                length = 1;
                                break;
                            case 1:
                                length = 1;
                                break;
                            case 2:
                                length = 2;
                                break;
                        }

                        command = "MRI";
                    }
                    else if (Com_MRIC.Contains(command))
                    {
                        int n = Array.IndexOf(Com_MRIC, command);
                        switch (n)
                        {
                            case 0:
                                length = 1;
                                break;
                            case 1:
                                length = 1;
                                break;
                            case 2:
                                length = 2;
                                break;
                        }

                        command = "MRIC";
                    }
                    else if (Com_MRA.Contains(command))
                    {
                        int n = Array.IndexOf(Com_MRA, command);
                        switch (n)
                        {
                            case 0:
                                length = 1;
                                break;
                            case 1:
                                length = 1;
                                break;
                            case 2:
                                length = 2;
                                break;
                        }

                        command = "MRA";
                    }
                    else if(Com_RZP.Contains(command))
                    {
                        int n = Array.IndexOf(Com_RZP, command);
                        switch (n)
                        {
                            case 0:
                                length = 1;
                                break;
                            case 1:
                                length = 1;
                                break;
                            case 2:
                                length = 2;
                                break;
                        }
                        command = "RZP";
                    }

                    //入力したコマンドチェック
                    clsCommandCheck chk = new clsCommandCheck();
                    // All three arguments are always passed, with empty strings for any not typed;
                    // command_chk fills update_param by ref and returns one Err_Type.
                    clsCommandCheck.Err_Type err = chk.command_chk(command, new String[] { arg1, arg2, arg3 }, length , ref update_param);
                    if (err == clsCommandCheck.Err_Type.No_Err)
                    {
                        //チェック後にOKが返ったら画面終了
                        this.DialogResult = DialogResult.OK;
                        // Only No_Err closes the form; each listed error shows its message and
                        // leaves the text in place for correction.
                        this.Close();
                    }
                    else if(err == clsCommandCheck.Err_Type.Command_Err)
                    {
                        MessageBox.Show("Invalid value.", "Error");
                    }
                    else if(err == clsCommandCheck.Err_Type.Arg1_Err)
                    {
                        MessageBox.Show("Argument1 is invalid value.", "Error");
                    }
                    else if(err == clsCommandCheck.Err_Type.Arg2_Err)
                    {
                        MessageBox.Show("Argument2 is invalid value.", "Error");
                    }
                    else if(err == clsCommandCheck.Err_Type.Arg3_Err)
                    {
                        MessageBox.Show("Argument3 is invalid value.", "Error");
                    }
                    else if(err == clsCommandCheck.Err_Type.Axis_Err)
                    {
                        MessageBox.Show("Axis is invalid value.", "Error");
                    }
                    else if(err == clsCommandCheck.Err_Type.Length_Err)
                    {
                        MessageBox.Show("Length is invalid value.", "Error");
                    }
                    else if (err == clsCommandCheck.Err_Type.NumOfArg_Err)
                    {
                        MessageBox.Show("Too many arguments.", "Error");
                    }
                }
                catch{}
            }
            else if(e.KeyCode == Keys.Escape)
            {
                // Closing with Cancel also runs frmAdvanceMode_FormClosing, which closes and
                // disposes both suggestion forms.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// mode=add起動時にbutton1押下で起動
        /// スタートモードでLD/LDW(幅指定あり)/LDR(上下反転)/LDRW(それぞれ打ち消しLDI/LDIW/LDIR/LDIRW)の新規コマンド追加
        /// 追加editorの画面
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The same block and lddata go to frmCommandInput with a blank start character. If
            // that dialog returns OK, its update_param becomes this form's result and this form
            // closes with OK; otherwise this form stays open.
            using (var form_start = new frmCommandInput(block ,' ', lddata))
            {
                if (DialogResult.OK == form_start.ShowDialog())
                {
                    update_param = form_start.update_param;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 入力された文字入力(textBox1の文字変化時の処理)
        /// キーによって、画面表示を分岐させる。
        /// Enter/up/downはfrmAdvanceComment、frmAdvanceCommand側の処理を踏ませる
        /// Space/Backは表示画面を消す
        /// その他は「command=１つ目のコマンド、変数=２つ目以降のコマンド」判定の基に
        /// 画面を表示させる
        /// </summary>
        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            // Return, Up and Down are handled in KeyDown, which drives the suggestion lists, so
            // KeyUp ignores them.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                return;
            }
            else if (e.KeyCode == Keys.Space)
            {
                //コマンド途中で入力状態継続の為画面系を消す
                try
                {
                    // A space ends the current token, so open lists are hidden but kept. Their
                    // show_flag stays true, so the next token makes them visible again instead of
                    // calling Show.
                    if (frmcomment.show_flag)
                    {
                        frmcomment.Visible = false;
                    }

                    if (frmcommand != null)
                    {
                        if (frmcommand.show_flag)
                        {
                            frmcommand.Visible = false;
                        }
                    }
                }
                catch { }
            }
            else if(e.KeyCode == Keys.Back)
            {
                //textboxの内容が空白文字(前コマンドの文字入力が済んだとき)の場合入力候補を消して終了
                if (textBox1.Text.EndsWith(" "))
                {
                    // When Backspace leaves a trailing space, only the variable list is hidden.
                    // The return below means Backspace never refreshes either list's filter text.
                    if (frmcomment.show_flag)
                    {
                        frmcomment.Visible = false;
                    }
                }
                return;
            }
            else
            {
                // Splitting the trimmed text means a trailing space starts no new token until a
                // character follows it.
                String[] tokens = textBox1.Text.Trim().Split(' ');

                if (tokens.Length >= 2)  //連続した文字1で配列1つ目、連続した文字2で配列の2つ目(スペースで文字を分けているため)
                {
                    //コマンド入力画面は一足先に消す
                    if(frmcommand.show_flag)
                    {
                        frmcommand.Visible = false;
                    }

                    //配列に入った変数の中で最後の一つを見る
                    String last_token = tokens.Last();
                    // Only the first character of the last token is tested against Header, so "PC"
                    // and "SD" match through "P" and "S". A last token starting with any other
                    // character leaves the variable list as it is.
                    if (Header.Contains(last_token.Substring(0, 1)))    //１文字目をせらべ変数リストに入っているコマンドなら以下の処理
                    {
                        // With exactly two tokens and "SD" as the second, the filter text is set
                        // before the show logic below.
                        if(tokens.Length == 2 && tokens[1] == "SD")
                        {
                            last_token = "SD";
                            frmcomment.Text = last_token;
                        }

                        // On first use the list is placed just below this form and made an owned
                        // form of it. Later calls only change Visible, and Focus returns to this
                        // form so typing continues in textBox1.
                        if (!frmcomment.show_flag)
                        {
                            //画面が開いていない、そもそも開かれているのか判定しなくていい
                            frmcomment.Top = this.Top + this.Height;
                            frmcomment.Left = this.Left + 16;
                            this.AddOwnedForm(frmcomment);
                            frmcomment.Show();

                            frmcomment.Text = last_token;

                            frmcomment.show_flag = true;
                            this.Focus();
                        }
                        else 
                        {
                            if (tokens.Last().Contains("."))
                            {
                                //空白部分が変数で消費された後はdot(.)をいれない限り出現しない
                                frmcomment.Visible = false;
                            }
                            else
                            {
                                //変数が途中の場合表示
                                if (!frmcomment.Visible)
                                {
                                    frmcomment.Visible = true;
                                    frmcomment.Text = last_token;
                                    this.Focus();
                                }
                                else
                                {
                                    frmcomment.Text = last_token;
                                }
                            }


                        }
                        
                    }
                }
                else
                {
                    //コマンドを入力している場合変数画面は消しておく
                    if (frmcomment.show_flag)
                    {
                        frmcomment.Visible = false;
                    }

                    // While only one token exists, the command list is filtered by the whole text
                    // box content.
                    if (tokens.Length == 1 && e.KeyCode != Keys.Back)    //1文字目が入力されたのち、frmCommandを開く
                    {
                        if (!frmcommand.show_flag)
                        {
                            frmcommand.Top = this.Top + this.Height;
                            frmcommand.Left = this.Left;
                            this.AddOwnedForm(frmcommand);
                            frmcommand.Show();

                            frmcommand.Text = textBox1.Text;

                            frmcommand.show_flag = true;
                            this.Focus();
                        }
                        else
                        {
                            if (!frmcommand.Visible)
                            {
                                frmcommand.Visible = true;
                                frmcommand.Text = textBox1.Text;
                                this.Focus();
                            }
                            else
                            {
                                frmcommand.Text = textBox1.Text;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 入力候補返還時の処理(コマンド入力候補画面から)
        /// 入力された文字をこの画面のtextboxに反映
        /// </summary>
        /// <param name="picked">入力確定されたコマンドの文字列</param>
        void frmcommand_OnSendArgt(string picked)
        {
            //確定された文字をこの画面のtextboxに反映
            textBox1.Text = picked;
            textBox1.SelectionStart = textBox1.Text.Length;        //カーソルを文末
        }

        /// <summary>
        /// コマンド入力候補画面送信時の処理
        /// 文末を入力候補文字と共に置き換える
        /// </summary>
        private void frmcommand_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The command list is only shown while the text is a single token, so its non-empty
            // Text replaces the whole text box.
            String picked = frmcommand.Text;
            if (picked != "")
            {
                textBox1.Text = picked;
                textBox1.SelectionStart = textBox1.Text.Length;        //カーソルを文末
            }
        }

        /// <summary>
        /// コマンド入力候補画面のDoublieclick押下時の処理
        /// 文末の文字を入力候補リストの文字に変換する
        /// </summary>
        void frmcomment_OnSendArgt(string picked)
        {

            //スペースで区切った文字列の配列
            String[] tokens = this.textBox1.Text.Trim().Split(' ');

            //文末の文字を候補文字で変更
            tokens[tokens.Length - 1] = picked;
            
            //この画面のtextboxリセット
            textBox1.Clear();
            //文字列を再構築(文末に半角ブランクを追加)
            foreach (String token in tokens)
            {
                // The picked entry has already replaced the last token; adding a space after each
                // token and trimming at the end rebuilds e.g. "LD X" with the pick "X10" as "LD
                // X10".
                textBox1.Text += token + " ";

            }
            //文末の半角ブランクを除く
            textBox1.Text = textBox1.Text.TrimEnd();

            //コマンド入力候補分を文末へ
            textBox1.SelectionStart = textBox1.Text.Length; //カーソルを文末
        }

        /// <summary>
        /// コマンド入力候補画面送信時の処理
        /// 文末を入力候補文字と共に置き換える
        /// </summary>
        private void frmcomment_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unlike OnSendArgt, this splits the untrimmed text, so when it ends in a space the
            // empty last token is replaced: "LD " with Text "X0" becomes "LD X0".
            String text = frmcomment.Text;
            if (text != "")
            {
                //スペースで区切った文字列の配列
                String[] tokens = this.textBox1.Text.Split(' ');

                //文末の文字を候補文字で変更
                tokens[tokens.Length - 1] = text;

                //文字列を再構築
                text = "";
                foreach (String token in tokens)
                {
                    text += token + " ";
                }
                textBox1.Text = text.TrimEnd();
            }
        }

        /// <summary>
        /// フレーム終了時の処理
        /// 入力フレーム終了時に入力候補の各フレームを全て終了及び廃棄する
        /// </summary>
        private void frmAdvanceMode_FormClosing(object sender, FormClosingEventArgs e)
        {
            //退場するときに他の窓を消す
            if (frmcomment.show_flag)
            {
                // Lists that were shown are closed first, which runs their FormClosing handlers,
                // and those can still write into textBox1. Both lists are then disposed, whether
                // they were shown or not.
                frmcomment.Close();
            }
            if (frmcommand.show_flag)
            {
                frmcommand.Close();
            }

            //廃棄
            frmcommand.Dispose();
            frmcomment.Dispose();
        }
    }
}
