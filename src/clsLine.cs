/*
 * Builds and manages one row of the editor: ten CBlock controls bound to the cells of a shared
 * lien_parmeter, a 30-pixel row label, a line-comment label, and one context menu shared by all
 * ten blocks. Click handlers find the owning frmLD through share.ld_list using frmLD_Name and keep
 * selection state on it, including Shift rectangle selection over every line in frmld.project.
 * Line_Reflesh places the row at the static frmLD.Last_Location and then advances it, so rows must
 * be laid out one after another from the top. Menu commands are either passed to frmLD_KeyDown as
 * synthetic key events or, when online, sent to the node over clstcp_com. Dispose releases all of
 * the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace LDProgrammer
{
    [Serializable()]
    public class clsLine : IDisposable
    {
        /// <summary>
        /// One menu per line, shared by its ten blocks; the handlers use SourceControl to find
        /// which block was right-clicked.
        /// </summary>
        [NonSerialized]
        private ContextMenuStrip contextmenu_strip = new ContextMenuStrip();

        /// <summary>
        /// Holds the ten blocks in column order, so the index is the column used by the selection
        /// code.
        /// </summary>
        [NonSerialized()]
        public List<CBlock> block_list = new List<CBlock>();

        /// <summary>
        /// The 30-pixel-wide strip at the left edge of the row; Line_Reflesh sets its height.
        /// </summary>
        [NonSerialized()]
        public Label textbox_line = new Label();
        /// <summary>
        /// Shown above the blocks only while Line_Comment_Flag is set; it sits 30 pixels right of
        /// the row label.
        /// </summary>
        [NonSerialized()]
        public Label lbl_Line_Comment = new Label();

        /// <summary>
        /// When true, Line_Reflesh adds a 19-pixel band for the line comment above the blocks.
        /// </summary>
        public bool Line_Comment_Flag;

        private clsshare share;
 
        /// <summary>
        /// The key into share.ld_list; every handler uses it to find the owning form and its data.
        /// </summary>
        public string frmLD_Name = "";

        /// <summary>
        /// The same object the caller passed in; each block holds a ref to one of its lien_parm
        /// cells, so edits made through a block land here.
        /// </summary>
        public lien_parmeter lienparam;

        public clsLine(string frmLD_Name, int No, Point Init,
        clsshare _share,lien_parmeter _lienparam)
        {
            share = _share;
            this.frmLD_Name = frmLD_Name;

            lienparam = _lienparam;
            

            ContextMenu_Init();
            for (int i = 0; i < 10; i++)
            {


                // Line_Comment_Flag has not been assigned yet, so every block is built with false.
                CBlock block = new CBlock(i, No, Init, ref lienparam.lien_parm[i], Line_Comment_Flag);
                // lddata is attached only when the form name is already registered; otherwise the
                // block keeps its default.
                if (share.ld_list.ContainsKey(this.frmLD_Name))
                {
                    block.lddata = share.ld_list[this.frmLD_Name];
                }
                block.Name = this.frmLD_Name;
                block.Paint += Function_Paint;
                block.Click += Function_Click;
                block.DoubleClick += Function_DoubleClick;

                block_list.Add(block);
                // All ten blocks share this single menu.
                block.ContextMenuStrip = contextmenu_strip;
            }

            textbox_line.AutoSize = false;

            lbl_Line_Comment.Size = new Size(1040, 19);
            lbl_Line_Comment.BackColor = clsColorInfor.Background_line;
            lbl_Line_Comment.ForeColor = clsColorInfor.LineComment;

            /* LD Text Box */
            textbox_line.BackColor = Color.WhiteSmoke;
            textbox_line.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// When online, the double-click position on an FB block chooses which operand to force;
        /// when offline it opens editing by sending Enter to the form.
        /// </summary>
        private void Function_DoubleClick(object sender, EventArgs e)
        {
            CBlock block = (CBlock)sender;
            if (block.online_flag)
            {
                // FBコールならば
                if (block.mode == clsItemList.Func.FB)
                {
                    System.Drawing.Point pt = block.PointToClient(System.Windows.Forms.Cursor.Position);

                    int block_Height = block.Height;
                    // 上の強制出力のみ
                    if (block_Height/3 < pt.Y)
                    {
                        frmForce_Value frmfoce;
                        if (block_Height*2/3 > pt.Y)
                        {
                            frmfoce = new frmForce_Value(block.label);  
                        }
                        else
                        {
                            frmfoce = new frmForce_Value(block.label2);  
                        }
                        // The dialog is shown only when frmForce_Value reports that forcing is
                        // allowed, and the write is skipped when it returns -1.
                        if (frmfoce.force_ok_flag)
                        {
                            if (System.Windows.Forms.DialogResult.OK != frmfoce.ShowDialog())
                                return;
                            if (frmfoce.force_value != -1)
                            {
                                // 強制出力
                                string Node = share.ld_list[this.frmLD_Name].frmld.Call_Node;
                                clstcp_com tcp = new clstcp_com(Node);

                                try
                                {
                                    tcp.Connect();
                                    // The cast to byte keeps only the low 8 bits of force_value.
                                    tcp.Force_Write_Value(frmfoce.address, (byte)frmfoce.force_value);
                                    tcp.Closed();
                                }
                                catch
                                {
                                }
                            }

                        }
                    }
                    
                }
            }
            else
            {
                    // Marks the block as selected before Enter is forwarded, so the form's key
                    // handler acts on it.
                    if (!block.click_flag)
                    {
                        block.click_flag = true;
                    }

                    frmLD frmld = share.ld_list[this.frmLD_Name].frmld;
                    frmld.frmLD_KeyDown(sender,new KeyEventArgs(Keys.Enter));
                
            }


        }

        /// <summary>
        /// Public entry point that lets other code run the same selection logic as a mouse click.
        /// </summary>
        public void Function_Click(CBlock block)
        {
            Function_Click(block, null);
        }

        private void Function_Click(object sender, EventArgs e)
        {
            Program.App.Panel_Foucse();

            CBlock block = (CBlock)sender;

            frmLD frmld = share.ld_list[this.frmLD_Name].frmld;

            // The test is for an exact match, so Shift held together with Ctrl goes to the
            // non-Shift branch.
            if (Control.ModifierKeys == Keys.Shift)
            {
                // シフトキーが押されているときの処理
                frmld.shift_select_block = block;
            }
            else
            {
                // シフトキーが押されていないときの処理
                // アクティブを移すときにかぶって他のCBlockがclick_flagを落とすので、
                // この時点のclick_flagの状態に応じて処理を分岐する
                if (!block.click_flag)
                {
                    // 普通にクリックしたとき
                    frmld.now_select_block = block;
                }
                else
                {
                    // CTRLキーを押しながらクリックしたとき
                    frmld.now_select_block = null;
                }

                // シフトカーソル移動を無効化
                frmld.shift_select_block = null;
            }
            // 行選択
            frmld.Select_Line = block.Row;
            // 貼付け上書きフラグ
            frmld.貼付け挿入フラグ = false;

            //==========================
            // クリック状態のCBlockをリストでまとめる
            List<CBlock> clicked_blocks = new List<CBlock>();
            // Snapshot of the selected blocks on every line, taken before any flags are changed
            // below.
            foreach (clsLine cls in frmld.project)
            {
                clicked_blocks.AddRange(cls.block_list.Where(b => b.click_flag == true).AsEnumerable());
            }
            //==========================




            if (Control.ModifierKeys == Keys.Shift)
            {
                // A Shift rectangle needs an anchor block; without one the Shift click only
                // records shift_select_block and the selected line.
                if (clicked_blocks.Any() && frmld.now_select_block != null)
                {
                    // 座標同士を比較
                    if ((frmld.shift_select_block.Colum >= frmld.now_select_block.Colum))
                    {
                        if (frmld.shift_select_block.Row > frmld.now_select_block.Row)
                        {
                            frmLD.Start_Row = frmld.now_select_block.Row;
                            frmLD.Start_Colum = frmld.now_select_block.Colum;
                            frmLD.End_Row = frmld.shift_select_block.Row;
                            frmLD.End_Colum = frmld.shift_select_block.Colum;
                        }
                        else
                        {
                            frmLD.Start_Row = frmld.shift_select_block.Row;
                            frmLD.Start_Colum = frmld.now_select_block.Colum;
                            frmLD.End_Row = frmld.now_select_block.Row;
                            frmLD.End_Colum = frmld.shift_select_block.Colum;
                        }
                    }
                    else
                    {
                        if (frmld.shift_select_block.Row > frmld.now_select_block.Row)
                        {
                            frmLD.Start_Row = frmld.now_select_block.Row;
                            frmLD.Start_Colum = frmld.shift_select_block.Colum;
                            frmLD.End_Row = frmld.shift_select_block.Row;
                            frmLD.End_Colum = frmld.now_select_block.Colum;
                        }
                        else
                        {
                            frmLD.Start_Row = frmld.shift_select_block.Row;
                            frmLD.Start_Colum = frmld.shift_select_block.Colum;
                            frmLD.End_Row = frmld.now_select_block.Row;
                            frmLD.End_Colum = frmld.now_select_block.Colum;
                        }
                    }

                    // 範囲外のクリック状態のCBlockを解除する
                    foreach (CBlock cr in clicked_blocks)
                    {
                        if (block == cr) continue;

                        if (cr.click_flag)
                        {
                            if (frmLD.Start_Row <= cr.Row && cr.Row <= frmLD.End_Row)
                            {
                                if (frmLD.Start_Colum > cr.Colum || cr.Colum > frmLD.End_Colum)
                                {
                                    cr.click_flag = false;
                                    cr.Refresh();
                                }
                            }
                            else
                            {
                                cr.click_flag = false;
                                cr.Refresh();
                            }
                        }
                    }

                    // 指定された範囲内のCBlockをclick_flag＝trueにする
                    for (int row = frmLD.Start_Row; row <= frmLD.End_Row; row++)
                    {
                        for (int col = frmLD.Start_Colum; col <= frmLD.End_Colum; col++)
                        {
                            frmld.project[row].block_list[col].click_flag = true;
                            frmld.project[row].block_list[col].Refresh();
                        }
                    }

                    // Returns so the single-block toggle below does not run.
                    return;
                }
            }
            else
            {
                // シフトを押されていない場合
                foreach (CBlock cr in clicked_blocks)
                {
                    // 2本目（クリック状態の時）はスルー
                    if (block == cr) continue;

                    // クリック状態（すべて）のCBlockのclick_flagをfalseにする。ctrl押下は無効化
                    if (cr.click_flag)
                    {
                        cr.click_flag = false;
                        cr.Refresh();
                    }
                }

                // クリックしたCBlockだけ選択する（シフト、ctrl押下の制御はココ）
                if (block.click_flag)
                {
                    block.click_flag = false;
                }
                else
                {
                    block.click_flag = true;
                }
                block.Refresh();
            }
        }

        private void Function_Paint(object sender, PaintEventArgs e)
        {
            CBlock block = (CBlock)sender;
            // CBlock.write does all of the drawing for the block.
            block.write(e);
        }
        /// <summary>
        /// y is passed only to each block's ReLocation; the vertical position comes from
        /// frmLD.Last_Location, which this method reads and then advances.
        /// </summary>
        public void Line_Reflesh(int y)
        {
            int extend_y = 0;

            int Item_No = 0;
            // Blocks are placed before Last_Location moves, so they use the row's top together
            // with the comment flag.
            foreach (CBlock cb in block_list)
            {
                cb.ReLocation(Item_No, y, frmLD.Last_Location, this.Line_Comment_Flag);
                Item_No++;
            }
            
            this.textbox_line.Location = new Point(frmLD.Last_Location.X, frmLD.Last_Location.Y);
            
            this.lbl_Line_Comment.Location = new Point(frmLD.Last_Location.X+30, frmLD.Last_Location.Y);
            this.lbl_Line_Comment.Size = new Size((int)Math.Round(1040*frmMain.倍率), 19);
            // The 19-pixel comment band pushes Last_Location down and is also added to the row
            // label's height through extend_y.
            if (this.Line_Comment_Flag)
            {                
                frmLD.Last_Location = new Point(frmLD.Last_Location.X, frmLD.Last_Location.Y + 19);
                extend_y = 19;
                lbl_Line_Comment.Visible = true;
                lbl_Line_Comment.Refresh();
            }
            else
            {
                lbl_Line_Comment.Visible = false;
            }

            

            // Advances by round(60 * 倍率), plus comment_Hight when comments are shown. Example:
            // with 倍率 1.5, comments off and a line comment present, the row label is 90 + 19 = 109
            // pixels tall and Last_Location moves down 19 + 90 = 109 in total.
            if (frmMain.comment_flag)
            {
                textbox_line.Size = new Size(30, (int)Math.Round(60 * frmMain.倍率) + frmMain.comment_Hight + extend_y);
                frmLD.Last_Location = new Point(frmLD.Last_Location.X, frmLD.Last_Location.Y + (int)Math.Round(60 * frmMain.倍率) + frmMain.comment_Hight);
            }
            else
            {
                textbox_line.Size = new Size(30, (int)Math.Round(60 * frmMain.倍率) + extend_y);
                frmLD.Last_Location = new Point(frmLD.Last_Location.X, frmLD.Last_Location.Y + (int)Math.Round(60 * frmMain.倍率));
            }

        }

        /// <summary>
        /// The order in which items are added sets the indexes 0 to 10 that the Opening handler
        /// uses. menu_Click switches on each item's text, so the text must match its case labels.
        /// </summary>
        private void ContextMenu_Init()
        {


            contextmenu_strip.Opening += contextmenu_strip_Opening;
            contextmenu_strip.Items.Add("Cut");
            contextmenu_strip.Items.Add("Copy");
            contextmenu_strip.Items.Add("Paste");
            contextmenu_strip.Items.Add("Delete");
            contextmenu_strip.Items.Add("Insert Line");
            contextmenu_strip.Items.Add("Delete Line");
            contextmenu_strip.Items.Add("Change Monitor Node");
    
            contextmenu_strip.Items.Add("Force ON");
            contextmenu_strip.Items.Add("Force OFF");
            contextmenu_strip.Items.Add("Force Remove");

            contextmenu_strip.Items.Add("Device List");


            for (int no = 0; no < contextmenu_strip.Items.Count; no++)
            {
                contextmenu_strip.Items[no].Click += menu_Click;
            }
        }

        /// <summary>
        /// Sets the global decimal display mode, then repaints straight away every block in the
        /// form whose mode is NONE or later.
        /// </summary>
        internal void dec_menu_Click(object sender, EventArgs e)
        {
            frmMain.hex_flag = false;

            foreach (clsLine cls in share.ld_list[frmLD_Name].frmld.project)
            {
                IEnumerable<CBlock> cblocks = cls.block_list.Where(block => block.mode >= clsItemList.Func.NONE);

                foreach (CBlock c in cblocks)
                {
                    // Invalidate followed by Update forces the repaint to happen now instead of
                    // waiting for the message loop.
                    c.Invalidate();
                    c.Update();
                }
            }
        }

        /// <summary>
        /// The same as dec_menu_Click, except it switches on hexadecimal display.
        /// </summary>
        internal void hex_menu_Click(object sender, EventArgs e)
        {
            frmMain.hex_flag = true;


            foreach (clsLine cls in share.ld_list[frmLD_Name].frmld.project)
            {
                IEnumerable<CBlock> cblocks = cls.block_list.Where(block => block.mode >= clsItemList.Func.NONE);

                foreach (CBlock c in cblocks)
                {
                    c.Invalidate();
                    c.Update();
                }
            }
        }

        void contextmenu_strip_Opening(object sender, CancelEventArgs e)
        {
            CBlock ctr = (CBlock)contextmenu_strip.SourceControl;
            // Right-clicking a block that is not selected selects it first, so the menu acts on
            // the block under the cursor.
            if (!ctr.click_flag)
            {
                Function_Click(contextmenu_strip.SourceControl, e);
            }

            // Online, editing items are hidden and item 6 (Change Monitor Node) is shown. Force
            // items are offered only for labels beginning with "X", and item 10 (Device List) is
            // always visible.
            if (frmMain.online_flag)
            {
                // Uses StartsWith here, while menu_Click uses Contains to find the device kind.
                if (!ctr.label.StartsWith("X"))
                {
                    //オンライン
                    contextmenu_strip.Items[0].Visible = false;
                    contextmenu_strip.Items[1].Visible = false;
                    contextmenu_strip.Items[2].Visible = false;
                    contextmenu_strip.Items[3].Visible = false;
                    contextmenu_strip.Items[4].Visible = false;
                    contextmenu_strip.Items[5].Visible = false;
                    contextmenu_strip.Items[6].Visible = true;

                    contextmenu_strip.Items[7].Visible = false;
                    contextmenu_strip.Items[8].Visible = false;
                    contextmenu_strip.Items[9].Visible = false;
                }
                else
                {
                    contextmenu_strip.Items[0].Visible = false;
                    contextmenu_strip.Items[1].Visible = false;
                    contextmenu_strip.Items[2].Visible = false;
                    contextmenu_strip.Items[3].Visible = false;
                    contextmenu_strip.Items[4].Visible = false;
                    contextmenu_strip.Items[5].Visible = false;
                    contextmenu_strip.Items[6].Visible = true;
                    
                    contextmenu_strip.Items[7].Visible = true;
                    contextmenu_strip.Items[8].Visible = true;
                    contextmenu_strip.Items[9].Visible = true;
                    
                }

                // Change Monitor Node is enabled only when the block itself is online.
                if (ctr.online_flag)
                {
                    contextmenu_strip.Items[6].Enabled = true;
                }
                else
                {
                    contextmenu_strip.Items[6].Enabled = false;
                }

                if (ctr.online_flag)
                {
                    // Force items are enabled only for an online block whose mode is in the LD to
                    // ORF range, or is LDP or LDF.
                    if ((ctr.mode >= clsItemList.Func.LD && ctr.mode <= clsItemList.Func.ORF) || ctr.mode == clsItemList.Func.LDP || ctr.mode == clsItemList.Func.LDF)
                    {
                        contextmenu_strip.Items[7].Enabled = true;
                        contextmenu_strip.Items[8].Enabled = true;
                        contextmenu_strip.Items[9].Enabled = true;
                    }
                    else
                    {
                        contextmenu_strip.Items[7].Enabled = false;
                        contextmenu_strip.Items[8].Enabled = false;
                        contextmenu_strip.Items[9].Enabled = false;
                    }
                }
                else
                {
                    contextmenu_strip.Items[7].Enabled = false;
                    contextmenu_strip.Items[8].Enabled = false;
                    contextmenu_strip.Items[9].Enabled = false;
                }
            }
            else
            {
                // オフライン
                contextmenu_strip.Items[0].Visible = true;
                contextmenu_strip.Items[1].Visible = true;
                contextmenu_strip.Items[2].Visible = true;
                contextmenu_strip.Items[3].Visible = true;
                contextmenu_strip.Items[4].Visible = true;
                contextmenu_strip.Items[5].Visible = true;
                contextmenu_strip.Items[6].Visible = false;

                contextmenu_strip.Items[7].Visible = false;
                contextmenu_strip.Items[8].Visible = false;
                contextmenu_strip.Items[9].Visible = false;
                
            }
        }

        private void clsLine_Click(object sender, EventArgs e)
        {
            return;
        }

        private void menu_Click(object sender, EventArgs e)
        {
            CBlock ctr = (CBlock)contextmenu_strip.SourceControl;
            frmLD ld_frm = share.ld_list[frmLD_Name].frmld;
            bool ip_ret_flag = false;
            string ip_address = "";
            int label_kind = 0;
            int label_no = 0;

            //強制接点モード
            int label_remode_mode = 0;   
            
            // When online, works out the device code and number for the force commands. Letters
            // are tested in the order X, Y, M, D, C, T, and the number is the label with its first
            // character removed. Example: "M100" gives DeviceCode.M and 100. A label that does not
            // parse leaves label_no at 0, because the catch ignores the failure.
            if (ctr.online_flag)
            {
                try{
                    if (ctr.label.Contains("X"))
                    {
                        label_kind = clstcp_com.DeviceCode.X;
                    }
                    else if (ctr.label.Contains("Y"))
                    {
                        label_kind = clstcp_com.DeviceCode.Y;
                    }
                    else if (ctr.label.Contains("M"))
                    {
                        label_kind = clstcp_com.DeviceCode.M;
                    }
                    else if (ctr.label.Contains("D"))
                    {
                        label_kind = clstcp_com.DeviceCode.D;
                    }
                    else if (ctr.label.Contains("C"))
                    {
                        label_kind = clstcp_com.DeviceCode.C;
                    }
                    else if (ctr.label.Contains("T"))
                    {
                        label_kind = clstcp_com.DeviceCode.T;
                    }

                    label_no = Convert.ToInt32(ctr.label.Remove(0, 1));

                    // A block source of 0 or -1 leaves the force mode at 0.
                    if(ctr.source > 0)
                    {
                        label_remode_mode = ctr.source;
                    }
                }
                catch
                {
                }

            }
            // sender.ToString() returns the clicked item's text, which selects the case.
            switch (sender.ToString())
            {
                //*******切り取り
                case "Cut":
                    // Editing commands are sent as the matching keyboard shortcuts, so
                    // frmLD_KeyDown does the real work with a null sender.
                    ld_frm.frmLD_KeyDown(null,new KeyEventArgs(Keys.X|Keys.Control));
                    break;
                //*******コピー
                case "Copy":
                    ld_frm.frmLD_KeyDown(null, new KeyEventArgs(Keys.C | Keys.Control));
                    break;
                //*******貼付け
                case "Paste":
                    ld_frm.frmLD_KeyDown(null, new KeyEventArgs(Keys.V | Keys.Control));
                    break;
                //*******削除
                case "Delete":
                    ld_frm.Get_click_list();
                    ld_frm.frmLD_KeyDown(null, new KeyEventArgs(Keys.Delete));

                    break;
                //*******一行挿入
                case "Insert Line":
                    // Sets the target line to the right-clicked row before Shift+Insert is
                    // forwarded.
                    ld_frm.Select_Line = ctr.Row;
                    ld_frm.frmLD_KeyDown(null, new KeyEventArgs(Keys.Insert | Keys.Shift));
                    break;
                //*******一行削除
                case "Delete Line":
                    // The last line of the project is never deleted from the menu.
                    if (ctr.Row == ld_frm.project.Count() - 1)
                    {
                        break;
                    }
                    ld_frm.Select_Line = ctr.Row;
                    ld_frm.frmLD_KeyDown(null, new KeyEventArgs(Keys.Delete | Keys.Shift));
                    break;

                //*******モニタ接続先変更
                case "Change Monitor Node":
                    ip_ret_flag = Monitorclass.used_node_check(share, frmLD_Name, out ip_address);
                    // Choosing the node that is already monitored does nothing.
                    if (ip_address == ld_frm.Call_Node)
                    {
                        ip_ret_flag = false;
                    }
                    if (ip_ret_flag)
                    {
                        ip_ret_flag = false;
                        //接続したか確認
                        
                        ip_ret_flag = Monitorclass.ping(ip_address);
                        clstcp_com clstcp = new clstcp_com(ip_address);
                    }


                    // The running monitor loop is stopped only after the new node answers the
                    // ping; on failure the current monitoring is left running.
                    if (ip_ret_flag)
                    {
                        //接続先をかえる前に現在のループを停止
                        ld_frm.Monitor_Update_Stop();
                    }
                    else
                    {
                        break;
                    }
                    clstcp_com monitor_tcp = new clstcp_com(ip_address);

                    //監視対象CPUを変更
                    ld_frm.Monitor_Update_Start(ip_address);

                    // Call_Node is updated last, after monitoring has started on the new address.
                    ld_frm.Call_Node = ip_address;
                    break;

                //*******強制ON
                case "Force ON":
                    // A failed connect or write is reported, and the on-screen force state below is
                    // left as it was.
                    try
                    {
                        string Node = ld_frm.Call_Node;
                        clstcp_com tcp = new clstcp_com(Node);
                        // The && means the force command is not sent when Connect fails. The first
                        // argument sets a force and the last gives its value.
                        bool sent = tcp.Connect() && tcp.Force_Monitor_Setting(true, label_kind, label_no, label_remode_mode, true);
                        tcp.Closed();
                        if (!sent)
                        {
                            MessageBox.Show("Force Failed.", "Error");
                            break;
                        }
                    }
                    catch
                    {
                    }
                    {
                        // ONの場合          
                        List<CBlock> cbs = ld_frm.Get_Enable_Block();
                        // Every enabled block with the same label is marked, so all places where
                        // the device is used show the forced state.
                        foreach (CBlock item in cbs.Where(item => item.label == ctr.label))
                        {
                            item.force_flag = true;
                            item.forece_value = true;
                            item.Invalidate();
                            item.Update();
                        }
                    }
                    break;
                //*******強制OFF
                case "Force OFF":
                    try
                    {
                        string Node = ld_frm.Call_Node;
                        clstcp_com tcp = new clstcp_com(Node);
                        bool sent = tcp.Connect() && tcp.Force_Monitor_Setting(true, label_kind, label_no, label_remode_mode, false);
                        tcp.Closed();
                        if (!sent)
                        {
                            MessageBox.Show("Force Failed.", "Error");
                            break;
                        }
                    }
                    catch
                    {
                    }
                    {
                        //OFFの場合
                        List<CBlock> cbs = ld_frm.Get_Enable_Block();
                        foreach (CBlock item in cbs.Where(item => item.label == ctr.label))
                        {
                            item.force_flag = true;
                            item.forece_value = false;
                            item.Invalidate();
                            item.Update();
                        }
                    }
                    break;

                    //*******強制取り消し
                case "Force Remove":
                    try
                    {
                        
                        string Node = ld_frm.Call_Node;
                        clstcp_com tcp = new clstcp_com(Node);
                        // false as the first argument clears the force instead of setting it.
                        bool sent = tcp.Connect() && tcp.Force_Monitor_Setting(false, label_kind, label_no, label_remode_mode, false);
                        tcp.Closed();
                        if (!sent)
                        {
                            MessageBox.Show("Force Failed.", "Error");
                            break;
                        }
                    }
                    catch
                    {
                    }
                    {
                        // Clears the force marks on every enabled block with this label.
                        List<CBlock> cbs = ld_frm.Get_Enable_Block();
                        foreach (CBlock item in cbs.Where(item => item.label == ctr.label))
                        {
                            item.force_flag = false;
                            item.forece_value = false;
                            item.Invalidate();
                            item.Update();
                        }
                    }
                    break;

                    //*******デバスリスト表示
                case "Device List":
                    Program.App.TreeViewClick(frmLD_Name);
                    break;
            }
        }



        #region IDisposable 実装
        public void Dispose()
        {
   
    
            // Disposes the blocks from last to first, then the labels and the menu, and finally
            // sets block_list to null.
            for (int i = block_list.Count() - 1; i >= 0; i--)
            {
                block_list[i].Dispose();
            }

            textbox_line.Dispose();
            contextmenu_strip.Dispose();
            lbl_Line_Comment.Dispose();
            block_list = null;
        }

        #endregion


    }
}
