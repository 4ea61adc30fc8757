/*
 * Translates a ladder diagram into a list of clsNemoniccs instructions plus a text listing, and
 * sets error_flag on blocks it cannot place. The diagram is a list of rows, each holding ten
 * blocks in columns 0 to 9. Compile first groups rows into rungs, since a row with any Down_flag
 * block pulls the next row into the same rung, and runs list-wide checks on labels and outputs.
 * For each rung it then seeds OR_Start_Point, lets MPS_Check build mps_list, and calls
 * Compile_Reflection on the rung's top row. Compile_Reflection walks a row from left to right,
 * emits instructions through LDtoNimonic_AND and LDtoNimonic_OR, and recurses into OR and MPS
 * branches; OR_Start_Point, OR_End_Point, mps_list, strLD and Nemonic are instance state that
 * these calls read and change in turn. Afterwards, blocks the walks never reached, one-sided
 * vertical links and SET/RST-versus-edge clashes are flagged, and any flagged block makes Compile
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace LDProgrammer
{
    /// <summary>
    /// Holds one project for its lifetime. Each Compile call rebuilds Nemonic and strLD, and the
    /// per-rung fields are reset before each rung, so the same instance can compile the same
    /// project again.
    /// </summary>
    public class clsLDtoNemonic : IDisposable
    {
        // LD→ニーモニックに変換するプログラム

        // 本システムで使えるニーモニック
        private List<clsNemoniccs> Nemonic;
        // ロジックプロジェクト
        private List<clsLine> project;

        // 結果
        string strLD = "";

        // ORの処理のため
        List<Point> OR_Start_Point = new List<Point>();
        /// <summary>
        /// OR_Start_Point holds (column, row) points where a lower branch may start: X = -1 means
        /// the left rail, and other X values come from branch points found during the walk.
        /// OR_End_Point holds the (column, row) of the landing block of each accepted lower branch
        /// until that branch is emitted. Compile replaces both lists for every rung.
        /// </summary>
        List<Point> OR_End_Point = new List<Point>();
        // MPS処理用
        Dictionary<Point,List<Point>> mps_list = new Dictionary<Point, List<Point>>();

        /// <summary>
        /// Only writes a console line; no resources are released.
        /// </summary>
        public void Dispose()
        {
            Console.WriteLine("メモリの開放");
        }

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so the modes, flags and
        /// labels changed during Compile are visible to the owner of the rows.
        /// </summary>
        public clsLDtoNemonic(List<clsLine> _project)
        {
            project = _project;            
        }
         

        // コンパイルの開始を行うメソッド
        public bool Compile(ref List<clsNemoniccs> _Nemonic)
        {
            var start = DateTime.Now;
            // strLD collects the text listing for every rung and is written to the temp file at
            // the end, so it must start empty on each run.
            strLD = "";

            // 計上に問題があるかどうかのフラグ
            bool ok_flag = true;
            // Counts rungs, not rows: it grows only when a row opens a new rung, and
            // WorkMemory[line - 1] is then the row count of the rung being read.
            int line = 0;

            // True means the row about to be read opens a new rung. It starts true so row 0 always
            // opens rung 0, and every row sets it for the row after it.
            bool OutRungSkip = true;

            // テンプレート
            List<CBlock> Lst_OUT = new List<CBlock>();
            // Each list gathers the column-9 blocks of one output family. Duplicates are only
            // compared within a list, so an OUT and a timer with the same label are not compared
            // against each other here.
            List<CBlock> Lst_TimerCT = new List<CBlock>();
            List<CBlock> Lst_WCT = new List<CBlock>();
            List<CBlock> Lst_PCT = new List<CBlock>();
            // ワークメモリの指定
            List<int> WorkMemory = new List<int>(); //ワークメモリ用
            // ラベル登録場所
            List<CBlock> Lst_LBL = new List<CBlock>();
            // JMP
            List<CBlock> Lst_JMP = new List<CBlock>();
            // MRA・MRI・MRIC
            List<CBlock> Lst_MEP = new List<CBlock>();
            // MEP命令
            List<CBlock> Lst_FB = new List<CBlock>();

            // コンパイルフラグ初期化
            foreach (clsLine row in project)
            foreach (CBlock block in row.block_list)
            if(block.error_flag)
            {
                // Only blocks flagged by an earlier run are cleared and redrawn here, which keeps
                // this pass cheap on a large diagram.
                block.error_flag = false;
                block.Invalidate();
                block.Refresh();

            }             

            // 最初のブロックがLBL命令かどうか
            bool LBL_Top_Flag = false;

            // 全ラインをコンパイル
            foreach (clsLine row in project)
            {
                // Opens a rung: the row gets a visible number and a WorkMemory entry of 1, which
                // the rung's later rows then increment.
                if(OutRungSkip)
                {
                    // 表示する行数を表示
                    row.textbox_line.Text = "\r\n\r\n" + line.ToString();
                    line++;

                    

                    // ワークメモリの確保
                    WorkMemory.Add(1);

                    // LBL命令が途中に入っているかどうか
                    var cLBL_Not_Left = from block in row.block_list
                                        where block.mode == clsItemList.Func.LBL && block.Colum != 0
                                    select block;
                    // An LBL may only sit in column 0 of a rung's first row. An LBL elsewhere on
                    // that row is flagged here, and in continuation rows every LBL is flagged in
                    // the else branch.
                    foreach (CBlock cblock in cLBL_Not_Left) cblock.error_flag = true;
                    

                    // 最初のブロックがLBL命令の場合
                    if (row.block_list[0].command_No == "LBL")
                    {
                        // LBL_Top_Flag carries into the continuation rows of the same rung, where
                        // any non-Null block in column 0 under a leading LBL is flagged. Only
                        // these leading LBL blocks are recorded, so they are the only targets a
                        // JMP can match.
                        LBL_Top_Flag = true;
                        Lst_LBL.Add(row.block_list[0]);
                    }
                    else 
                        LBL_Top_Flag = false;

                    // Blank blocks on a rung's first row become ST, so that row has no Null block
                    // left for the walk. Continuation rows keep their Null blocks, which the OR
                    // checks treat as gaps.
                    foreach (CBlock block in row.block_list)
                    if (block.mode == clsItemList.Func.Null)
                    {
                        block.mode = clsItemList.Func.ST;
                        block.Refresh();
                    }
                }
                else
                {
                    // 行番号がないため空白に
                    row.textbox_line.Text = "";

                    // 一行あたりの出力数を追加
                    WorkMemory[line - 1] = WorkMemory[line - 1] + 1;

                    // 行末のブロック以外にラベル登録がないかどうか

                    // 登録した場所以外にLBL存在している場所があるかどうか
                    var cLBL_Not_Left2 = from block in row.block_list
                                         where block.mode == clsItemList.Func.LBL
                                         select block;

                    // コンパイルエラーを出す
                    foreach (CBlock cblock in cLBL_Not_Left2) cblock.error_flag = true;

                    // 最初のブロックがLBL命令の場合
                    if (LBL_Top_Flag&& row.block_list[0].mode > clsItemList.Func.Null)
                        row.block_list[0].error_flag = true;
                }



                #region 各ブロックの命令と接続状況を確認

                // JMPの場合登録する
                if (row.block_list[9].command_No == "JMP") Lst_JMP.Add(row.block_list[9]);
                
                // 出力が途中に入っているかどうか
                var cOut_Not_Left = from block in row.block_list
                                    where ((clsItemList.Check_Function_Out(block.command_No)) && block.Colum != 9)
                                    select block;
                // Output instructions, as judged by Check_Function_Out, belong only in column 9.
                // The check that follows flags column 9 when it holds any other mode except Null
                // and END.
                foreach (CBlock cblock in cOut_Not_Left) cblock.error_flag = true;

                // 出力命令の前に何か登録されている
                if (!clsItemList.Check_Function_Out(row.block_list[9].command_No) && row.block_list[9].mode != clsItemList.Func.Null
                && row.block_list[9].mode != clsItemList.Func.END)  row.block_list[9].error_flag = true;

                // コンパイル中に出てきた命令をリストに追加してチェック
                if (row.block_list[9].mode == clsItemList.Func.OUT)　 Lst_OUT.Add(row.block_list[9]);     // OUT
                // Timer, counter, PCT and MRA/MRI/MRIC outputs are sorted into their lists by
                // command_No, while Lst_OUT is chosen by mode.
                if (row.block_list[9].command_No == "TON" || row.block_list[9].command_No == "TOF"      // TIMER
                    || row.block_list[9].command_No == "TP")    Lst_TimerCT.Add(row.block_list[9]);
                if (row.block_list[9].command_No == "CTU" || row.block_list[9].command_No == "CTD")    // CouneterUP・Down
                    Lst_WCT.Add(row.block_list[9]);
                if (row.block_list[9].command_No == "PCT")    Lst_PCT.Add(row.block_list[9]); // PCT
                if (row.block_list[9].command_No == "MRA" || row.block_list[9].command_No == "MRI" || row.block_list[9].command_No == "MRIC")
                    Lst_MEP.Add(row.block_list[9]);

                // offのブロックがすべてに連続している場合、コンパイルしない
                var not_compiler = from block in row.block_list
                    where block.Down_flag
                    select block;

                // Any Down_flag on this row means a vertical link continues below, so the next row
                // is read as part of the same rung; a row without one ends the rung. Example: a
                // Down_flag on row 0 only, with three rows, gives WorkMemory [2, 1].
                if (not_compiler.Any()) OutRungSkip = false;
                else OutRungSkip = true;

                // コンパイル完了ブロックのフラグを解除（コンパイル完了ブロックを未完に。エラー検出を行う）
                foreach (CBlock block in row.block_list)
                    block.コンパイル完了フラグ = false;
                // MEPのブロックを登録する
                Lst_FB.AddRange(from block in row.block_list where block.mode == clsItemList.Func.MEP select block);

                #endregion

            } 

            #region リストエラーの確認   

            // A JMP is flagged when no LBL recorded at the head of a rung carries the same label.
            // Lst_LBL is complete before this loop, so the LBL may sit anywhere in the project,
            // before or after the JMP.
            foreach (CBlock block in Lst_JMP)
            {
                // コンパイル中のLBLを検索
                var cLBL = from item in Lst_LBL
                    where item.label == block.label
                    select item;

                // LBLがJMPのあとにない場合
                if (!cLBL.Any())
                {
                    block.error_flag = true;
                }                    
            }

            // 無効な命令がないかどうかを命令がないかどうか
            // それ以外で無効なブロックがないかどうか
            foreach (var item in Get_Enable_Block().Where(b => b.label == "??" && b.mode > clsItemList.Func.ST))
            {
                // Get_Enable_Block also refreshes every instruction block's address array as a
                // side effect. An instruction block still labelled "??" is flagged unless its
                // command is INV or MEP.
                if (item.command_No != "INV" && item.command_No != "MEP")
                  item.error_flag = true;
            }

            // コンパイル中にリストにあるOUTと同じ出力先がないかどうか
            foreach (List<CBlock> item in new[] { Lst_OUT, Lst_TimerCT, Lst_WCT, Lst_PCT })
                foreach (CBlock block in item)
                {
                    // エラーフラグが下がってたら
                    if (!block.error_flag)
                        foreach (var error in item.Where(B => 
                            B.label == block.label && B != block && B.source == block.source))
                        {
                            // Two blocks in one list clash only when both label and source match,
                            // so the same label with sources 1 and 2 is allowed. Both blocks are
                            // flagged. The error_flag test above only stops a block that is
                            // already flagged from starting its own search; it can still be
                            // matched as a partner.
                            block.error_flag = true;
                            error.error_flag = true;
                            ok_flag = false;
                        }
                }

            // MRA・MRI・MRICの命令チェック
            foreach (CBlock block in Lst_MEP)
            {
                // エラーフラグが下がってたら
                if (!block.error_flag)
                {
                    // 同じラベルの命令
                    foreach (var error in Lst_MEP.Where(B => B.label == block.label && B != block))
                    {
                        // MRA, MRI and MRIC blocks are compared by label alone, ignoring source,
                        // first among themselves and then against every block in Lst_OUT.
                        block.error_flag = true;
                        error.error_flag = true;
                        ok_flag = false;
                    }

                    // 出力先に出力命令がある場合
                    foreach (var error in Lst_OUT.Where(B => B.label == block.label && B != block))
                    {
                        block.error_flag = true;
                        error.error_flag = true;
                        ok_flag = false;
                    }
                }
            }
            #endregion

            #region 最終コンパイル処理を行う
            // ブルールワークメモリ（ワークメモリの最大数が1バイトの場合）
            int start_num = 0;
            // MEP blocks get generated labels K0, K1, … in row order. The counter stops at 256, so
            // the 257th MEP block and every one after it are labelled K256 and flagged.
            foreach(CBlock block in Lst_FB)
            {
                block.label = "K" + start_num;

                if (start_num <= 255) start_num++;
                else block.error_flag = true;
                
            }        

            // アングルコンパイラの開始
            int row_start = 0;
            // Rebuilt for each Compile and handed back to the caller through the ref parameter at
            // the end.
            Nemonic = new List<clsNemoniccs>();
                        
            // Each WorkMemory entry is the row count of one rung, and row_start is that rung's
            // first row in project. Example: WorkMemory [1, 3] compiles row 0 alone, then rows 1
            // to 3 with Maxrow 4.
            foreach (int item in WorkMemory)
            {
                // 8行を超えた分はエラー
                if(item > 8)
                {
                    // Rows past the eighth row of a rung are flagged in all ten columns, but they
                    // are still compiled below. Example: a 10-row rung starting at row 5 flags
                    // rows 13 and 14.
                    for(int cx = row_start + 8; cx < (row_start + item); cx++)                     
                    for(int cy = 0; cy < 10; cy++) 
                        project[cx].block_list[cy].error_flag = true;                    
                }
                

                // ORの開始ポイントを登録
                OR_Start_Point = new List<Point>();
                // Every continuation row whose column 0 is not Null may start an OR from the left
                // rail and is stored with X = -1. The first row is skipped because the walk starts
                // there. The list is then reversed, so the lowest row comes first.
                for (int i = 1; i < item; i++)
                {
                    // ブランクでない場合
                    var w_block = project[row_start + i].block_list[0];
                    if (w_block.mode != clsItemList.Func.Null)
                        OR_Start_Point.Add(new Point(-1, i + row_start));
                }

                // リストの逆を作る
                OR_Start_Point.Reverse();
                // Starts empty for each rung. Compile_Reflection adds the landing point of each
                // lower branch it accepts and removes that point once the branch has been emitted.
                OR_End_Point = new List<Point>();

                // MPSチェックコンパイラ
                MPS_Check(row_start, item);

                // コンパイラの開始
                Compile_Reflection(row_start, 0, 9, item + row_start);
                



                // Moves to the first row of the next rung. MPS_Check and the walk above both use
                // absolute row numbers, so row_start is the only link between a WorkMemory entry
                // and the rows it covers.
                row_start += item;

                // 最後の行でないなら次に行くための確認を行う
                if (row_start < project.Count())
                {
                    // END_LINE separates rungs, both in the text and in Nemonic, so the last rung
                    // ends without one.
                    strLD += "END_LINE\r\n";
                    Nemonic.Add(new clsNemoniccs("END_LINE"));
                }                
            }       
          
            // Any block the walks never marked compile-done is flagged if it holds an instruction
            // or a vertical link, while unlinked Null blocks are ignored. Blocks that cannot be
            // reached from a rung's top row are reported this way.
            foreach (clsLine row in project)
                foreach (CBlock block in row.block_list.Where(b => !b.コンパイル完了フラグ))
                    if (block.mode > clsItemList.Func.Null || block.Up_flag || block.Down_flag)
                    {
                        block.error_flag = true;
                        ok_flag = false;
                    }

            // 縦ジャンプフラグの確認
            foreach (clsLine row in project)
                foreach (CBlock block in row.block_list)
                {
                    // Every Up_flag needs a Down_flag on the block directly above, and every
                    // Down_flag needs an Up_flag directly below. An Up_flag on row 0, or a
                    // Down_flag on the last row, has no neighbour key and is flagged.
                    var NextFB = Get_Next_FB(block);
                    if (block.Up_flag)
                    {
                        if (NextFB.ContainsKey("UP"))
                        {
                            if (!NextFB["UP"].Down_flag)
                            {
                                block.error_flag = true;
                            }
                        }
                        else block.error_flag = true;
                    }

                    if (block.Down_flag)
                    {
                        if (NextFB.ContainsKey("Down"))
                        {
                            if (!NextFB["Down"].Up_flag)
                            {
                                block.error_flag = true;
                            }
                        }
                        else block.error_flag = true;
                    }
                }
            

            // ロジックパルス出力を重複して出力していないかどうか
            var LDFandLDP = new List<CBlock>();
            // A label written by SET or RST and also read with LDP or LDF is flagged on the
            // LDP/LDF block. Only SET/RST labels starting with Y or M are collected, so other
            // targets never cause this clash.
            var SetReset = new List<string>();
            
            // ロジック出力
            foreach (clsLine row in project)
                foreach (CBlock block in row.block_list)
                {
                    // The edge blocks are gathered first and compared once SetReset is complete,
                    // so the order of SET/RST and LDP/LDF in the diagram does not matter.
                    if (block.mode == clsItemList.Func.LDF || block.mode == clsItemList.Func.LDP)
                        LDFandLDP.Add(block);
                    else if (block.mode == clsItemList.Func.SET || block.mode == clsItemList.Func.RST)
                        if (block.label.StartsWith("Y") || block.label.StartsWith("M"))
                            if (!SetReset.Contains(block.label))
                                SetReset.Add(block.label);
                }

            // リレー出力
            foreach(CBlock block in LDFandLDP)
                if (SetReset.Contains(block.label))
                    block.error_flag = true;

            // Only flagged blocks are redrawn here, and any flagged block fails the compile. Blocks
            // cleared at the start were redrawn back then.
            foreach (clsLine row in project)
                foreach (CBlock block in row.block_list.Where(b => b.error_flag))
                {
                    // ok_flag ends false whenever any block is flagged, including blocks flagged
                    // by checks such as the JMP/LBL check, which do not touch ok_flag themselves.
                    block.Refresh();
                    ok_flag = false;
                }

            #endregion

            // ファイルを出力
            try
            {
                // The listing is written to a file named temp in the Logic folder under
                // frmMain.FilePass, and earlier contents are replaced. If the folder is missing
                // the write is skipped, and any I/O failure is swallowed, so the file never
                // changes the result.
                if (System.IO.Directory.Exists(frmMain.FilePass + "\\Logic"))
                {
                    using (System.IO.StreamWriter swtemp = new System.IO.StreamWriter(frmMain.FilePass + "\\Logic\\temp", false))
                        swtemp.Write(strLD);
                }
            }
            catch {}

            // The caller's reference is replaced by the new list even when ok_flag is false.
            _Nemonic = Nemonic;

            // 実行
            return ok_flag;
        }

        // MPS回路の確認を行う
        private void MPS_Check(int start_line,int row_count)
        {
            // Rebuilt for each rung. Each key is the top (column, row) of a vertical wire that
            // links output rows. Its value lists the (column, row) points where lower output rows
            // join that wire; Compile_Reflection emits MPS, MRD and MPP from these.
            mps_list.Clear();

            // matrix collects, for each output row, the column where it joins the output row above
            // it; the loops below turn these points into mps_list entries.
            var matrix = new List<Point>();
            // Maps each row whose column-9 block is an output to the output row above it, or to -1
            // for the first one. Example: outputs on rows 4, 5 and 7 give 4→-1, 5→4 and 7→5.
            var stack = new Dictionary<int, int>();
            // 縦のはしご段を確認
            int Before_row = -1;
            for (int i = 0; i < row_count; i++)
            {
                CBlock OUT = project[start_line + i].block_list[9];
                if (clsItemList.Check_Function_Out(OUT.command_No))
                {
                    // Keys come from the output block's own Row, so they are absolute project rows
                    // like start_line + i.
                    stack.Add(OUT.Row,Before_row);
                    Before_row = OUT.Row;
                }
            }

            // 縦のはしご段行数確認
            foreach (var item in stack.Reverse())
            {
                // Entries are read in reverse enumeration order, and the pair whose upper row is
                // -1 ends the loop.
                int line = item.Key;
                int before_row = item.Value;

                // 最後の行の場合
                if (before_row < 0)
                    break;

                // 各列を確認
                for (int colm = (9 - 1); colm >= 0; colm--)
                {
                    // Columns are scanned from 8 down to 0 for the rightmost column where the
                    // lower output row rises (Up_flag) and the upper one descends (Down_flag).
                    var upblock = project[line].block_list[colm];
                    var downblock = project[before_row].block_list[colm];

                    
                    if (upblock.Up_flag && downblock.Down_flag)
                    {
                        // The link is rejected if a row in between starts its own descent in that
                        // column (Down_flag without Up_flag). The range stops at line - 2, so the
                        // row just above the lower output row is not examined.
                        bool Overlap_flag = true;
                        // ほかにブロックがないかどうか
                        for (int Nextrow = before_row + 1; Nextrow < line - 1; Nextrow++)
                            if (!project[Nextrow].block_list[colm].Up_flag && project[Nextrow].block_list[colm].Down_flag)
                            {
                                Overlap_flag = false;
                                break;
                            }


                        // A rejected column only writes Error to the console, and the scan goes on
                        // to the next column to the left.
                        if (Overlap_flag)
                        {
                            // A link in column 8 is a set of parallel outputs, which
                            // Compile_Reflection handles in its column-9 pass, so it is not
                            // recorded. Either way, the first accepted column ends the scan for
                            // this pair.
                            if (colm == 8) break;

                            matrix.Add(new Point(colm, line));
                            break;
                        }
                        else
                            Console.WriteLine("Error");
                    }                    
                }               
            }


            //------------------------------
            // 縦ラインのリストを用意
            // 横方向にずれたリストを作成する
            foreach (Point item in matrix)
            {
                // Walks up the branch column to the start of the vertical wire, skipping rows
                // without Down_flag. The first row with Down_flag but no Up_flag is the top, and
                // so is the rung's first row if it has Down_flag. That top point becomes the
                // mps_list key, and the branch point is inserted at the front of its list, so each
                // list holds branches in the reverse of matrix order.
                int start_colm = item.X;
                // 同じ列で横方向に上がる
                for (int i = item.Y - 1; i >= start_line; i--)
                {
                    // 1個上がブロックが終了したら終了
                    if (project[i].block_list[start_colm].Down_flag)
                    {
                        if (i == start_line)
                        {
                            if (mps_list.ContainsKey(new Point(start_colm, i)))
                                mps_list[new Point(start_colm, i)].Insert(0, item);
                            else
                            {
                                var newadd = new List<Point>();
                                newadd.Add(item);
                                mps_list.Add(new Point(start_colm, i), newadd);
                            }
                            // 開始点で終了したら
                        }
                        else if (!project[i].block_list[start_colm].Up_flag)
                        {
                            if (mps_list.ContainsKey(new Point(start_colm, i)))
                            {
                                mps_list[new Point(start_colm, i)].Insert(0, item);
                                break;
                            }
                            else
                            {
                                var newadd = new List<Point>();
                                newadd.Add(item);
                                mps_list.Add(new Point(start_colm, i), newadd);
                            }

                            break;
                        }
                    }
                }

                // A vertical link to the right of the branch column on the branch row makes the
                // block after it an error. i runs only to 8, so the flagged block is at most
                // column 9.
                for (int i = start_colm + 1; i < 9; i++)
                {
                    if (project[item.Y].block_list[i].Up_flag)
                        project[item.Y].block_list[i + 1].error_flag = true;
                }
            }



            // MPSのMRDブロックから続く場所を確認する
            foreach (var item in mps_list)
            {
                // Blank blocks to the right of each MPS key and each branch point, up to column 8,
                // become ST and are redrawn. This gives the walk non-Null blocks from the branch
                // to the output.
                Point Key = item.Key;

                // MPSの列から連続している場所のST(起動ブロック)は表示したらダメ
                for (int cx = Key.X + 1; cx < 9; cx++)
                {
                    var block = project[item.Key.Y].block_list[cx];
                    if (block.mode == clsItemList.Func.Null)
                    {
                        block.mode = clsItemList.Func.ST;
                        block.Update();
                        block.Invalidate();
                    }
                }
                // The console lines trace which MPS keys and MRD branch points this rung produced.
                Console.WriteLine("MPS:" + item.Key.X.ToString() + "-" + item.Key.Y.ToString());
                
                foreach(Point value in item.Value)
                {
                    // MRDの列から連続している場所のST(起動ブロック)は表示したらダメ
                    for (int cx = value.X + 1; cx < 9; cx++)
                    {
                        var block = project[value.Y].block_list[cx];
                        if (block.mode == clsItemList.Func.Null)
                        {
                            block.mode = clsItemList.Func.ST;
                            block.Update();
                            block.Invalidate();
                        }
                    }

                    Console.WriteLine("MRD:" + value.X.ToString() + "-" + value.Y.ToString());
                }
            }

            // MRDとMPSの開始点が一緒だったら
            foreach(var item in mps_list.Keys)
            {
                // When a branch point lies on the same row as an MPS key, the blocks from just
                // after the branch column through the key column must hold an instruction other
                // than INV or MEP; otherwise all of them are flagged. Example: a branch at column
                // 2 and a key at column 5 check columns 3 to 5. A branch that is not left of the
                // key checks nothing.
                int start_row = item.Y;
                foreach(var MRD in matrix)
                if(MRD.Y == start_row)
                {
                    int count = 0;
                    for(int conter = MRD.X + 1; conter <= item.X;conter++)
                    {
                        var block = project[start_row].block_list[conter];
                        
                        if(block.mode > clsItemList.Func.ST  && 
                            block.mode != clsItemList.Func.INV && 
                            block.mode != clsItemList.Func.MEP)
                        {
                            count++;
                        }                            
                    }

                    if(count == 0)
                    {
                        for (int conter = MRD.X + 1; conter <= item.X; conter++)
                            project[start_row].block_list[conter].error_flag = true;
                    }
                }
            }


        }

        // ラダー図→ニーモニックに変換（反射で行を探索していく）
        private void Compile_Reflection(int Row, int start_Colmn, int end_Colmn, int Maxrow)
        {
            try
            {
                // start_flag true means the next contact opens a new block (LD, LDI, LDP, LDF)
                // instead of being ANDed. LDtoNimonic_AND clears it, and the OR code sets it again
                // when a lower branch continues to the right. Nest counts the instruction blocks
                // passed in this call, leaving out LBL, INV and MEP.
                bool start_flag = true;

                // ラダーが始まってからのブロック数
                int Nest = 0;     // ネスト制御
                
                if (Nemonic.Any())
                {
                    var last = Nemonic.Last();
                    if (last.Function == "MPS") { }
                    else if (last.Function == "MRD") { }
                }

                // Walks columns start_Colmn to end_Colmn of one row. Recursive calls reuse this
                // loop for a lower OR branch, which ends at the join column, and for an MRD
                // branch, which ends at column 9.
                for (int i = start_Colmn; i <= end_Colmn; i++)
                {
                    var target = project[Row].block_list[i];

                    // MPS回路が始まる場所だったら、
                    if(mps_list.ContainsKey(new Point(i - 1, Row)))
                    {
                        // An MPS key one column to the left means this column is the first one
                        // after a branch point, so MPS is emitted before this block's own
                        // instruction. If a row walked from column 0 branches before any
                        // instruction, the blocks up to the branch are flagged. An MPS reached
                        // inside an OR branch walk, where end_Colmn is not 9, flags the block
                        // itself.
                        strLD += "MPS \r\n";
                        Console.WriteLine("MPS");
                        Nemonic.Add(new clsNemoniccs("MPS"));

                        // Nest が 0で開始点からの場合は、コンパイルを行うことができない
                        if (Nest == 0 && start_Colmn == 0)
                            for(int clm = start_Colmn; clm < i; clm++)
                                 project[Row].block_list[clm].error_flag = true;

                        // MPS以降にブロックがある場合は、コンパイル不可能
                        if(end_Colmn != 9)
                            project[Row].block_list[i].error_flag = true;
                    }


                    // Emits this block's instruction, choosing LD-type or AND-type text from
                    // start_flag, and may clear start_flag.
                    LDtoNimonic_AND(target, ref start_flag);


                    // コンパイル完了フラグを建てる
                    target.コンパイル完了フラグ = true;

                    // 反転がLD以外から始まっていて計上が最初に正解する前なら解除
                    if (target.mode == clsItemList.Func.INV || target.mode == clsItemList.Func.MEP)
                    {
                        // An INV or MEP reached before any counted instruction (Nest 0), or while
                        // start_flag is still set, loses its compile-done mark, so the final sweep
                        // in Compile flags it. Its instruction has already been added.
                        if (Nest == 0 || start_flag)
                        {
                            target.コンパイル完了フラグ = false;
                        }

                    }
                        
                        // LBLはAND条件に関係ないため削除

                    // ネストカウントを行う
                    else if (target.mode != clsItemList.Func.LBL && target.mode > clsItemList.Func.ST)
                        Nest++;

                    // 最後のブロック
                    if (i == 9)
                    {
                        

                        // AND条件が一番最初に完成しているか
                        if (Nest == 1)
                        {
                            // Nest already includes the column-9 block when its mode is above ST,
                            // so Nest 1 means the output is the only instruction in the walked
                            // span. Then every ST block in the span is flagged, from the left,
                            // until one directly follows an MPS key or branch point. END is exempt
                            // from this check.
                            if(target.mode != clsItemList.Func.END)
                            // MPS回路以下に命令が残っていないかどうか
                            for (int col = start_Colmn; col <= 8; col++)
                            {
                                var item = project[target.Row].block_list[col];
                                // Instruction blocks and blank blocks are skipped; only ST blocks
                                // count as empty conditions here.
                                if (item.mode != clsItemList.Func.ST) continue;

                                // A match in mps_list means the span began at a branch, where the
                                // condition comes from the MPS stack, so the scan stops without
                                // flagging.
                                if (mps_list.Where(s => s.Key == new Point(col - 1, item.Row) ||
                                                   s.Value.Contains(new Point(col - 1, item.Row))).Any())
                                    break;
                                item.error_flag = true;
                            }
                                                           
                        }

                        // 縦方向に最後のブロックを見ていく
                        // Output以外ブロックがない列があるかどうか（あったらダメ）
                        for (int Nextrow = Row + 1; Nextrow < Maxrow; Nextrow++)
                        {
                            // Rows below hold parallel outputs as long as column 8 of each row
                            // carries Up_flag. Each such column-9 block shares this row's
                            // condition and is emitted directly. A blank column-8 block is marked
                            // compile-done as part of the wire.
                            var right_next = project[Nextrow].block_list[9];
                            var OUT_Next = project[Nextrow].block_list[8];
                            if (OUT_Next.mode == clsItemList.Func.Null)
                                OUT_Next.コンパイル完了フラグ = true;

                            // 連続した場所にOUT命令があるなら
                            if(OUT_Next.Up_flag)
                            {
                                // Marked done before the switch, so an output mode that the switch
                                // does not handle adds no instruction and is not flagged by the
                                // final sweep.
                                right_next.コンパイル完了フラグ = true;
                                switch (right_next.mode)
                                {
                                    // The OUT text gets a .source suffix unless source is -1, and
                                    // that value also goes into Source_bit[0]. RST, SET, JMP, INC
                                    // and DEC take the label only.
                                    case clsItemList.Func.OUT:
                                        clsNemoniccs OUT;
                                        if (right_next.source == -1)
                                        {
                                            strLD += "OUT " + right_next.label + "\r\n";
                                            Console.WriteLine("OUT " + right_next.label);
                                            OUT = new clsNemoniccs("OUT", right_next.label);
                                        }
                                        else
                                        {
                                            strLD += "OUT " + right_next.label + "." + right_next.source + "\r\n";
                                            Console.WriteLine("OUT " + right_next.label + "." + right_next.source);
                                            OUT = new clsNemoniccs("OUT", right_next.label);
                                            OUT.Source_bit[0] = right_next.source;
                                        }

                                        Nemonic.Add(OUT);
                                        break;
                                    case clsItemList.Func.RST:
                                        strLD += "RST " + right_next.label + "\r\n";
                                        Nemonic.Add(new clsNemoniccs("RST", right_next.label));
                                        break;
                                    case clsItemList.Func.SET:
                                        strLD += "SET " + right_next.label + "\r\n";
                                        Nemonic.Add(new clsNemoniccs("SET", right_next.label));
                                        break;
                                    case clsItemList.Func.JMP:
                                        strLD += "JMP " + right_next.label + "\r\n";
                                        Nemonic.Add(new clsNemoniccs("JMP", right_next.label));
                                        break;
                                    case clsItemList.Func.INC:
                                        strLD += "INC " + right_next.label + "\r\n";
                                        Nemonic.Add(new clsNemoniccs("INC", right_next.label));
                                        break;
                                    case clsItemList.Func.DEC:
                                        strLD += "DEC " + right_next.label + "\r\n";
                                        Nemonic.Add(new clsNemoniccs("DEC", right_next.label));
                                        break;
                                    // An FB output is emitted only when its commandlist entry has
                                    // mode set; otherwise nothing is added for it.
                                    case clsItemList.Func.FB:
                                        if (clsItemList.commandlist[right_next.command_No].mode)
                                        {
                                            var fb = new clsNemoniccs(right_next.command_No, right_next.label, right_next.label2, right_next.subcmd);

                                            if (right_next.source == -1)
                                            {
                                                strLD += right_next.command_No + " " + right_next.label + " " + right_next.label2 + "\r\n";
                                                Console.WriteLine(right_next.command_No + " " + right_next.label + " " + right_next.label2);
                                            }
                                            else
                                            {
                                                // With source 3, length 4 and source2 0, the line
                                                // reads command label.3-4 label2.0.
                                                strLD += right_next.command_No + " " + right_next.label + "." + right_next.source
                                                    + "-" + right_next.length + " " +
                                                    right_next.label2 + "." + right_next.source2 + "\r\n";

                                                fb = new clsNemoniccs(right_next.command_No, right_next.label, right_next.label2, right_next.subcmd);
                                                fb.Source_bit = new[] { right_next.source, right_next.source2 };
                                                fb.Length = new byte[] { right_next.length, 0 };
                                            }

                                            // FMOVだったら
                                            if (right_next.command_No == "FMOV")
                                                fb = new clsNemoniccs("FMOV", right_next.label, right_next.label2, right_next.label3);
                                            

                                            // 元のクラスを上書きするため再度定義
                                            fb.Source_bit = new[] { right_next.source, right_next.source2 };
                                            // Source_bit and Length are set on whichever object is
                                            // final, which includes the FMOV form that carries
                                            // label3.
                                            fb.Length = new byte[] { right_next.length, 0 };
                                            Nemonic.Add(fb);
                                        }                                        

                                        break;
                                }
                            }
                            else
                            {
                                // MRDで下がったMPSの表記に戻らなくてはいけない
                                var Next_MRD_Item = mps_list.Where(p => p.Key.Y == Row).Select(p => p.Key);
                                // The first row below without a column-8 link ends the parallel
                                // outputs; this is reached only when at least one row below
                                // exists. If this row holds MPS keys, each key, rightmost first,
                                // gets MRD plus a recursive walk for every branch point, and then
                                // MPP. Removing the key stops it from being expanded again.
                                if (Next_MRD_Item.Any())
                                {
                                    foreach (var item in Next_MRD_Item.OrderByDescending(p => p.X).ToArray().Distinct())
                                    {
                                        foreach (var mrd_List in mps_list[item])
                                        {
                                            strLD += "MRD \r\n";
                                            Console.WriteLine("MRD");
                                            // Each branch point on the key's list, including the
                                            // last one, gets MRD here.
                                            Nemonic.Add(new clsNemoniccs("MRD"));

                                            // Start_Pointの点を解除
                                            if (OR_Start_Point.Contains(mrd_List))
                                                OR_Start_Point.Remove(mrd_List);


                                            // The branch is walked from one column past its branch
                                            // point to column 9, which emits its output and any
                                            // nested MPS below it. Afterwards the blank blocks of
                                            // the key column, from the key row down to the branch
                                            // row, are marked compile-done as wire. Before the
                                            // walk, a matching OR start is removed so the branch
                                            // is not compiled again as an OR.
                                            Compile_Reflection(mrd_List.Y, mrd_List.X + 1, 9, Maxrow);

                                            // コンパイル完了ブロックに変更
                                            for(int y = item.Y; y <= mrd_List.Y; y++)
                                            if (project[y].block_list[item.X].mode == clsItemList.Func.Null)
                                                project[y].block_list[item.X].コンパイル完了フラグ = true;                                            
                                        }

                                        // Removed only after all of its branches are done, so the
                                        // recursive walks above can still see this key.
                                        mps_list.Remove(item);

                                        // MPP closes the key's stack section after its last MRD
                                        // branch.
                                        strLD += "MPP \r\n";
                                        Console.WriteLine("MPP");
                                        Nemonic.Add(new clsNemoniccs("MPP"));
                                    }
                                }
                                else
                                {
                                    foreach (var rmv in Next_MRD_Item.ToArray())
                                        mps_list.Remove(rmv);
                                }      
                                
                                // 列が終了した場合の戻りかた
                                break;
                            }
                        }
                    }
                    // 縦方向にシグナルが出てるかどうか
                    else if (target.Down_flag)
                    {
                        // 探索した空行を保存
                        var OR_BranckPoint = new List<Point>();


                        // ORで向かう唯一の行のリスト
                        int count_OR_line = 0;
                        // Follows the vertical wire down from this column one row at a time,
                        // stopping at the first row whose block in this column lacks Up_flag. A
                        // non-Null block where the wire lands is a candidate OR end. Rows below
                        // Maxrow always exist in project, so the "Down" key is present.
                        for (int search_row = Row + 1; search_row < Maxrow; search_row++)
                        {
                            // ここでORが分かれた行の一つ前の上を探さないといけない
                            var below_block = Get_Next_FB(project[search_row - 1].block_list[i]);
                            // 下にORが向かっていない場合は除外
                            if (!below_block["Down"].Up_flag) break;
                            
                            // 下に行くためのブロックだったら、
                            if (below_block["Down"].mode > clsItemList.Func.Null)
                            {
                                // 先にORが登録できるかどうか
                                int ORstart_col = -2;

                                // ここでORを登録できる場所を探す
                                foreach(var item in OR_Start_Point)
                                    if(item.Y == below_block["Down"].Row)
                                        ORstart_col = item.X;

                                // ORポイントとして登録する
                                bool OK_OR = false;
                                // -2 means no OR start on the landing row, and -1 means a start at
                                // the left rail. Any other value is a start column, which is valid
                                // only when that column rises (Up_flag) on the landing row. When
                                // several starts share the row, the last one in list order wins.
                                switch (ORstart_col)
                                {
                                    case -2:
                                        OK_OR = false;
                                        break;
                                    case -1:
                                        OK_OR = true;
                                        break;
                                    default:
                                        var OR_OutStart_Block = project[search_row].block_list[ORstart_col];
                                        if (OR_OutStart_Block.Up_flag)
                                            OK_OR = true;
                                        break;
                                }

                                // 下に行くための場所から直線でFBが存在しているかどうか
                                if(OK_OR)
                                    for(int cou = ORstart_col + 1; cou <= i; cou++)
                                    {
                                        // Every block from just right of the start column through
                                        // this column must be non-Null. With a start X of -1, the
                                        // check begins at column 0.
                                        var 下きの信号がある直線 = project[search_row].block_list[cou];
                                        if (下きの信号がある直線.mode == clsItemList.Func.Null)
                                        {
                                            OK_OR = false;
                                            break;
                                        }
                                    }


                                // 下へのラインは縦線でラインが終わってないといけない
                                if (OK_OR)
                                {
                                    // The first column with Up_flag, scanning left from here, must
                                    // carry both Up_flag and Down_flag on every row between the
                                    // landing row and this row. Only then does the lower branch
                                    // really meet this row. A gap rejects the OR, and reaching
                                    // this row itself ends the check.
                                    for (int cou = i-1; (cou >= ORstart_col && cou >= 0); cou--)
                                    {
                                        var path = project[search_row].block_list[cou];
                                        if (path.Up_flag)
                                        {
                                            for (int seek_end = below_block["Down"].Row - 1; seek_end >= Row; seek_end--)
                                            {
                                                var RIGHT_END = project[seek_end].block_list[cou];
                                                if (!RIGHT_END.Down_flag || !RIGHT_END.Up_flag)
                                                {
                                                    if(seek_end == Row)
                                                    break;
                                                    else
                                                    {
                                                        OK_OR = false;
                                                        break;
                                                    }                                                        
                                                }
                                            }
                                        break;
                                        }
                                    }
                                }
                               

                                // ORに登録する
                                if (OK_OR)
                                {
                                    // The landing block's position is added once as an OR end, and
                                    // count_OR_line counts the ends added during this descent. If
                                    // the block to its right holds an instruction, that position
                                    // is also kept in OR_BranckPoint.
                                    var regit = new Point(below_block["Down"].Colum, below_block["Down"].Row);
                                    if (!OR_End_Point.Contains(regit))
                                    {
                                        OR_End_Point.Add(regit);
                                        count_OR_line++;
                                    }                                        
                                }
                            }


                            // ORで向かう行に分岐が有る場合
                            // 探索行ORブロックを登録する
                            if (below_block.ContainsKey("DownR") && below_block["DownR"].mode > clsItemList.Func.Null)
                            {
                                // OR分岐ポイントに登録する
                                OR_BranckPoint.Add(new Point(below_block["Down"].Colum, below_block["Down"].Row));
                            }
                            
                        }

                        


                        // 主に向かう行の登録を行う
                        while(count_OR_line > 0)
                        {
                            // 最後のORが繋がる行数Yを登録する
                            Point ORのStart位置 = new Point(-2, -2);
                            

                            // 最後のORが繋がる分岐番号XのY(登録した時点では、Yが近いもの)の行数が一緒

                            // 1(今回のORポイント登録箇所は、コンパイルロジックの登録する箇所の行数と一緒

                            // 2(同じ行数だったら、どの列よりも同じ行数の近い場所だったら登録しない

                            foreach (var item in OR_Start_Point)
                                if (item.Y == OR_End_Point[OR_End_Point.Count - count_OR_line].Y)
                                {
                                    // OR_End_Point[Count - count_OR_line] is the oldest end still
                                    // pending from this descent. An OR start on the same row that
                                    // lies left of that end becomes the branch start. A start at
                                    // or right of the end, or equal to it, flags its vertical and
                                    // is logged. If no start qualifies, the start stays (-2,-2),
                                    // and the indexes built from it below throw into the method's
                                    // catch.
                                    if (item != OR_End_Point[OR_End_Point.Count - count_OR_line])
                                    {
                                        // 2
                                        if (item.X >=
                                            OR_End_Point[OR_End_Point.Count - count_OR_line].X)
                                        {
                                            // Flags blocks up the start column from the start row
                                            // for as long as they carry Up_flag.
                                            for (int r = item.Y; r >= 0; r--)
                                                if (project[r].block_list[item.X].Up_flag)
                                                    project[r].block_list[item.X].error_flag = true;
                                                else break;
                                            

                                            Console.WriteLine("ありえない！！  " + item.X + " - " + item.Y);
                                        }
                                        else
                                        {
                                            ORのStart位置 = item;
                                        }
                                    }
                                    else
                                    {
                                        for (int r = item.Y; r >= 0; r--)
                                            if (project[r].block_list[item.X].Up_flag)
                                                project[r].block_list[item.X].error_flag = true;
                                            else break;
                                        

                                        Console.WriteLine("ありえない！！  " + item.X + " - " + item.Y);
                                    }
                                }

                            // 命令ブロックの数を数える
                            int block_count = 0;
                            // Both sides of the OR need an instruction. Columns from just after
                            // the start through this column are counted on this row and then on
                            // the start row, and a side with none is flagged across that range.
                            // Example: a start X of -1 with target column 2 counts columns 0 to 2.
                            for(int colm = ORのStart位置.X + 1; colm <= target.Colum;colm++)
                            if(project[target.Row].block_list[colm].mode > clsItemList.Func.ST)
                                block_count++;

                            // 列カウントが0なら
                            if(block_count == 0)
                            for (int colm = ORのStart位置.X + 1; colm <= target.Colum; colm++)
                              project[target.Row].block_list[colm].error_flag = true;

                            //横一列につながっているか
                            block_count = 0;
                            for (int colm = ORのStart位置.X + 1; colm <= target.Colum; colm++)
                                if (project[ORのStart位置.Y].block_list[colm].mode > clsItemList.Func.ST)
                                    block_count++;

                            // 列カウントが0なら
                            if (block_count == 0)
                                for (int colm = ORのStart位置.X + 1; colm <= target.Colum; colm++)
                                    project[ORのStart位置.Y].block_list[colm].error_flag = true;



                            // 画像を上から書いて繋げないといけない場合
                            if (i - ORのStart位置.X == 1)
                            {
                                // The start is one column left of here, so the OR spans a single
                                // column, as with start X -1 and i 0, or start X 3 and i 4. Rows
                                // below are read in this column, and each linked block is emitted
                                // straight away as an OR instruction, with no separate block and
                                // no ORB.
                                for (int searchRow = Row + 1; searchRow < Maxrow; searchRow++)
                                {
                                    // ORの子行数を拾う
                                    if (count_OR_line <= 0) break;

                                    var conect = project[searchRow].block_list[i];
                                    // Blank blocks beside the link that carry Up_flag are marked
                                    // compile-done, so the final sweep does not flag them.
                                    var next = Get_Next_FB(conect);

                                    // 右ブロックがfalse、右のブロックへつながっているなら
                                    if (next.ContainsKey("Left") && next["Left"].mode == clsItemList.Func.Null && next["Left"].Up_flag)
                                        next["Left"].コンパイル完了フラグ = true;
                                    if (next.ContainsKey("Right") && next["Right"].mode == clsItemList.Func.Null && next["Right"].Up_flag)
                                        next["Right"].コンパイル完了フラグ = true;

                                    // In column 0, a block with Up_flag hangs off the rail and is
                                    // ORed in. Any non-Null block in this column, linked or not,
                                    // clears its OR end.
                                    if (i == 0)
                                    {
                                        if (conect.Up_flag)
                                        {
                                            // LDtoNimonic_OR emits nothing for ST, INV or MEP, so
                                            // such a block is flagged after the call.
                                            LDtoNimonic_OR(conect);
                                            // ORスタートポイントを削除
                                            Start_Point_Remove(conect.Row);

                                            // もしoutコイルの反転命令（バーティカルコイル命令が入ってきていたら、エラーを出す
                                            if(conect.mode == clsItemList.Func.ST || conect.mode == clsItemList.Func.INV || conect.mode == clsItemList.Func.MEP)
                                                conect.error_flag = true;
                                        }

                                        conect.コンパイル完了フラグ = true;
                                        // OR終了ポイントを削除
                                        if (conect.mode > clsItemList.Func.Null)
                                        {
                                            OR_End_Point.Remove(new Point(conect.Colum, conect.Row));
                                            count_OR_line--;
                                        }                                            
                                    }
                                    else
                                    {
                                        // 左のブロックを格納
                                        var left = project[searchRow].block_list[i - 1];

                                        // 下からブロックがつながっていたら、追加してOR終了を解除
                                        if (conect.Up_flag && left.Up_flag)
                                        {
                                            // Away from column 0, both the block and the block to
                                            // its left must rise. The first row where this fails
                                            // ends the scan by setting searchRow to Maxrow.
                                            LDtoNimonic_OR(conect);
                                            if (conect.mode > clsItemList.Func.Null)
                                            {
                                                Start_Point_Remove(conect.Row);
                                                OR_End_Point.Remove(new Point(conect.Colum, conect.Row));
                                                count_OR_line--;
                                            }
                                            conect.コンパイル完了フラグ = true;

                                            // もしoutコイルの反転命令（バーティカルコイル命令が入ってきていたら、エラーを出す
                                            if (conect.mode == clsItemList.Func.ST || conect.mode == clsItemList.Func.INV || conect.mode == clsItemList.Func.MEP)
                                                conect.error_flag = true;
                                        }
                                        else
                                        {
                                            // 左のブロックがなかったら、
                                            searchRow = Maxrow;
                                        }
                                    }

                                }


                                // コンパイル行が0 < ⅰ < 8のとき
                                if (0 < i && i < 9 && Nest > 1)
                                {
                                    // ANB is emitted when an instruction block left of this OR
                                    // must be combined with it. The scan runs left on this row and
                                    // stops at the first instruction block. A rising block in the
                                    // column of an MPS key skips ANB. Since target.Down_flag holds
                                    // throughout this branch, a column that does not rise skips
                                    // ANB if an OR start shares that column.
                                    bool ANB_IS_False = false;
                                    for (int column = target.Colum - 1; column >= 0; column--)//横に一行探索
                                    {
                                        var prusearch = project[target.Row].block_list[column];

                                        // 最後下行に上がるブロック（ANBを探すため）
                                        if (prusearch.Up_flag)
                                        {
                                            // デリゲード
                                            Func<Point, bool> 探索上線1 = mps => mps.X == prusearch.Colum;

                                            // MPS回路
                                            var Upserch1 = mps_list.Keys.Where(探索上線1);
                                            if (Upserch1.Any())
                                            {
                                                ANB_IS_False = true;
                                                break;
                                            }
                                        }
                                        // ANB探索で分岐かORがもしかしたら関係あるかも。。。
                                        else if (target.Down_flag)
                                        {
                                            // デリゲート
                                            Func<Point, bool> 探索上線2 = b => b.X == prusearch.Colum;
                                            var search = OR_Start_Point.Where(探索上線2);
                                            if (search.Any())
                                            {
                                                ANB_IS_False = true;
                                                break;
                                            }
                                        }


                                        // 上にFB命令ブロックがあったら、ANB範囲内と予測する
                                        if (prusearch.mode > clsItemList.Func.ST)
                                            break;
                                    }

                                    if (!ANB_IS_False)
                                    {
                                        // たまにエフェクトが定義がでできないところがあるので、
                                        strLD += "ANB1 \r\n";
                                        // The listing labels this ANB as ANB1 and the one after
                                        // multi-column ORs as ANB2, while Nemonic gets a plain ANB
                                        // for both. A skipped ANB only leaves a note line in
                                        // strLD.
                                        Console.WriteLine("ANB1");
                                        Nemonic.Add(new clsNemoniccs("ANB"));
                                    }
                                    else
                                        strLD += "ANB1不要\r\n";
                                }

                                
                            }
                            else
                            {

                                // 下へのラインをコンパイル完了にする
                                for (int k = target.Row + 1; k <= ORのStart位置.Y; k++)
                                {

                                    // OR開始と終了を確認する
                                    try
                                    {
                                        // Blank blocks with Up_flag in the start column and in
                                        // this column, between this row and the start row, are the
                                        // OR's vertical wires and are marked compile-done. The
                                        // try/catch keeps an index failure, such as a start column
                                        // of -1, from stopping this marking.
                                        if (project[k].block_list[ORのStart位置.X].mode == clsItemList.Func.Null
                                            && project[k].block_list[ORのStart位置.X].Up_flag)
                                        {
                                            project[k].block_list[ORのStart位置.X].コンパイル完了フラグ = true;
                                            Console.WriteLine("コンパイル完了1 X:{0} Y:{1}", project[k].block_list[ORのStart位置.X].Colum, project[k].block_list[ORのStart位置.X].Row);
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // OR開始と終了を確認する
                                    try
                                    {
                                        if (project[k].block_list[target.Colum].mode == clsItemList.Func.Null && project[k].block_list[target.Colum].Up_flag)
                                        {
                                            project[k].block_list[target.Colum].コンパイル完了フラグ = true;
                                            Console.WriteLine("コンパイル完了2 X:{0} Y:{1}", project[k].block_list[target.Colum].Colum, project[k].block_list[target.Colum].Row);
                                        }
                                    }
                                    catch
                                    {
                                    }                                    
                                }
                                
                                // 最後の配線でなかったら、ORBを登録する
                                if (i != 9)
                                    if (target.Up_flag && !target.Down_flag)
                                    {
                                        strLD += "ORB \r\n";
                                        Console.WriteLine("ORB");
                                        Nemonic.Add(new clsNemoniccs("ORB"));
                                    }

                                // When the branch start lies inside this walk's span, the lower
                                // branch is compiled by a recursive walk from one column right of
                                // its start up to this column. That walk begins with start_flag
                                // set, so it opens a new block, and the start is then consumed.
                                if (start_Colmn <= ORのStart位置.X + 1)
                                {
                                    Compile_Reflection(ORのStart位置.Y, ORのStart位置.X + 1, i, Maxrow);
                                    Start_Point_Remove(ORのStart位置.Y);

                                    // 最終のFBブロックをORで通った場合
                                    if (OR_End_Point.Any())
                                        if (i == OR_End_Point.Last().X && target.Down_flag)
                                        {
                                            // If this column is the column of the newest OR end,
                                            // the two blocks are joined with ORB, and the end at
                                            // (this column, branch row) is removed.
                                            strLD += "ORB \r\n";
                                            Nemonic.Add(new clsNemoniccs("ORB"));
                                            Console.WriteLine("ORB");

                                            OR_End_Point.Remove(new Point(target.Colum, ORのStart位置.Y));
                                            count_OR_line--;
                                        }

                                    // 分岐かOR分岐先からスタートしていたら、ANBを登録しない
                                    if (ORのStart位置.X != -1)
                                    {
                                        // ANB follows only for a branch that starts at a column
                                        // rather than at the rail. It also needs no other OR start
                                        // in that column, and an instruction other than LBL at or
                                        // left of the start column on this row.
                                        var next_search = OR_Start_Point.Where(P => P.X == ORのStart位置.X);
                                        if (!next_search.Any())
                                        {
                                            // 開始位置より左に命令ブロックがあったら
                                            var mps_search = project[Row].block_list.Where(b => b.Colum <= ORのStart位置.X && b.mode > clsItemList.Func.ST && b.command_No != "LBL");
                                            if(mps_search.Any())
                                            {
                                                bool ANB_IS_False = false;
                                                // Same left scan as the ANB1 case, but it begins at
                                                // the branch start column instead of just left of
                                                // this column.
                                                for (int column = ORのStart位置.X; column >= 0; column--)//横に一行探索
                                                {
                                                    var prusearch = project[target.Row].block_list[column];

                                                    if (prusearch.Up_flag)
                                                    {
                                                        Func<Point, bool> 探索上線4 = mps => mps.X == prusearch.Colum;

                                                        // MPS回路
                                                        var Upserch = mps_list.Keys.Where(探索上線4);
                                                        if (Upserch.Any())
                                                        {
                                                            ANB_IS_False = true;
                                                            break;
                                                        }
                                                    }
                                                    // ANB探索で分岐かORがもしかしたら関係あるかも。。。
                                                    else if (target.Down_flag)
                                                    {
                                                        Func<Point, bool> 探索上線5 = b => b.X == prusearch.Colum;
                                                        var search2 = OR_Start_Point.Where(探索上線5);
                                                        if (search2.Any())
                                                        {
                                                            ANB_IS_False = true;
                                                            break;
                                                        }
                                                    }

                                                    // 上にFB命令ブロックがあったら、ANB範囲内と予測する
                                                    if (prusearch.mode > clsItemList.Func.ST)
                                                        break;
                                                    
                                                }

                                                if (!ANB_IS_False)
                                                {
                                                    strLD += "ANB2 \r\n";
                                                    Console.WriteLine("ANB2");
                                                    Nemonic.Add(new clsNemoniccs("ANB"));
                                                }
                                                else
                                                    strLD += "ANB2 登録しない\r\n";
                                            }
                                        }
                                    }
                                }
                                // 最後に繋がったのが自分自身だったら、
                                else
                                {
                                    // A branch start left of this walk's span is not compiled
                                    // here; its end and start are consumed without emitting
                                    // anything.
                                    count_OR_line--;
                                    Start_Point_Remove(ORのStart位置.Y);
                                    OR_End_Point.Remove(new Point(target.Colum, ORのStart位置.Y));
                                }
                            }
                        }


                        // ORスタート点のブロックを解除する
                        if(OR_BranckPoint.Any())
                        {
                            // Landing rows whose next block holds an instruction join
                            // OR_Start_Point as branch starts for later columns, without
                            // duplicates. start_flag is then set, so the next instruction on this
                            // row opens a new block.
                            foreach (var item in OR_BranckPoint)
                                if(!OR_Start_Point.Contains(item))
                                    OR_Start_Point.Add(item);

                            start_flag = true;
                        }
                        
                    }

                
                }

            }
            // A walk cut short leaves the rest of the rung uncompiled: its first block is flagged.
            catch { project[Row].block_list[start_Colmn].error_flag = true; }
        }

        
        // クラスを代入してニーモニックを置き換えていく（AND系）
        private void LDtoNimonic_AND(CBlock block, ref bool start_flag)
        {
            // 両方リストに登録するタイプのファンクション
            clsNemoniccs instruction = null;
            clsNemoniccs unit1 = null;

            // LBL命令はここ
            switch (block.mode)
            {
                // LD-type contacts write LD when start_flag is set and AND otherwise. The object
                // keeps the LD name and uses the (true, false, …) constructor form in the AND
                // case. A source of -1 prints the label alone, any other value prints
                // label.source, and Source_bit[0] stores it either way. LDI, LDP and LDF follow
                // the same pattern.
                case clsItemList.Func.LD:
                    if(start_flag)
                    {
                        if (block.source == -1)
                        {
                            strLD += "LD " + block.label + "\r\n";
                            Console.WriteLine("LD " + block.label);
                        }
                            
                        else
                        {
                            strLD += 
                                    "LD " + block.label + "." + block.source + "\r\n";
                            Console.WriteLine("LD " + block.label + "." + block.source);
                        }
                            

                        instruction = new clsNemoniccs("LD", block.label);
                        
                    }
                    else
                    {
                        if (block.source == -1)
                        {
                            strLD += "AND " + block.label + "\r\n";
                            Console.WriteLine("AND " + block.label );
                        }
                        else
                        {
                            strLD +=
                                    "AND " + block.label + "."
                                           + block.source + "\r\n";
                            Console.WriteLine("AND " + block.label + "." + block.source);
                        }

                        instruction = new clsNemoniccs(true,false,"LD", block.label);                        
                    }
                    instruction.Source_bit[0] = block.source;                    
                    break;

                case clsItemList.Func.LDI:
                    if (start_flag)
                    {
                        if (block.source == -1)
                        {
                            strLD += "LDI " + block.label + "\r\n";
                            Console.WriteLine("LDI " + block.label);
                        }
                            
                        else
                        {
                            strLD +=
                                    "LDI " + block.label + "."
                                           + block.source + "\r\n";
                            Console.WriteLine("LDI " + block.label + "." + block.source);
                        }
                            
                        instruction = new clsNemoniccs("LDI",block.label);
                        
                    }
                    else
                    {
                        if (block.source == -1)
                        {
                            strLD += "ANDI " + block.label + "\r\n";
                            Console.WriteLine("ANDI " + block.label);
                        }
                            
                        else
                        {
                            strLD +=
                                    "ANDI " + block.label + "."
                                           + block.source + "\r\n";
                            Console.WriteLine("ANDI " + block.label + "." + block.source);
                        }

                        instruction = new clsNemoniccs(true, false, "LDI", block.label);
                    }
                    instruction.Source_bit[0] = block.source;
                    break;

                // An OUT reached by the walk is written as OUT whatever the value of start_flag.
                case clsItemList.Func.OUT:
                    if (block.source == -1)
                    {
                        strLD += "OUT " + block.label + "\r\n";
                        Console.WriteLine("OUT " + block.label);
                    }
                    else
                    {
                        strLD +=
                                "OUT " + block.label + "."
                                       + block.source + "\r\n";
                        Console.WriteLine("OUT " + block.label + "." + block.source);
                    }
                    instruction = new clsNemoniccs("OUT", block.label);
                    instruction.Source_bit[0] = block.source;

                    break;

                // An FB at the start of a block, or one whose commandlist entry has mode set, is
                // written under its command name. Otherwise it gets an AND prefix and is built
                // with the (true, false, …) form.
                case clsItemList.Func.FB:
                    if (start_flag)
                    {
                        if (block.source == -1)
                        {
                            strLD += block.command_No + " " + block.label + " " + block.label2 + "\r\n";
                        }
                        else
                        {
                            strLD += block.command_No + " " + block.label + "." + block.source + "-" + block.length + " "
                                + block.label2 + "." + block.source2 + "\r\n";
                        }

                        instruction = new clsNemoniccs(block.command_No, block.label, block.label2, block.subcmd);
                    }
                    else
                    {
                        if (clsItemList.commandlist[block.command_No].mode)
                        {
                            if (block.source == -1)
                            {
                                strLD += block.command_No + " " + block.label + " " + block.label2 + "\r\n";
                            }
                            else
                            {
                                strLD += block.command_No + " " + block.label + "." + block.source + "-" + block.length + " "
                                    + block.label2 + "." + block.source2 + "\r\n";
                            }

                            instruction = new clsNemoniccs(block.command_No, block.label, block.label2, block.subcmd);
                        }
                        else
                        {
                            if (block.source == -1)
                            {
                                strLD += "AND " + block.command_No + " " + block.label + " " + block.label2 + "\r\n";
                            }
                            else
                            {
                                strLD += "AND " + block.command_No + " " + block.label + "." + block.source + "-" + block.length + " "
                                    + block.label2 + "." + block.source2 + "\r\n";
                            }

                            instruction = new clsNemoniccs(true, false, block.command_No, block.label, block.label2, block.subcmd);
                        }
                        
                    }
                    // FMOV replaces the object with one that carries label3. Source_bit and Length
                    // are set afterwards, so they apply to whichever object remains.
                    if (block.command_No == "FMOV")
                        instruction = new clsNemoniccs("FMOV", block.label, block.label2, block.label3);
                    

                    instruction.Source_bit = new[] { block.source, block.source2 };
                    instruction.Length = new byte[] { block.length, 0 };
                    break;

                // Both branches write END the same way, with a trailing space and no line break,
                // so the next text written continues on the same line.
                case clsItemList.Func.END:

                    if (start_flag)
                    {
                        strLD += "END ";
                        Console.WriteLine("END");
                        instruction = new clsNemoniccs("END");
                    }
                        
                    else
                    {
                        strLD += "END ";
                        Console.WriteLine("END");
                        instruction = new clsNemoniccs("END");
                    }
                        
                    break;

                case clsItemList.Func.LBL:
                    strLD += "LBL " + block.label + "\r\n";
                    instruction = new clsNemoniccs("LBL", block.label);
                    break;

                // JMP adds an instruction but writes nothing to strLD.
                case clsItemList.Func.JMP:
                    instruction = new clsNemoniccs("JMP", block.label);
                    break;

                case clsItemList.Func.RST:
                    strLD += "RST " + block.label + "\r\n";
                    instruction = new clsNemoniccs("RST", block.label);
                    break;

                case clsItemList.Func.SET:
                    strLD += "SET " + block.label + "\r\n";
                    instruction = new clsNemoniccs("SET", block.label);
                    break;

                case clsItemList.Func.INC:
                    strLD += "INC " + block.label + "\r\n";
                    instruction = new clsNemoniccs("INC", block.label);
                    break;

                case clsItemList.Func.DEC:
                    strLD += "DEC " + block.label + "\r\n";
                    instruction = new clsNemoniccs("DEC", block.label);
                    break;

                case clsItemList.Func.LDP:
                    if (start_flag)
                    {
                        if (block.source == -1)
                        {
                            strLD += "LDP " + block.label + "\r\n";
                            Console.WriteLine("LDP " + block.label);
                        }
                            
                        else
                        {
                            strLD += "LDP " + block.label + "."
                                            + block.source + "\r\n";
                            Console.WriteLine("LDP " + block.label + "." + block.source);
                        }
                            
                        instruction = new clsNemoniccs("LDP", block.label);
                        
                    }
                    else
                    {
                        if (block.source == -1)
                        {
                            strLD += "ANDP " + block.label + "\r\n";
                            Console.WriteLine("ANDP " + block.label);
                        }
                        else
                        {
                            strLD += "ANDP " + block.label + "."
                                            + block.source + "\r\n";
                            Console.WriteLine("ANDP " + block.label + "." + block.source);
                        }
                            
                        instruction = new clsNemoniccs(true,false,"LDP", block.label);
                    }
                    instruction.Source_bit[0] = block.source;
                    break;

                case clsItemList.Func.LDF:
                    if (start_flag)
                    {
                        if (block.source == -1)
                        {
                            strLD += "LDF " + block.label + "\r\n";
                            Console.WriteLine("LDF " + block.label);
                        }
                        else
                        {
                            strLD +=
                                    "LDF " + block.label + "."
                                           + block.source + "\r\n";
                            Console.WriteLine("LDF " + block.label + "." + block.source);
                        }

                        instruction = new clsNemoniccs("LDF", block.label);
                        
                    }
                    else
                    {
                        if (block.source == -1)
                        {
                            strLD += "ANDF " + block.label + "\r\n";
                            Console.WriteLine("ANDF " + block.label);
                        }
                        else
                        {
                            strLD +=
                                    "ANDF " + block.label + "."
                                            + block.source + "\r\n";
                            Console.WriteLine("ANDF " + block.label + "." + block.source);
                        }
                            
                        instruction = new clsNemoniccs(true, false, "LDF", block.label);
                    }
                    instruction.Source_bit[0] = block.source;
                    break;

                // INV and MEP are flagged when start_flag is set, meaning no contact comes before
                // them in the block, but their instruction is still added.
                case clsItemList.Func.INV:
                    strLD += "INV\r\n";
                    Console.WriteLine("INV\r\n");
                    instruction = new clsNemoniccs("INV","");
                    
                    if (start_flag)
                        block.error_flag = true;

                    break;

                case clsItemList.Func.MEP:
                    strLD += "MEP\r\n";
                    Console.WriteLine("MEP");
                    instruction =  new clsNemoniccs("MEP", block.label);

                    
                    if (start_flag)
                        block.error_flag = true;
                    break;
            }

            // Modes not handled by the switch, such as Null and ST, add nothing to Nemonic.
            if(instruction != null)
            Nemonic.Add(instruction);

            // 基本的にはFUNCTION値で条件が分布できるように作られている

            // それを含めた命令をリストに追加
            if (unit1 != null)
                Nemonic.Add(unit1);
                        

            // Nemonicをリストに追加する
            // 最初のブロックはローがLDでLDFで 最初のブロック以外
            // ORの条件に指定はあるが、NAD
            if (start_flag)
            {
                // start_flag only goes from true to false here. It stays true across LBL and modes
                // at or below ST, and drops at the first other mode. Example: ST, ST, then an LD
                // block gives LD, and the next contact gives AND.
                if (block.mode == clsItemList.Func.LBL || block.mode <= clsItemList.Func.ST)
                    start_flag = true;
                else
                    start_flag = false;
            }
                        
        }

        // ラダーの処理。新規追加（どこかのORにあたったら追加）
        private void LDtoNimonic_OR(CBlock block)
        {
            // 1つのリストにORと単発命令のリストがあるファンクション
            clsNemoniccs instruction = null;

            // Only LD, LDI, LDP, LDF and FB produce output; any other mode adds nothing. The
            // (false, true, …) constructor form is used for the OR position, mirroring the AND
            // form in LDtoNimonic_AND.
            switch (block.mode)
            {
                case clsItemList.Func.LD:

                    if (block.source == -1)
                    {
                        strLD += "OR " + block.label + "\r\n";
                        Console.WriteLine("OR " + block.label);
                    }
                    else
                    {
                        strLD += "OR " + block.label + "."
                                + block.source + "\r\n";
                        Console.WriteLine("OR " + block.label + "." + block.source);
                    }
                    instruction = new clsNemoniccs(false, true, "LD", block.label);
                    instruction.Source_bit[0] = block.source;
                    break;

                case clsItemList.Func.LDI:
                    if (block.source == -1)
                    {
                        strLD += "ORI " + block.label + "\r\n";
                        Console.WriteLine("ORI " + block.label);
                    }
                    else
                    {
                        strLD += "ORI " + block.label + "."
                                + block.source + "\r\n";
                        Console.WriteLine("ORI " + block.label);
                    }
                    instruction = new clsNemoniccs(false, true, "LDI", block.label);
                    instruction.Source_bit[0] = block.source;
                    break;

                case clsItemList.Func.FB:
                    // FB commands whose clsItemList.Comand code is at or above 0x0090 are written
                    // plainly with the four-argument constructor, and lower codes get an OR
                    // prefix.
                    if (clsItemList.Comand[block.command_No] >= 0x0090)
                    {
                        if (block.source == -1)
                        {
                            strLD += block.command_No + " " + block.label + " " + block.label2 + "\r\n";
                        }
                        else
                        {
                            strLD += block.command_No + " " + block.label + "." + block.source + "-" + block.length + " "
                                    + block.label2 + "." + block.source2 + "\r\n";
                        }

                        instruction = new clsNemoniccs(block.command_No, block.label, block.label2, block.subcmd);
                    }
                    else
                    {
                        if (block.source == -1)
                        {
                            strLD += "OR " + block.command_No + " " + block.label + " " + block.label2 + "\r\n";
                        }
                        else
                        {
                            strLD += "OR " + block.command_No + " " + block.label + "." + block.source + "-" + block.length + " "
                                + block.label2 + "." + block.source2 + "\r\n";
                        }

                        instruction = new clsNemoniccs(false, true, block.command_No, block.label, block.label2, block.subcmd);
                    }
                    


                    instruction.Source_bit = new[] { block.source, block.source2 };
                    instruction.Length = new byte[] { block.length, 0 };
                    break;

                // ORP and ORF write no console trace, unlike OR and ORI, but their objects are
                // built the same way.
                case clsItemList.Func.LDP:
                    if (block.source == -1)
                        strLD += "ORP " + block.label + "\r\n";
                    else
                    {
                        strLD += "ORP " + block.label + "."
                                        + block.source + "\r\n";
                    }
                    instruction = new clsNemoniccs(false, true, "LDP", block.label);
                    instruction.Source_bit[0] = block.source;
                    break;

                case clsItemList.Func.LDF:
                    if (block.source == -1)
                        strLD += "ORF " + block.label + "\r\n";
                    else
                    {
                        strLD +=
                                "ORF " + block.label + "."
                                        + block.source + "\r\n";
                    }
                    instruction = new clsNemoniccs(false, true, "LDF", block.label);
                    instruction.Source_bit[0] = block.source;
                    break;
            }

            if (instruction != null)
            Nemonic.Add(instruction);
        }

        // 指定した場所のOR開始点を削除する
        private void Start_Point_Remove(int Row)
        {
            // Removes only the first point on the given row. The break right after Remove also
            // stops the foreach over this deferred query once the list has changed, which List<T>
            // enumeration would otherwise reject with an InvalidOperationException.
            var sence = from p in OR_Start_Point
                        where p.Y == Row
                        select p;

            foreach (var RemoveLine in sence)
            {
                OR_Start_Point.Remove(RemoveLine);
                break;                
            }
        }

     
        // 次のFBクラスを取得する
        private SortedList<string, CBlock> Get_Next_FB(CBlock cFB)
        {

            // Returns up to eight neighbours of a block, keyed by direction name. A key is missing
            // where the neighbour would lie off the grid, so callers test ContainsKey unless the
            // position guarantees the key.
            clsLine NowLine = project[cFB.Row];
            clsLine beforeLine;
            // List<T> throws ArgumentOutOfRangeException for row -1 and for row Count, and the
            // catch turns that into a missing line.
            try { beforeLine = project[cFB.Row - 1];}
            catch { beforeLine = null;}

            clsLine AfterLine;
            try { AfterLine = project[cFB.Row + 1];}
            catch { AfterLine = null;}



            SortedList<string, CBlock> Return_value = new SortedList<string, CBlock>();

            // 左が存在している場合
            if (cFB.Colum != 0) Return_value.Add("Left", NowLine.block_list[cFB.Colum - 1]);
            

            // At column 9, "Right" wraps to column 0 of the next row, while "UPR" and "DownR" are
            // left out.
            if (cFB.Colum != 9) Return_value.Add("Right", NowLine.block_list[cFB.Colum + 1]);
            else if (AfterLine != null) Return_value.Add("Right", AfterLine.block_list[0]);
            

            // The "UP" key is capitalised differently from "Down", and callers must use these
            // exact spellings.
            if (beforeLine != null)
            {
                Return_value.Add("UP", beforeLine.block_list[cFB.Colum]);
                if (cFB.Colum != 0) Return_value.Add("UPL", beforeLine.block_list[cFB.Colum - 1]);
                if (cFB.Colum != 9) Return_value.Add("UPR", beforeLine.block_list[cFB.Colum + 1]);
            }

            if (AfterLine != null)
            {
                Return_value.Add("Down", AfterLine.block_list[cFB.Colum]);
                if (cFB.Colum != 0) Return_value.Add("DownL", AfterLine.block_list[cFB.Colum - 1]);
                if (cFB.Colum != 9) Return_value.Add("DownR", AfterLine.block_list[cFB.Colum + 1]);
            }

            

            return Return_value;
        }
      

        // 有効FBすべてを返す命令
        // 新しい器機能増設用
        private List<CBlock> Get_Enable_Block()
        {
            // Collects every block whose mode is above ST, across the whole project, in row order.
            List<CBlock> List_Return = new List<CBlock>();

            foreach (clsLine line in project)
            {
                // 命令が入っているブロック
                var FB_Line = from enb in line.block_list
                              where enb.mode > clsItemList.Func.ST
                              select enb;
                // FB_Line is a deferred query, so it is evaluated once for AddRange and again for
                // the loop below.
                List_Return.AddRange(FB_Line);

                
                foreach (CBlock FB_Block in FB_Line)
                {
                    // リレー番号
                    try
                    {
                        // address[0] is parsed from label. A PC prefix drops two characters and
                        // reads decimal, an H prefix drops one and reads hexadecimal, and anything
                        // else drops the first character and reads decimal. Examples: PC12 gives
                        // 12, H1F gives 31. A label that fails to parse, such as ??, leaves
                        // address[0] unchanged.
                        if (FB_Block.label.StartsWith("PC"))
                            FB_Block.address[0] = Convert.ToInt32(FB_Block.label.Remove(0, 2));
                        else if (FB_Block.label.StartsWith("H"))
                            FB_Block.address[0] = Convert.ToInt32(FB_Block.label.Remove(0, 1), 16);
                        else
                            FB_Block.address[0] = Convert.ToInt32(FB_Block.label.Remove(0, 1));
                    }
                    catch
                    {

                    }
                    //リレー番号2
                    try
                    {
                        // address[1] is parsed from label2 by the same rules, in its own try, so a
                        // failure on one label does not skip the other.
                        if (FB_Block.label2.StartsWith("PC"))
                            FB_Block.address[1] = Convert.ToInt32(FB_Block.label2.Remove(0, 2));
                        else if (FB_Block.label2.StartsWith("H"))
                            FB_Block.address[1] = Convert.ToInt32(FB_Block.label2.Remove(0, 1), 16);
                        else
                            FB_Block.address[1] = Convert.ToInt32(FB_Block.label2.Remove(0, 1));
                    }
                    catch
                    {

                    }
                }
            }

            return List_Return;
        }
      

    }

}
