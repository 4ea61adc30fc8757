/*
 * Dialog for entering or editing one ladder cell: the user picks a function, its arguments and an
 * optional sub command, while a device grid shows the comments of one device type and lets them be
 * edited in place. The constructor starts Used_Check on a pool thread to build per-device "used"
 * flags from LD_data.Logic_param, and hooks Application_Idle, which fills the controls once on the
 * first idle and only then attaches the argument TextChanged handlers. Typing in or entering an
 * argument box picks the device type in comboBox_Format and selects the matching grid row, and
 * double-clicking a row writes that address into the last clicked argument box. On OK,
 * clsCommandCheck validates the inputs and fills update_param. mode is reset to Non when the
 * dialog closes without a successful OK, so the caller reads mode and update_param after the
 * dialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace LDProgrammer
{
	public partial class frmCommandInput : Form
	{
		/// <summary>
		/// The cell being edited; its command, labels, sources and column are read here, and this
		/// form does not write to it.
		/// </summary>
		private CBlock block;
		/// <summary>
		/// Shared program data: its comment arrays feed the grid and are written back by
		/// CellEndEdit, and Used_Check scans its Logic_param.
		/// </summary>
		private clsLDData LD_data;

		public string arg = "";
		/// <summary>
		/// Source bit number that follows a '.' in Argument1, or -1; set from the block on the
		/// first idle or from the bit dialog.
		/// </summary>
		public int source = -1;
		public byte length;
		/// <summary>
		/// source_flag is true while Argument1 already holds a completed source suffix, so the bit
		/// dialog is not opened again; it drops back to false once the text after '.' is empty or
		/// the '.' is gone.
		/// </summary>
		private bool source_flag, length_flag;

		public string arg2 = "";
		/// <summary>
		/// Set only from block.source2 on the first idle; no dialog fills it.
		/// </summary>
		public int source2 = -1;
		public byte length2;
		private bool source_flag2,length_flag2;

		public int sub_cmd = -1;

		/// <summary>
		/// Starts as the block's mode and is set to Non on close without a successful OK, which
		/// lets the caller tell a cancel apart.
		/// </summary>
		public clsItemList.Func mode;

		/// <summary>
		/// Filled in the constructor from clsItemList.commandlist: keys whose Value.mode is false
		/// go to Com_Condition (the compare list), and keys whose Value.mode is true go to
		/// Com_Action.
		/// </summary>
		string[] Com_Condition;
		string[] Com_Action;
		/// <summary>
		/// Both arrays fill comboBox_Func when the bit radio is checked, but only Com_Bit_Function
		/// is searched by the prefix match that switches back to that radio.
		/// </summary>
		string[] Com_Bit_Function = { "LD", "LDI", "LDP", "LDF", "OUT", "INV", "MEP" };
		string[] Com_LBL = { "LBL", "JMP", "SET", "RST", "INC", "DEC" };

		frmInputNo inputbox;
		/// <summary>
		/// Argument box that a grid double-click writes into; only Argument1 and Argument2 have the
		/// Click handler that sets it.
		/// </summary>
		TextBox click_textbox;
		string[] Header = { "X", "Y", "M", "D", "T", "C", "K", "P", "PC", "H" };

		/// <summary>
		/// _c is the key that opened the dialog; it is kept in ini_char and typed into the function
		/// or argument box on the first idle.
		/// </summary>
		public frmCommandInput(CBlock _block, char _c,clsLDData _lddata)
		{
			InitializeComponent();

			// Removes the title-bar system buttons, leaving OK and Cancel as the ways out.
			this.ControlBox = false;

			block = _block;

			mode = _block.mode;

			ini_char = _c.ToString();

			LD_data = _lddata;

			// Used_Check fills the Used_ arrays on a pool thread while the form loads; the grid
			// shows no marks for a device type whose array it has not yet made.
			System.Threading.ThreadPool.QueueUserWorkItem(Used_Check);

			// textBox_temp sits on panel1 behind the docked grid; it takes the early keystrokes,
			// and on the first idle its text is appended after ini_char.
			this.textBox_temp.Focus();
			this.textBox_temp.Select();

			// Application_Idle runs after the form has shown and processed pending input, and it
			// detaches itself after one run.
			Application.Idle += new EventHandler(Application_Idle);

			// Both lists are built in the constructor, so they exist before Load checks a radio
			// button, whose handler fills comboBox_Func from them.
			Com_Condition = clsItemList.commandlist.Where(cmd => !cmd.Value.mode).Select(cmd => cmd.Key).ToArray();
			Com_Action = clsItemList.commandlist.Where(cmd => cmd.Value.mode).Select(cmd => cmd.Key).ToArray();
		}

		private void frmCommandInput_Load(object sender, EventArgs e)
		{
			try
			{
				// Column 9 allows only action blocks and other columns only compare blocks; the
				// disabled radio also decides which list the prefix match in
				// comboBox_Func_TextChanged searches.
				if (block.Colum == 9)
				{
					radioButton_Compare.Enabled = false;
				}
				else
				{
					radioButton_Action.Enabled = false;
				}

				//コメントの設定を行う
				inputbox = new frmInputNo();

				//mode操作で選択状態を変えていく
				if ((mode == clsItemList.Func.Non) || (mode == clsItemList.Func.ST))
				{
					// Checking a radio runs radioButton_Compare_Mov_CheckedChanged, which fills
					// comboBox_Func's list, so the radio is always set before any function text.
					radioButton_Bit.Checked = true;
				}
				else
				{
					// Setting comboBox_Func.Text in these cases runs comboBox_Func_TextChanged,
					// which enables or disables the argument boxes for that command.
					switch (mode)
					{
						case clsItemList.Func.LD:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "LD";
							break;
						case clsItemList.Func.LDI:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "LDI";
							break;
						case clsItemList.Func.OUT:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "OUT";
							break;
						case clsItemList.Func.INV:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "INV";
							break;
						case clsItemList.Func.FB:
							//条件or動作FBを選択 
							if (Com_Condition.Contains(block.command_No))
							{
								radioButton_Compare.Checked = true;
							}
							else if (Com_Action.Contains(block.command_No))
							{
								radioButton_Action.Checked = true;
							}
							else
							{
								// A command_No found in neither list, such as an empty one, falls
								// back to the block type this column allows.
								if (block.Colum == 9)
								{
									radioButton_Action.Checked = true;
								}
								else
								{
									radioButton_Compare.Checked = true;
								}

								this.comboBox_Func.Focus();
							}

							//値を代入
							this.comboBox_Func.Text = block.command_No;
							// block.length is 1-based, so length 1 selects the first sub item,
							// matching the IndexOf + 1 value that button1_Click sends to
							// command_chk.
							if (block.length != -1) this.sub_cmd_combo.SelectedIndex = block.length - 1; 
							
							break;
						case clsItemList.Func.LBL:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "LBL";
							break;
						case clsItemList.Func.JMP:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "JMP";
							break;
						case clsItemList.Func.SET:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "SET";
							break;
						case clsItemList.Func.RST:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "RST";
							break;
						case clsItemList.Func.LDP:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "LDP";
							break;
						case clsItemList.Func.LDF:
							this.radioButton_Bit.Checked = true;
							this.comboBox_Func.Text = "LDF";
							break;
					}
				}

				if (block.subcmd != -1)
				{
					//サブコマンドの編集
					sub_cmd_combo.Enabled = true;

					// For these four commands subcmd 0 and 1 map to MA and MB; any other command
					// shows the number itself, e.g. subcmd 2 shows "2".
					if (block.command_No == "MRA" || block.command_No == "MRI" || block.command_No == "RZP" || block.command_No == "MRI2")
					{
						if (block.subcmd == 0) sub_cmd_combo.Text = "MA";
						else if (block.subcmd == 1) sub_cmd_combo.Text = "MB";
					}
					else
					{
						sub_cmd_combo.Text = block.subcmd.ToString();
					}
				}
			}
			catch { }
		}


		//Logic Editor起動 - 値割り当ての読み込み直更新
		private void Application_Idle(object sender, EventArgs e)
		{
			// Either types ini_char into the function or argument box, or, when the dialog was
			// opened with a space, fills the boxes from the block; exceptions are swallowed so the
			// detach below still runs.
			try
			{
				//Contactの入力管理
				if (mode <= clsItemList.Func.ST)
				{
					//Command number of one letter input manage
					if (ini_char != "" && ini_char != " ")
					{
						// Contact modes (at or below ST): the opening key plus whatever
						// textBox_temp caught becomes the function text, e.g. ini_char "L" and
						// temp text "D" give "LD".
						this.comboBox_Func.Focus();
						this.comboBox_Func.Text = ini_char + textBox_temp.Text;
						this.comboBox_Func.SelectionStart = comboBox_Func.Text.Length + 1;
					}
				}
				else
				{
					if (ini_char != " ")
					{
						// While no listed function is chosen, the key goes in front of the
						// function text; otherwise it starts Argument1.
						if (comboBox_Func.Text == "" || !comboBox_Func.Items.Contains(comboBox_Func.Text))
						{
							comboBox_Func.Focus();
							comboBox_Func.Text = ini_char + comboBox_Func.Text;
							comboBox_Func.SelectionStart = 1;
						}
						else
						{
							textBox_Arg1.Text = ini_char + textBox_temp.Text;
							textBox_Arg1.Focus();
							textBox_Arg1.SelectionStart = textBox_Arg1.Text.Length;
						}
					}
					else
					{
						// A space means edit mode; with an empty command, only the radio for the
						// block's kind is selected.
						if (block.command_No == "")
						{
							//Action in function block is Action of default
							if (block.mode == clsItemList.Func.FB)
							{
								if (block.Colum == 9)
								{
									radioButton_Action.Checked = true;
								}
								else
								{
									radioButton_Compare.Checked = true;
								}
							}
							else
							{
								radioButton_Bit.Checked = true;
							}

							this.comboBox_Func.Focus();
						}
						else
						{
							//入力済の仮引数は順次入れていく
							if (block.command_No != null) comboBox_Func.Text = block.command_No;
							// "??" marks an unset label or label2; for label3 an empty string
							// plays that role.
							if (block.label != "??") textBox_Arg1.Text = block.label;
							if (block.label2 != "??") textBox_Arg2.Text = block.label2;
							if (block.label3 != "") textBox_Arg3.Text = block.label3;

							if (block.source >= 0)
							{
								// A stored source is shown as a '.' suffix, e.g. label D100 with
								// source 3 gives D100.3. source_flag is set so later edits in
								// Argument1 do not reopen the bit dialog.
								textBox_Arg1.AppendText("." + block.source.ToString());
								this.source = block.source;
								this.source_flag = true;
							}
							if (block.source2 >= 0)
							{
								textBox_Arg2.AppendText("." + block.source2.ToString());
								this.source2 = block.source2;
								this.source_flag2 = true;
							}

							//入力済の連動コイルをセットして、テキストボックスの最後にフォーカス当てておく
							textBox_Arg1.Focus();
							textBox_Arg1.SelectionStart = textBox_Arg1.Text.Length;
						}
					}
				}
			}
			catch { }

			//最初の一回に動作をするので、動作が終了したら削除しておく。
			Application.Idle -= new EventHandler(Application_Idle);

			//ここから、入力中のコマンドの判定
			textBox_Arg1.TextChanged += new EventHandler(textBox_Arg1_TextChanged);
			// Both argument handlers are attached only after the prefill, so filling the boxes
			// above neither opens the bit dialog nor moves the grid.
			textBox_Arg2.TextChanged += new EventHandler(textBox_Arg2_TextChanged);
			// Picks the device type from Argument1's prefix so the grid lists that type; SD is
			// tested first because its first letter S is also an item. An empty Argument1 throws
			// in Substring and is ignored.
			try
			{
				if (textBox_Arg1.Text.StartsWith("SD")) comboBox_Format.Text = "SD";
				else
				{
					//Highlight the accordance of argument's head index and index comment
					string prefix = textBox_Arg1.Text.Substring(0, 1);
					if (comboBox_Format.Items.Contains(prefix)) comboBox_Format.Text = prefix;
				}
			}
			catch { }
		}

		//送信されらデータのチェック
		private void button1_Click(object sender, EventArgs e)
		{
			//生成したクラスを格納しておき、OKボタン後に置き換えするかどうかを決めるbool型の変数を作って、trueであれば置き換え
			//また、選択入力によって問題があればメッセージボックスで通知を出す形とする

			var chk = new clsCommandCheck();

			// Disabled boxes are cleared so text left from an earlier function is not validated.
			if (!textBox_Arg1.Enabled) textBox_Arg1.Text = "";
			if (!textBox_Arg2.Enabled) textBox_Arg2.Text = "";
			if (!textBox_Arg3.Enabled) textBox_Arg3.Text = "";

			// With nothing selected, IndexOf gives -1 and the byte sent is 0; the first item gives
			// 1.
			if (!sub_cmd_combo.Enabled) sub_cmd_combo.SelectedIndex = -1;

			// command_chk fills update_param through the ref, and only Arg_NON (no error) closes
			// the dialog; every other result shows a message and leaves it open.
			switch (chk.command_chk(comboBox_Func.Text, new string[] { textBox_Arg1.Text, textBox_Arg2.Text, this.textBox_Arg3.Text }, (byte)(sub_cmd_combo.Items.IndexOf(sub_cmd_combo.Text) + 1), ref update_param))
			{
				case clsCommandCheck.Err_Type.Arg_NON:
					try
					{
						// Set before Close so FormClosed keeps mode instead of resetting it to
						// Non.
						OK_Click_flag = true;
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					catch { }
					break;
				case clsCommandCheck.Err_Type.Command_Err:
					MessageBox.Show("Select Function.", "Error");
					break;
				case clsCommandCheck.Err_Type.Arg1_Err:
					MessageBox.Show("Enter right value at Argument1.", "Error");
					break;
				case clsCommandCheck.Err_Type.Arg2_Err:
					MessageBox.Show("Enter right value at Argument2.", "Error");
					break;
				case clsCommandCheck.Err_Type.Arg3_Err:
					MessageBox.Show("Enter right value at Argument3.", "Error");
					break;
				case clsCommandCheck.Err_Type.Axis_Err:
					MessageBox.Show("Select right Axis.", "Error");
					break;
				case clsCommandCheck.Err_Type.Length_Err:
					MessageBox.Show("Select right Length.", "Error");
					break;
			}
		}

		//比較と動作の選択
		private void radioButton_Compare_Mov_CheckedChanged(object sender, EventArgs e)
		{
			// It does not test rb.Checked, so it runs both for the button that gains its check and
			// for the one that loses it; each run clears the function text and all three
			// arguments.
			comboBox_Func.BeginUpdate();

			comboBox_Func.Items.Clear();
			comboBox_Func.Text = "";

			this.textBox_Arg1.Text = "";
			this.textBox_Arg2.Text = "";
			this.textBox_Arg3.Text = "";

			RadioButton rb = (RadioButton)sender;

			// Bit mode leaves only Argument1 in use, while compare and action also enable
			// Argument2; Argument3 stays off until a command enables it in
			// comboBox_Func_TextChanged.
			if (rb.Equals(radioButton_Bit))
			{
				comboBox_Func.Items.AddRange(Com_Bit_Function); //１行コイル
				comboBox_Func.Items.AddRange(Com_LBL); //JMPとかを追加
				textBox_Arg2.Enabled = false;
				textBox_Arg3.Enabled = false;
			}
			else if (rb.Equals(radioButton_Compare))
			{
				comboBox_Func.Items.AddRange(Com_Condition);
				textBox_Arg2.Enabled = true;
				textBox_Arg3.Enabled = false;
			}
			else if (rb.Equals(radioButton_Action))
			{
				comboBox_Func.Items.AddRange(Com_Action);
				textBox_Arg2.Enabled = true;
				textBox_Arg3.Enabled = false;
			}

			comboBox_Func.EndUpdate();
		}

		//キャンセル
		private void button2_Click(object sender, EventArgs e)
		{
			// Closes with OK_Click_flag still false, so FormClosed resets mode to Non.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		//入力時にはデータの振り分け

		private void textBox_Arg1_TextChanged(object sender, EventArgs e)
		{
			// Splitting on '.' and '-' leaves the device and number in parts[0] and any source in
			// parts[1], e.g. "D100.3" gives "D100" and "3".
			TextBox textBox = (System.Windows.Forms.TextBox)sender;
			string[] parts = textBox.Text.Split(new char[] { '.', '-' }); //初将来的にはSDもコンボにチェックを入れて入るように形になれば良いのですが・・・
			bool twoLetterPrefix = false;

			// Text starting with PC or SD skips the single-letter check, and the number is read
			// from after two characters.
			if (textBox_Arg1.Text.StartsWith("PC") || textBox_Arg1.Text.StartsWith("SD")) { comboBox_Format.SelectedItem = textBox.Text; twoLetterPrefix = true; } //SDのコンボは置いておく為の処置
			else if (textBox_Arg1.Text.StartsWith("SD")) { comboBox_Format.SelectedItem = textBox.Text; twoLetterPrefix = true; }
			else
			{
				try
				{
					// Text whose first letter is not a listed device type, such as a K constant,
					// leaves the grid and source state alone.
					if (textBox.Text.Length > 0)
					{
						if (!comboBox_Format.Items.Contains(textBox.Text.Substring(0, 1)))
						{
							return;
						}
					}
				}
				catch
				{
					return;
				}
			}

			//入力値にソースありと判定されていたとき
			if (source_flag)
			{
				// The source is kept only while text follows the '.'. For "D100." the flag is
				// cleared and the branch below opens the dialog again in this same call; for
				// "D100", parts[1] throws and the flag is cleared too.
				try
				{
					if (parts[1] == "")
					{
						source_flag = false;
					}
				}
				catch
				{
					source_flag = false;
				}
			}

			// A single letter only picks the device type, since there is no number yet to select.
			if (textBox.Text.Length == 1)
			{
				//Command number of one letter input manage
				if (this.comboBox_Format.Items.Contains(textBox.Text))
				{
					this.comboBox_Format.SelectedItem = textBox.Text;
					return;
				}
			}
			else if (!source_flag)
			{
				//Highlight the accordance of argument's head index and index comment
				if (textBox.Text.Contains(".") && this.radioButton_Bit.Checked) //ソースの入力はビット型命令でのみ使用のため、ソース入力の分岐
				{
					// The source dialog opens only for D words while the bit radio is checked.
					if (textBox.Text.StartsWith("D") || textBox.Text.StartsWith("d")) //D以外は当面使わない
					{
						using (frmInputNo bitDialog = new frmInputNo())
						{
							bitDialog.No_Setting(0);

							bitDialog.StartPosition = FormStartPosition.Manual;
							// The dialog is placed at Argument1's screen position, moved 60 right
							// and 6 down.
							bitDialog.Location = this.PointToScreen(textBox_Arg1.Bounds.Location);
							bitDialog.Location = new Point(bitDialog.Location.X + 60, bitDialog.Location.Y + 6);
							// A negative InputNo counts as no input, and the trailing '.' is
							// removed; that assignment raises this handler again with plain text
							// such as "D100", which selects row 100.
							bitDialog.ShowDialog();

							//入力値を代入
							if (bitDialog.InputNo >= 0)
							{
								// source_flag is set before AppendText because AppendText raises
								// this handler again; with the flag set and text after '.', that
								// nested call does nothing.
								source_flag = true;
								this.source = bitDialog.InputNo;
								textBox_Arg1.AppendText(this.source.ToString());
							}
							else
							{
								//入力が正しくなかった場合、ソース入力結果を削除する
								textBox_Arg1.Text = textBox_Arg1.Text.Remove(textBox_Arg1.Text.Length - 1);
								textBox_Arg1.SelectionStart = textBox_Arg1.Text.Length;
							}
						}
					}
				}
				else //通常のコメント選択
				{
					try
					{
						int i = 0;
						// twoLetterPrefix marks the two-letter prefixes PC and SD. "PC12.3" parses as 12 and
						// "M7" as 7. A non-numeric or out-of-range row throws and is ignored.
						if (twoLetterPrefix)
						{
							i = Convert.ToInt32(parts[0].Substring(2));
						}
						else
						{
							i = Convert.ToInt32(parts[0].Substring(1));
						}
						// The row is chosen by device number in whatever type the grid currently
						// lists; an index past the last row throws and is ignored.
						this.dataGridView1.Rows[i].Selected = true;
						this.dataGridView1.FirstDisplayedScrollingRowIndex = i;
					}
					catch { }
				}
			}
		}

		private void textBox_Arg2_TextChanged(object sender, System.EventArgs e)
		{
			// Same row lookup as Argument1 but with no source handling. A single letter picks the
			// type, then has no number to convert, throws and is ignored.
			TextBox textBox = (System.Windows.Forms.TextBox)sender;
			bool twoLetterPrefix = false;

			//数値レジスタのテキストボックス単独記述
			//移動系ボックス専用

			//データコメントの検索 --- 比較系ボックスを優先

			if (textBox.Text.Length == 1)
			{
				if (this.comboBox_Format.Items.Contains(textBox.Text))
				{
					this.comboBox_Format.SelectedItem = textBox.Text;
				}
			}
			else if (textBox_Arg2.Text.StartsWith("PC") || textBox_Arg2.Text.StartsWith("SD")) { comboBox_Format.SelectedItem = textBox.Text; twoLetterPrefix = true; } //SDのコンボは置いておく為の処置
			else if (textBox.Text.Length > 0 && !this.comboBox_Format.Items.Contains(textBox.Text.Substring(0, 1))) { return; } //数値レジスタ入力があったので、比較値が出るまでは保留

			string[] parts = textBox.Text.Split(new char[] { '.', '-' }); //初将来的にはSDもコンボにチェックを入れて入るように形になれば良いのですが・・・

			try
			{
				int i = 0;
				//Highlight the accordance of argument's head index and index comment
				if (twoLetterPrefix)
				{
					i = Convert.ToInt32(parts[0].Substring(2));
				}
				else
				{
					i = Convert.ToInt32(parts[0].Substring(1));
				}
				this.dataGridView1.Rows[i].Selected = true;
				this.dataGridView1.FirstDisplayedScrollingRowIndex = i;
			}
			catch { }
		}

		/// <summary>
		/// Set only by a successful OK and read by FormClosed.
		/// </summary>
		bool OK_Click_flag = false;
		/// <summary>
		/// Filled by command_chk in button1_Click; the caller reads it together with mode.
		/// </summary>
		public block_parm update_param;

		private void frmCommandInput_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Every close other than a successful OK, including Cancel and Escape through
			// CancelButton, sets mode to Non.
			if (!OK_Click_flag)
			{
				mode = clsItemList.Func.Non;
			}
		}

		//入力結果からコメントの引っ張り出し
		private void comboBox_Format_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The case numbers follow the comboBox_Format item order: X, Y, M, D, T, C, PC, S, SD.
			// A Used_ array is null until Used_Check has made it, and its rows show no mark.
			switch (this.comboBox_Format.SelectedIndex)
			{
				//xで名称をから探して表示
				case 0:
					// Each case rebuilds the grid with one row per comment entry, so the row index
					// equals the device number, and "*" marks numbers that Used_Check found.
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_X.Length; index++)
					{
						if (Used_X != null && Used_X[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_X[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_X[index]);
						}
					}
					break;
				//yで名称をから探して表示
				case 1:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_Y.Length; index++)
					{
						if (Used_Y != null && Used_Y[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_Y[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_Y[index]);
						}
					}
					break;
				//Mで名称をから探して表示
				case 2:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_M.Length; index++)
					{
						if (Used_M != null && Used_M[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_M[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_M[index]);
						}
					}
					break;
				//Dで名称をから探して表示
				case 3:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_D.Length; index++)
					{
						if (Used_D != null && Used_D[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_D[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_D[index]);
						}
					}
					break;
				//Tで名称をから探して表示
				case 4:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_T.Length; index++)
					{
						if (Used_T != null && Used_T[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_T[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_T[index]);
						}
					}
					break;
				//Cで名称をから探して表示
				case 5:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_C.Length; index++)
					{
						if (Used_C != null && Used_C[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_C[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_C[index]);
						}
					}
					break;
				//PCで名称をから探して表示
				case 6:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_PC.Length; index++)
					{
						if (Used_PC != null && Used_PC[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_PC[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_PC[index]);
						}
					}
					break;
				//S
				case 7:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_S.Length; index++)
					{
						// Used_S is created with its field, so it needs no null check; its size is
						// fixed at 32 rather than taken from Comment_S.
						if (Used_S[index])
						{
							dataGridView1.Rows.Add("*", index, LD_data.Comment_S[index]);
						}
						else
						{
							dataGridView1.Rows.Add("", index, LD_data.Comment_S[index]);
						}
					}
					break;

				//SDで名称をから探して表示
				case 8:
					dataGridView1.Rows.Clear();
					for (int index = 0; index < LD_data.Comment_SD.Length; index++)
					{
						// SD has no used flags, so its rows never show a mark.
						dataGridView1.Rows.Add("", index, LD_data.Comment_SD[index]);
					}
					break;

			}
		}

		//コメント更新
		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Column 2 is Column_Comment; edits in the Address column are not written back.
				if (e.ColumnIndex == 2)
				{
					string comment = "";
					// A null cell Value is stored as an empty string.
					if (this.dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
					{
						comment = this.dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
					}

					// The target array follows the current comboBox_Format selection, which is the
					// type the grid was filled with, and the row index is the device number.
					switch (this.comboBox_Format.SelectedIndex)
					{
						case 0:
							LD_data.Comment_X[e.RowIndex] = comment;
							break;
						case 1:
							LD_data.Comment_Y[e.RowIndex] = comment;
							break;
						case 2:
							LD_data.Comment_M[e.RowIndex] = comment;
							break;
						case 3:
							LD_data.Comment_D[e.RowIndex] = comment;
							break;
						case 4:
							LD_data.Comment_T[e.RowIndex] = comment;
							break;
						case 5:
							LD_data.Comment_C[e.RowIndex] = comment;
							break;
						case 6:
							LD_data.Comment_PC[e.RowIndex] = comment;
							break;
						case 7:
							LD_data.Comment_S[e.RowIndex] = comment;
							break;
						case 8:
							LD_data.Comment_SD[e.RowIndex] = comment;
							break;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Writes the selected type prefix plus the row's address into click_textbox, e.g. type D
		/// and address 100 give "D100". With Argument2 disabled and no box clicked yet, Argument1
		/// is the target. A header double-click has row -1, throws and is ignored.
		/// </summary>
		private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			//ダブルクリックすると、値が代入される。
			if (!textBox_Arg2.Enabled && click_textbox == null) click_textbox = textBox_Arg1;

			if (click_textbox != null)
			{
				try
				{
					click_textbox.Text = this.comboBox_Format.Text + dataGridView1[1, e.RowIndex].Value.ToString();
				}
				catch { }
			}
		}

		/// <summary>
		/// Remembers the clicked argument box for grid double-clicks; a read-only box is not taken.
		/// </summary>
		private void textBox_Arg_Click(object sender, EventArgs e)
		{
			TextBox textBox = (System.Windows.Forms.TextBox)sender;
			if (!textBox.ReadOnly) click_textbox = textBox;
		}

		/// <summary>
		/// Keeps the function text upper case and sets which argument boxes and sub commands the
		/// typed command uses; it can also switch the radio when the text starts a command of
		/// another kind.
		/// </summary>
		private void comboBox_Func_TextChanged(object sender, EventArgs e)
		{
			// Detached for the whole run because setting comboBox_Func.Text here, and in the radio
			// handler this method can trigger, would otherwise re-enter it; it is attached again
			// at the end.
			comboBox_Func.TextChanged -= new EventHandler(comboBox_Func_TextChanged);

			comboBox_Func.Text = comboBox_Func.Text.ToUpper();
			comboBox_Func.SelectionStart = comboBox_Func.Text.Length;

			sub_cmd_combo.Enabled = false; //コマンド毎に変化

			// For a command in commandlist, each argN_enable flag turns its box on, or turns it
			// off and empties it.
			if (clsItemList.commandlist.ContainsKey(comboBox_Func.Text.ToUpper())){

				var command = clsItemList.commandlist[comboBox_Func.Text.ToUpper()];

				if (command.arg1_enable) textBox_Arg1.Enabled = true; else { textBox_Arg1.Enabled = false; textBox_Arg1.Text = ""; }
				if (command.arg2_enable) textBox_Arg2.Enabled = true; else { textBox_Arg2.Enabled = false; textBox_Arg2.Text = ""; }
				if (command.arg3_enable) { textBox_Arg3.Enabled = true; sub_cmd_combo.Enabled = false; } else { textBox_Arg3.Enabled = false; textBox_Arg3.Text = ""; }
				if (command.axis_set)
				{
					sub_cmd_combo.Enabled = true;
					// binary_mode 2 lists axes 1 to 4 and binary_mode 3 lists MA and MB; any other
					// mode keeps the current items, and the first item is then selected.
					if (command.binary_mode == 2)
					{
						string[] subcmds = { "1", "2", "3", "4" };
						sub_cmd_combo.Items.Clear();
						sub_cmd_combo.Items.AddRange(subcmds);
					}
					else if (command.binary_mode == 3)
					{
						string[] subcmds = { "MA", "MB" };
						sub_cmd_combo.Items.Clear();
						sub_cmd_combo.Items.AddRange(subcmds);
					}
					sub_cmd_combo.SelectedIndex = 0;
				}
				else
				{
					sub_cmd_combo.Enabled = false;
					sub_cmd_combo.Text = "";
				}
			}
			else
			{
				//INV、MEPは引数の対象を除外
				//JMP、LBLは引数にP-固定

				textBox_Arg3.Enabled = false; textBox_Arg3.Text = "";

				// For bit commands, INV and MEP take no argument, and JMP and LBL start Argument1
				// with "P".
				if (clsItemList.Comand.ContainsKey(comboBox_Func.Text))
				{
					if (comboBox_Func.Text == "INV" || comboBox_Func.Text == "MEP") { textBox_Arg1.Text = ""; textBox_Arg1.Enabled = false; }
					else if (comboBox_Func.Text == "JMP" || comboBox_Func.Text == "LBL") { textBox_Arg1.Text = "P"; textBox_Arg1.Enabled = true; }
					else { textBox_Arg1.Enabled = true; }

					sub_cmd_combo.Enabled = false;
					sub_cmd_combo.Text = "";
				}

				//生文字列での入力 LD or FB※コマンドリストから検索が必要

				if (comboBox_Func.Text.Length >= 2)
				{
					//先頭マッチ - combo listの検索してLDとFB等の切り替え
					comboBox_Func.BeginUpdate();
					// Checking a radio button runs radioButton_Compare_Mov_CheckedChanged, which
					// clears comboBox_Func.Text and all argument boxes. The typed text is kept in
					// typed and put back after the switch.
					string typed = comboBox_Func.Text;

					// With at least two characters typed: in bit mode the text is matched against
					// the list this column allows, and in the other modes against
					// Com_Bit_Function. A prefix hit checks the other radio.
					if (this.radioButton_Bit.Checked)
					{
						if (radioButton_Compare.Enabled)
						{
							var items = Com_Condition.Where(cmd => cmd.StartsWith(comboBox_Func.Text)); //先頭マッチ

							if (items.Any())
							{
								this.radioButton_Compare.Checked = true;
								comboBox_Func.Text = typed;
								comboBox_Func.SelectionStart = comboBox_Func.Text.Length;
							}
						}
						else
						{
							var items = Com_Action.Where(cmd => cmd.StartsWith(comboBox_Func.Text)); //先頭マッチ

							if (items.Any())
							{
								this.radioButton_Action.Checked = true;
								comboBox_Func.Text = typed;
								comboBox_Func.SelectionStart = comboBox_Func.Text.Length;
							}
						}
					}
					else
					{
						var items = Com_Bit_Function.Where(cmd => cmd.StartsWith(comboBox_Func.Text)); //先頭マッチ

						if (items.Any())
						{
							this.radioButton_Bit.Checked = true;
							comboBox_Func.Text = typed;
							comboBox_Func.SelectionStart = comboBox_Func.Text.Length;
						}
					}
					comboBox_Func.EndUpdate();
				}
			}

			this.comboBox_Func.TextChanged += new EventHandler(comboBox_Func_TextChanged);
		}

		private void textBox_Arg_Enter(object sender, EventArgs e)
		{
			// On entering an argument box, its text picks the device type and the grid jumps to
			// that row, e.g. "M25" selects M and row 25. Empty text throws in Substring and
			// changes nothing.
			TextBox textBox = (System.Windows.Forms.TextBox)sender;
			string[] parts = textBox.Text.Split(new char[] { '.', '-' }); //初将来的にはSDもコンボにチェックを入れて入るように形になれば良いのですが・・・
			int line_no = 0;

			try
			{
				if (textBox.Text.StartsWith("PC"))
				{
					// "PC12.3" is split on '.' and '-', so parts[0] is "PC12" and row 12 is
					// selected.
					line_no = Convert.ToInt32(parts[0].Substring(2));
					comboBox_Format.Text = "PC";
				}
				else if (textBox.Text.StartsWith("SD"))
				{
					line_no = Convert.ToInt32(parts[0].Substring(2));
					comboBox_Format.Text = "SD";
				}
				else
				{
					string prefix = textBox.Text.Substring(0, 1);
					if (this.comboBox_Format.Items.Contains(prefix))
					{
						line_no = Convert.ToInt32(parts[0].Substring(1));
						// Setting Text to a listed item selects it, which raises
						// comboBox_Format_SelectedIndexChanged and refills the grid before the row
						// is selected.
						this.comboBox_Format.Text = prefix;
					}
				}

				if (this.comboBox_Format.Text != "")
				{
					this.dataGridView1.Rows[line_no].Selected = true;
					this.dataGridView1.FirstDisplayedScrollingRowIndex = line_no;
				}
			}
			catch { }
		}

		/// <summary>
		/// Key that opened the dialog, as text; a space means edit the existing block.
		/// </summary>
		private string ini_char = "";
		/// <summary>
		/// Used flags indexed by device number and sized from the matching comment arrays by
		/// Used_Check; they stay null until that thread creates them.
		/// </summary>
		bool[] Used_X, Used_Y, Used_M, Used_D, Used_T, Used_C, Used_PC;
		bool[] Used_S = new bool[32]; //S640/8点に満たない部分は要素0の状態に

		/// <summary>
		/// For every rung in LD_data.Logic_param, takes its last block_parm and marks the device
		/// numbers it names. It runs on a pool thread, so the grid shows only the marks set by the
		/// time it is filled.
		/// </summary>
		private void Used_Check(object state)
		{
			// Start time for the elapsed-time line written to the console at the end.
			var start = DateTime.Now; //検証用

			Used_X = new bool[LD_data.Comment_X.Length];
			Used_Y = new bool[LD_data.Comment_Y.Length];
			Used_M = new bool[LD_data.Comment_M.Length];
			Used_D = new bool[LD_data.Comment_D.Length];
			Used_T = new bool[LD_data.Comment_T.Length];
			Used_C = new bool[LD_data.Comment_C.Length];
			Used_PC = new bool[LD_data.Comment_PC.Length];

			foreach (lien_parmeter mg in LD_data.Logic_param)
			{
				block_parm blk = mg.lien_parm.Last();

				// Modes at or below ST, the contacts, are skipped.
				if (blk.mode > clsItemList.Func.ST) //Contact関連は除外
				{
					string[] labels = { blk.label, blk.label2, blk.label3 };

					if (blk.mode == clsItemList.Func.FB)
					{
						//MOV命令の検索
						if (blk.command_No == "MOV")
						{
							// MOV marks blk.length consecutive D words starting at label2. D100
							// with length 2 marks D100 and D101. In MOV, FMOV and ZRST an empty
							// or bad argument, or a range past the array's end, stops only that
							// block's marks.
							try
							{
								for (int i = 0; i < blk.length; i++)
								{
									if (blk.label2.StartsWith("D"))
									{
										Used_D[Convert.ToInt16(blk.label2.Remove(0, 1)) + i] = true;
									}
								}
							}
							catch { }
						}
						//FMOV　範囲拡大
						else if (blk.command_No == "FMOV")
						{
							try
							{
								// FMOV marks as many D words from label2 as label3's number, e.g.
								// label2 "D10" and label3 "K5" mark D10 to D14.
								for (int i = 0; i < Convert.ToInt16(blk.label3.Remove(0, 1)); i++)
								{
									if (blk.label2.StartsWith("D"))
									{
										Used_D[Convert.ToInt16(blk.label2.Remove(0, 1)) + i] = true;
									}
								}
							}
							catch { }
						}
						else if (blk.command_No == "ZRST")
						{
							//Mで開始の際、設定個数をM付けしているため
							try
							{
								// ZRST takes the start device from label and a count from label2
								// after its first character, e.g. label M20 and label2 M5 mark M20
								// to M24; only M, D and Y starts are marked.
								if (blk.label.StartsWith("M"))
								{
									for (int i = 0; i < Convert.ToInt16(blk.label2.Remove(0, 1)); i++)
									{
										Used_M[Convert.ToInt16(blk.label.Remove(0, 1)) + i] = true;
									}
								}
								else if (blk.label.StartsWith("D"))
								{
									for (int i = 0; i < Convert.ToInt16(blk.label2.Remove(0, 1)); i++)
									{
										Used_D[Convert.ToInt16(blk.label.Remove(0, 1)) + i] = true;
									}
								}
								else if (blk.label.StartsWith("Y"))
								{
									for (int i = 0; i < Convert.ToInt16(blk.label2.Remove(0, 1)); i++)
									{
										Used_Y[Convert.ToInt16(blk.label.Remove(0, 1)) + i] = true;
									}
								}
							}
							catch { }
						}
						else
						{
							// Other FB commands mark each of the three labels by prefix; a label
							// such as "??" or an out-of-range number throws, and only that label
							// is skipped.
							foreach (string label in labels)
							{
								//比較時に？が入っている可能性があるので、判定で除外
								try
								{
									if (label.StartsWith("X"))
									{
										Used_X[Convert.ToInt16(label.Remove(0, 1))] = true;
									}
									else if (label.StartsWith("Y"))
									{
										Used_Y[Convert.ToInt16(label.Remove(0, 1))] = true;
									}
									else if (label.StartsWith("M"))
									{
										Used_M[Convert.ToInt16(label.Remove(0, 1))] = true;
									}
									else if (label.StartsWith("D"))
									{
										Used_D[Convert.ToInt16(label.Remove(0, 1))] = true;
										// A D label also marks the next blk.length - 1 words, e.g.
										// D50 with length 2 marks D50 and D51.
										for (int i = 1; i < blk.length; i++)
										{
											Used_D[Convert.ToInt16(label.Remove(0, 1)) + i] = true;
										}
									}
									else if (label.StartsWith("T"))
									{
										Used_T[Convert.ToInt16(label.Remove(0, 1))] = true;
									}
									else if (label.StartsWith("C"))
									{
										Used_C[Convert.ToInt16(label.Remove(0, 1))] = true;
									}
									else if (!label.StartsWith("SD"))
									{
										// SD is excluded first because it also starts with S; PC
										// strips two characters, so PC7 marks Used_PC[7].
										if (label.StartsWith("S")) { Used_S[Convert.ToInt16(label.Remove(0, 1))] = true; }
										else if (label.StartsWith("PC")) //PC以外の復号を行うと、共用体に被せている特殊処理が上書きされてしまう
										{
											Used_PC[Convert.ToInt16(label.Remove(0, 2))] = true;
										}
									}
								}
								catch { }
							}
						}
					}
					else
					{
						// Non-FB blocks above ST mark only their first label, by the same prefix
						// rules and with no length range.
						try
						{
							if (blk.label.StartsWith("X"))
							{
								Used_X[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (blk.label.StartsWith("Y"))
							{
								Used_Y[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (blk.label.StartsWith("M"))
							{
								Used_M[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (blk.label.StartsWith("D"))
							{
								Used_D[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (blk.label.StartsWith("T"))
							{
								Used_T[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (blk.label.StartsWith("C"))
							{
								Used_C[Convert.ToInt16(blk.label.Remove(0, 1))] = true;
							}
							else if (!blk.label.StartsWith("SD"))
							{
								if (blk.label.StartsWith("S")) { Used_S[Convert.ToInt16(blk.label.Remove(0, 1))] = true; }
								else if (blk.label.StartsWith("PC"))
								{
									Used_PC[Convert.ToInt16(blk.label.Remove(0, 2))] = true;
								}
							}
						}
						catch { }
					}
				}
			}

			// Writes the scan's elapsed time to the console.
			System.Console.WriteLine("スレッド処理時間 : " + (DateTime.Now - start).ToString());
		}
	}
}
