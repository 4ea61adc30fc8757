/*
 * Turns a saved binary ladder program into the grid of rungs that clsLDData holds. read splits the
 * file into a 32-byte header, which gives the program name, and a body. Binary_to_Nemonic decodes
 * the body into a list of mnemonics and consumes it from the front, placing each instruction as a
 * block_parm in rows of columns 0 to 9, with outputs kept in column 9. Vertical wires are drawn by
 * setting Up_flag and Down_flag on cells, while lists of points act as stacks that remember where
 * MPS branches and loaded blocks began, so MRD, ORB and ANB can draw back to them. Each END_LINE
 * moves the finished rung's rows into LD.Logic_param and resets the per-rung state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// Keeps no fields, so one instance can convert any number of files; Dispose has nothing to
    /// release and exists so the class fits a using block.
    /// </summary>
    class clsNemonictoLD : IDisposable
    {
        public void Dispose()
        {
        }










        /// <summary>
        /// Lays out the decoded instructions of body into LD.Logic_param. The cursor current names
        /// the column (X) and row (Y) where the next block goes. Rows of the rung being built are
        /// collected first and only reach LD at END_LINE, and a final END row is added after the
        /// loop.
        /// </summary>
        public void Binary_to_Nemonic(byte[] body,ref clsLDData LD)
        {
            /*--------------------------------------------------------変数宣言ここから-------------------------------------------------------------------------*/

            List<clsNemoniccs> Nemonics_temp = new List<clsNemoniccs>();    //ラダーロジック用のニーモニック群
            // Stack of branch points pushed by MPS; MRD reads the top and MPP pops it. Unlike the
            // other lists it is not reset at END_LINE.
            List<Point> MPS_list_temp = new List<Point>();                  //MPS命令用
            // Collects one text line per decoded instruction for the message box below.
            string msg = "";


            // Fills Nemonics_temp with the instructions in program order; everything below depends
            // on that order.
            CConvertBinary.BinaryToNemonics(body,ref Nemonics_temp);

            //デバッグ用
            
            foreach(clsNemoniccs f in Nemonics_temp)
            {
                // The AND/OR prefixes show whether an instruction extends the current line in
                // series or in parallel.
                if(f.AND_Flag)
                {
                    msg += "AND ";
                }
                if(f.OR_Flag)
                {
                    msg += "OR ";
                }
                msg += f.Function + " " + f.Argument1 + " " + f.Argument2 + "\r\n";
            }
            // Blocks until the user closes the box listing every decoded instruction, so layout
            // starts only afterwards.
            MessageBox.Show(msg);

            // Rows of the current rung; row indices in every point below refer to this list.
            List<lien_parmeter> lien_param_temp = new List<lien_parmeter>();//ラダーロジックのパラメータ群  
            // True until the rung's first load instruction has been placed inline; an LBL leaves
            // it true so the following load is also placed inline.
            bool init_func = true;                                          //行の最初がAND,ORかどうか
            // While true, the next placed instruction first appends a row, which creates each
            // rung's first row.
            bool MPS_start = true;                                          //分岐の戻り先
            Point current = new Point();                                    //configureファイル内の何行、何列かを指す       
            // Start points of blocks opened by later loads; ANB pops them and ORB draws a second
            // vertical wire at the column of the last one.
            List<Point> cluster_addr_list = new List<Point>();              //ANB用
            // Start points of loaded blocks; ORB pops back to the one above the current row to
            // find where the parallel block rejoins.
            List<Point> AND_addr_list = new List<Point>();                  //ANDが行ごとどの列にいたかを管理
            // One counter per open series block, counting the parallel loads opened inside it, so
            // ANB knows how many points to pop.
            List<int> and_pos_count_list = new List<int>();                 //ANB用
            // Set after an LBL, so a parallel branch with no open block starts at column 1 instead
            // of 0, leaving the label's column alone.
            bool cluster_flag = false;                                      //ANB用
                

            while (Nemonics_temp.Count > 0)
            {
                clsNemoniccs nmc = Nemonics_temp.First();
                // END_LINE closes a rung: its rows are appended to LD and all rung state returns
                // to the start, with the cursor at column 0, row 0.
                if(nmc.Function == "END_LINE")
                {
                    
                    current = new Point(0,0);               //再出発
                    LD.Logic_param.AddRange(lien_param_temp);   //配列を交換
                    lien_param_temp = new List<lien_parmeter>();//初期化
                    cluster_addr_list = new List<Point>();  //初期化
                    AND_addr_list = new List<Point>();      //初期化
                    MPS_start = true;
                    init_func = true;
                    Nemonics_temp.RemoveAt(0);
                    and_pos_count_list.Clear();
                    continue;
                }
                //ここからEN命令と同等の処理---------------
                if (nmc.Function == "END")
                {
                    // END stops layout even if instructions remain; the END row is still added
                    // after the loop.
                    Nemonics_temp.RemoveAt(0);
                    break;
                }
                //ここから分岐命令
                if (nmc.Function == "MPS")//地点を記録
                {
                    Nemonics_temp.RemoveAt(0);
                    // Saving the cursor lets MRD start a branch from this exact column and row.
                    MPS_list_temp.Add(current);
                }
                else if (nmc.Function == "MRD")
                {
                    Nemonics_temp.RemoveAt(0);
                    // The branch column is the top of the MPS stack; the rung continues from there
                    // on a lower row.
                    Point branch_point = MPS_list_temp.Last();
                    int free_row = 0;
                    // Searches below the current row for one whose cells from the branch column
                    // through column 9 are all ST, meaning empty wire. free_row stays 0 when none is
                    // found. Row 0 can never be chosen because the search starts at current.Y + 1.
                    for (int i = current.Y + 1; i < lien_param_temp.Count(); i++)//空白行を探索
                    {
                        if (free_row != 0) { break; }
                        for (int k = branch_point.X; k <= 9; k++)
                        {
                            if (lien_param_temp[i].lien_parm[k].mode != clsItemList.Func.ST) { break; }
                            else if (k == 9) { free_row = i; }
                        }
                    }
                    // With no free row, a new one is added at the bottom and the cursor moves to
                    // the branch column on it.
                    if (free_row == 0)//空白行が見つからないなら行を新設
                    {
                        lien_param_temp.Add(new lien_parmeter());
                        current = new Point(branch_point.X, lien_param_temp.Count - 1);
                    }
                    else
                    {
                        current = new Point(branch_point.X, free_row);
                    }
                    // Draws the vertical wire in the column just left of the branch, from the
                    // branch row down to the new row: the top row gets Down only, the bottom row
                    // Up only, rows between both. Example: branch on row 0, new row 2 gives row 0
                    // Down, row 1 Up and Down, row 2 Up.
                    Point backup = MPS_list_temp.Last();
                    for (int ko = backup.Y; ko <= current.Y; ko++)
                    {
                        if (ko == MPS_list_temp.Last().Y)
                        {
                            lien_param_temp[ko].lien_parm[(current.X) - 1].Down_flag = true;
                        }
                        else if (ko == current.Y)
                        {
                            lien_param_temp[ko].lien_parm[(current.X) - 1].Up_flag = true;
                        }
                        else
                        {
                            lien_param_temp[ko].lien_parm[(current.X) - 1].Up_flag = true;
                            lien_param_temp[ko].lien_parm[(current.X) - 1].Down_flag = true;
                        }
                    }
                    // Stops the next ordinary instruction from opening another row, since the
                    // branch row is already chosen.
                    MPS_start = false;                                                                  //分岐した命令に続いて接点を記録する旨のフラグ
                }
                else if (nmc.Function == "MPP")
                {
                    Nemonics_temp.RemoveAt(0);
                    // Ends the branch context by dropping the top saved point; the cursor is not
                    // moved.
                    MPS_list_temp.RemoveAt(MPS_list_temp.Count() - 1);
                }
                else
                {
                    // Only the first instruction of a rung (or of a branch not yet started) opens
                    // a new row here.
                    if(MPS_start)
                    {
                        lien_param_temp.Add(new lien_parmeter());
                        MPS_start = false;
                    }
                    // Every placed instruction is stored as a cell copying its function, both
                    // arguments, source bits, lengths and sub-command.
                    block_parm cell = new block_parm()
                    {
                        mode = clsItemList.Get_Command_Mode(nmc.Function),
                        command_No = nmc.Function,
                        label = nmc.Argument1,
                        label2 = nmc.Argument2,
                        source = nmc.Source_bit[0],
                        source2 = nmc.Source_bit[1],
                        length = nmc.Length[0],
                        length2 = nmc.Length[1],
                        sub_cmd = nmc.sub_cmd
                    };
                    // Closes a series block by popping its own start point plus one per parallel
                    // load counted in it. Example: a counter of 2 pops 3 points from
                    // cluster_addr_list.
                    if (nmc.Function == "ANB")
                    {
                        for (int ko =0;ko <= and_pos_count_list.Last(); ko++)//ANBで分かれた配線のリストから削除
                        {
                            cluster_addr_list.RemoveAt(cluster_addr_list.Count - 1);
                        }
                        and_pos_count_list.RemoveAt(and_pos_count_list.Count - 1);
                    }
                    else if (nmc.Function == "ORB")
                    {
                        // Pops the start points at or below the current row, so the last entry is
                        // the start of the block above that this ORB joins in parallel.
                        while (true)
                        {
                            if (AND_addr_list.Last().Y < current.Y) { break; }
                            AND_addr_list.RemoveAt(AND_addr_list.Count - 1);
                        }
                        bool cluster_vd = false;
                        // cluster_vd is true when the lower branch reaches past the start column
                        // of the upper block; the joining wire is then drawn at the cursor's
                        // column instead of the start column.
                        if (current.X > AND_addr_list.Last().X) { cluster_vd = true; }
                        // As in MRD, the first row gets only Down and later rows get Up and Down,
                        // so the wire is continuous. Example: rows 1 to 3 give row 1 Down, row 2
                        // Up and Down, and row 3 gets Up below.
                        int staircase = 0;
                        for (int i = AND_addr_list.Last().Y; i < (current.Y); i++)
                        {
                            if (cluster_vd == true)
                            {
                                lien_param_temp[i].lien_parm[current.X - 1].Down_flag = true;
                                if (staircase != 0) { lien_param_temp[i].lien_parm[(current.X) - 1].Up_flag = true; }
                            }
                            else
                            {
                                lien_param_temp[i].lien_parm[(AND_addr_list.Last().X) - 1].Down_flag = true;
                                if (staircase != 0) { lien_param_temp[i].lien_parm[(AND_addr_list.Last().X) - 1].Up_flag = true; }
                            }
                            staircase += 1;
                        }

                        // The bottom end of the joining wire gets Up, closing the vertical line on
                        // the current row.
                        if (cluster_vd == true)
                        {
                            lien_param_temp[current.Y].lien_parm[current.X - 1].Up_flag = true;
                            for (int i = (current.X - 1); i >= 0; i--)
                            {
                                if (lien_param_temp[AND_addr_list.Last().Y].lien_parm[i].mode != clsItemList.Func.ST) { break; }
                                lien_param_temp[AND_addr_list.Last().Y].lien_parm[i].mode = clsItemList.Func.ST;
                            }
                        }
                        else
                        {

                            lien_param_temp[current.Y].lien_parm[(AND_addr_list.Last().X) - 1].Up_flag = true;
                            for (int i = current.X; i < (AND_addr_list.Last().X); i++) { if (lien_param_temp[current.Y].lien_parm[i].mode == clsItemList.Func.ST) { lien_param_temp[current.Y].lien_parm[i].mode = clsItemList.Func.ST; } }
                        }
                        // When an enclosing block does not start at column 0, a matching vertical
                        // wire is also drawn at that block's start column, joining the left side
                        // of the parallel rows.
                        if (cluster_addr_list.Any())
                        {
                            if (cluster_addr_list.Last().X != 0)
                            {
                                for (int i = AND_addr_list.Last().Y; i < (current.Y); i++)
                                {
                                    if (cluster_vd == true)
                                    {
                                        lien_param_temp[i].lien_parm[(cluster_addr_list.Last().X) - 1].Down_flag = true;
                                    }
                                    else
                                    {
                                        lien_param_temp[i].lien_parm[(cluster_addr_list.Last().X) - 1].Down_flag = true;
                                    }
                                }
                                if (cluster_vd == true)
                                {
                                    lien_param_temp[current.Y].lien_parm[(cluster_addr_list.Last().X) - 1].Up_flag = true;
                                }
                                else
                                {
                                    lien_param_temp[current.Y].lien_parm[(cluster_addr_list.Last().X) - 1].Up_flag = true;
                                }
                            }
                        }
                        // After the join, placing resumes on the upper block's row: at the
                        // cursor's column if the lower branch was longer, otherwise at the upper
                        // block's start point.
                        if (cluster_vd == true) { current = new Point(current.X, AND_addr_list.Last().Y); }
                        else
                        {
                            current = AND_addr_list.Last();
                        }
                    }
                    else if (nmc.Out_flag)
                    {
                        // Outputs always sit in column 9; any gap left from the cursor up to
                        // column 8 is filled with ST cells so the line reaches the output.
                        if (current.X != 9)
                        {
                            for (int i = current.X; i < 9; i++)
                            {
                                block_parm wire = new block_parm();
                                wire.mode = clsItemList.Func.ST;
                                lien_param_temp[current.Y].lien_parm[i] = wire;
                            }
                            current = new Point(9, current.Y);
                        }
                        // An occupied output column means a stacked output, placed on the next
                        // row, which is added if the grid ends here.
                        if (lien_param_temp[current.Y].lien_parm[9].command_No != "")
                        {
                            current = new Point(9, current.Y + 1);
                            if (lien_param_temp.Count <= current.Y)
                            {
                                lien_param_temp.Add(new lien_parmeter());
                            }
                        }
                        lien_param_temp[current.Y].lien_parm[current.X] = cell;

                        // Looks at the instruction after this one to tell whether several outputs
                        // hang from the same line.
                        clsNemoniccs next_Nemonics = null;
                        if (Nemonics_temp.Count > 1) { next_Nemonics = Nemonics_temp[1]; }
                        // On row 0 there is no row above to join; a following output only needs a
                        // Down link at column 8 toward the next row.
                        if (current.Y == 0)
                        {
                            if (next_Nemonics != null && next_Nemonics.Out_flag == true)
                            {
                                lien_param_temp[current.Y].lien_parm[current.X - 1].Down_flag = true;
                            }
                        }
                        else
                        {
                            // An output below a Down link at column 8 joins it with Up, so stacked
                            // outputs form one vertical wire.
                            if (lien_param_temp[current.Y - 1].lien_parm[8].Down_flag == true) { lien_param_temp[current.Y].lien_parm[current.X - 1].Up_flag = true; }
                            if (next_Nemonics != null && next_Nemonics.Out_flag == true)
                            {
                                lien_param_temp[current.Y].lien_parm[current.X - 1].Down_flag = true;
                            }
                        }
                        // A row is added ahead of time so the next output's row exists when it is
                        // placed.
                        if (next_Nemonics != null)
                        {
                            if (next_Nemonics.Out_flag == true)
                            {
                                if (current.Y == lien_param_temp.Count - 1) { lien_param_temp.Add(new lien_parmeter()); }
                            }
                        }
                    }
                    else if (nmc.AND_Flag == false && nmc.OR_Flag == false)
                    {
                        // The first load of a rung is placed inline at the cursor, then the cursor
                        // moves one column right.
                        if (init_func)//ファンクションが入った後の命令最初一回だけ起動
                        {
                            lien_param_temp[current.Y].lien_parm[current.X] = cell;
                            if (nmc.Function != "LBL")
                            {
                                AND_addr_list.Add(current);
                                init_func = false;
                                if (current.X == 0) { cluster_flag = false; }
                            }
                            else { cluster_flag = true; }
                            current = new Point((current.X) + 1, current.Y);
                        }
                        else
                        {
                            // Decides how this load's block will be combined by scanning forward:
                            // each later load opens a level, each ANB or ORB closes one, and the
                            // instruction that closes past this load's level decides. Example: LD
                            // B, LD C, ANB, ORB ends on ORB, so the block is parallel. A scan
                            // reaching the end without closing counts as series.
                            int nest_count = 0;
                            int ahead_index = 1;
                            bool cluster_v = false;
                            do
                            {
                                clsNemoniccs ahead = Nemonics_temp[ahead_index];
                                if (ahead.Function == "ANB")//地点を記録
                                {
                                    cluster_v = true;
                                    nest_count -= 1;
                                }
                                else if (ahead.Function == "ORB")//地点を記録
                                {
                                    cluster_v = false;
                                    nest_count -= 1;
                                }
                                else if (ahead.AND_Flag == false && ahead.OR_Flag == false)//地点を記録
                                {
                                    nest_count += 1;
                                }
                                if (nest_count < 0) { break; }
                                ahead_index++;
                            } while (ahead_index != (Nemonics_temp.Count));
                            if (nest_count >= 0) { cluster_v = true; }

                            // A series block continues on the same row: its start point is pushed
                            // on both lists and a new counter is opened for it.
                            if (cluster_v)
                            {
                                cluster_addr_list.Add(current);
                                AND_addr_list.Add(current);
                                lien_param_temp[current.Y].lien_parm[current.X] = cell;
                                current = new Point((current.X) + 1, current.Y);
                                and_pos_count_list.Add(0);
                                cluster_flag = false;
                            }
                            else
                            {
                                // A parallel block goes on a lower row that is free from the
                                // branch column up to the cursor, starting at genri_x: the open
                                // block's start column, or 0 (1 after an LBL) when none is open.
                                int genri_x = 0, genri_y = 0;
                                if (!and_pos_count_list.Any())
                                {
                                    genri_x = 0;
                                    if (cluster_flag == true)
                                    {
                                        genri_x = 1;
                                    }
                                }
                                else
                                {
                                    genri_x = cluster_addr_list.Last().X;
                                    and_pos_count_list[and_pos_count_list.Count - 1]++;
                                }
                                // skipped counts the rows above current.Y, passed over as they cannot hold the
                                // new block.
                                int skipped = 0;
                                foreach (lien_parmeter row in lien_param_temp)
                                {
                                    bool use = true;
                                    for (int i = genri_x; i < current.X; i++)
                                    {
                                        if (skipped < current.Y)
                                        {
                                            use = false;
                                            skipped++;
                                            break;
                                        }
                                        else if (row.lien_parm[i].mode != clsItemList.Func.ST) { use = false; break; }
                                    }
                                    if (use) { break; }
                                    genri_y++;
                                }
                                // genri_y equal to the row count means no row fitted, so a new row
                                // is added for the branch.
                                if (lien_param_temp.Count == genri_y)
                                {
                                    lien_param_temp.Add(new lien_parmeter());
                                }
                                // The upper branch's entry is replaced by the cursor, its end
                                // point, then the lower branch's start is pushed, giving ORB both
                                // ends.
                                AND_addr_list.RemoveAt(AND_addr_list.Count - 1);
                                AND_addr_list.Add(current);
                                current = new Point(genri_x, genri_y);
                                AND_addr_list.Add(current);
                                cluster_addr_list.Add(current);
                                lien_param_temp[current.Y].lien_parm[current.X] = cell;
                                current = new Point((current.X) + 1, current.Y);
                            }
                        }
                    }
                    else if (nmc.AND_Flag)//AND命令の時（AND命令は分岐先空白？に最初からradderを打ち込まない制御による最適化を行っている為拡張性を重視してない）
                    {
                        // A series contact goes at the cursor, which then moves one column right.
                        lien_param_temp[current.Y].lien_parm[current.X] = cell;
                        current = new Point((current.X) + 1, current.Y);
                    }
                    else if (nmc.OR_Flag)//OR命令の時
                    {
                        // The contact being ORed sits one column left of the cursor, so the
                        // parallel contact goes in that column on the first lower row holding ST,
                        // or on a new row.
                        Point genri2 = current;
                        current = new Point((current.X) - 1, current.Y + 1);
                        while (true)
                        {
                            if (lien_param_temp.Count() <= current.Y)
                            {
                                lien_param_temp.Add(new lien_parmeter());
                                break;
                            }
                            if (lien_param_temp[current.Y].lien_parm[current.X].mode == clsItemList.Func.ST)
                            {
                                break;
                            }
                            current = new Point(current.X, current.Y + 1);
                        }
                        // Up on the new cell and Down on the cell above join it to the contact it
                        // parallels on the right-hand side.
                        cell.Up_flag = true;
                        lien_param_temp[current.Y].lien_parm[current.X] = cell;
                        lien_param_temp[current.Y - 1].lien_parm[current.X].Down_flag = true;
                        // Outside column 0, the column to the left also gets Down and Up so the
                        // branch joins the line on its left side too.
                        if (current.X != 0)
                        {
                            lien_param_temp[current.Y - 1].lien_parm[current.X - 1].Down_flag = true;
                            lien_param_temp[current.Y].lien_parm[current.X - 1].Up_flag = true;
                        }
                        current = genri2;
                    }

                    // Removed only now, because the look-ahead above indexes from 1 and relies on
                    // this instruction still being at index 0.
                    Nemonics_temp.RemoveAt(0);
                }
            }






            //最後の行はEND命令が無いので追加
            lien_parmeter lien = new lien_parmeter();
            // Builds an END row: ST cells in columns 0 to 8 and END in column 9.
            for (int i = 0; i <= 9; i++)
            {
                lien.lien_parm[i] = new block_parm();
                lien.lien_parm[i].mode = clsItemList.Func.ST;
            }
            lien.lien_parm[9].mode = clsItemList.Func.END;
            lien_param_temp.Add(lien);
            
            // The END row goes straight into LD, after all rungs flushed by END_LINE.
            LD.Logic_param.Add(lien);
            Console.WriteLine("OK");

            

          
           
        }

        /// <summary>
        /// Loads the file at FilePass and replaces _ld_data with the converted program. It returns
        /// false only for an empty path; errors from opening or reading the file are not caught
        /// here.
        /// </summary>
        public bool read(string FilePass,ref clsLDData _ld_data)
        {
            if (FilePass != "")
            {
                byte[] head = new byte[32];
                byte[] body;
                using (System.IO.FileStream fs = new System.IO.FileStream(FilePass, System.IO.FileMode.Open))
                {
                    // The first 32 bytes are the header and the rest is the body. A file shorter
                    // than 32 bytes gives a negative body length, and the array allocation throws.
                    int fileLen = (int)fs.Length;
                    fs.Read(head, 0, 32);
                    body = new byte[fileLen - 32];

                    fs.Read(body, 0, body.Length);
                }
                DateTime dt;
                string name = CConvertBinary.BinaryHeaderToNemonics(head,out dt);              
                clsLDData new_data = new clsLDData(name);
                new_data.Name = name;
                this.Binary_to_Nemonic(body,ref new_data);
                // _ld_data is replaced only after conversion finishes, so a throw during layout
                // leaves the caller's data as it was.
                _ld_data = new_data;
                return true;
            }
            return false;
        }
    }
}
