/*
 * Edits and monitors a ladder program held in project as rows of blocks indexed by column 0 to 9.
 * Each row is a clsLine whose controls sit on one scrolling panel, and the last row is the END
 * row. frmLD_KeyDown sets block modes, draws links through Up_flag and Down_flag, and moves the
 * selection held in now_select_block and shift_select_block, recording each change in undolist
 * before making it. F4 removes empty rows, builds mnemonics, checks every used block and, when no
 * errors remain, writes a binary file and a zipped backup. While timer_view runs the form counts
 * as online: each tick copies the bytes stored under Call_Node in Monitorclass.data3 and data4,
 * decodes them into monitor_data and repaints only the blocks whose state changed, using the
 * addresses Get_Enable_Block filled from the labels beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;

namespace LDProgrammer
{
    /// <summary>
    /// Each instance edits the logic named by its Name, which is also the key into share.ld_list
    /// for the logic size, build date, compile_end_flag and the copy saved on build.
    /// </summary>
    public class frmLD : Form
    {
        /// <summary>
        /// Number of ticks counted between connection checks in timer_view_Tick. The counter rises
        /// by one per tick while below this value, and the check runs on the tick that finds it at
        /// 30. With the timer's default 100 ms interval, a check therefore happens every 31st tick,
        /// about every 3.1 seconds.
        /// </summary>
        private const int 強制ONOFFタイムアウト = 30;

        #region publicメソッド
        /// <summary>
        /// オンラインモニタON中ならMonitor情報を返す
        /// </summary>
        /// <returns></returns>
        public MonitorData Get_Monitor_Data()
        {
            // The current monitor_data is handed out only while timer_view runs; offline callers
            // get null, even though the object from the last session still exists.
            if (this.Get_Online_Mode())
            {
                return this.monitor_data;
            }
            return null;
        }
        /// <summary>
        /// オンラインモニターをスタート
        /// </summary>
        /// <returns></returns>
        public bool Monitor_Update_Start()
        {
            // Starts true, so a call made while already online returns true without touching the
            // connection or the blocks.
            bool startret = true;

            if (!this.Get_Online_Mode())
            {
                string ip;

                clstcp_com tcp = null;

                // Resolves the node address for this logic from share and the form name; when that
                // fails, the ping, the connection and the block setup are all skipped and false is
                // returned.
                startret = Monitorclass.used_node_check(share, this.Name, out ip);

                if (startret)
                {
                    startret = false;
                    // The node must answer a ping before any connection is opened.
                    startret = Monitorclass.ping(ip);
                }
                // 通信スタート
                if (startret)
                {
                    tcp = new clstcp_com(ip);
                    // クローンする場合オフラインでも必要
                    if (startret)
                    {
                        // Call_Node is set before the start request and stays set even when the
                        // request fails, since it is also the key the tick uses for
                        // Monitorclass.data3 and data4.
                        Call_Node = ip;
                    }
                    // Pauses the calling thread 300 ms between the successful ping and the
                    // connection.
                    System.Threading.Thread.Sleep(300);
                    if (startret)
                    {
                        tcp.Connect();
                        // Sends this machine's address from frmMain.udp.IPAddr with the start
                        // request, and the connection is closed right after. From here on the tick
                        // reads only the dictionaries under Call_Node and keeps no connection
                        // open.
                        startret = tcp.Monitor_Start(frmMain.udp.IPAddr);
                        tcp.Closed();
                    }
                }

                if (startret)
                {
                    // enable_blocks is cached now and the tick walks only this list, so blocks
                    // given a mode after the start are not monitored until the next start. The
                    // call also refreshes address[0] and address[1] from the labels, which the
                    // tick uses as array indexes.
                    enable_blocks = Get_Enable_Block();
                    foreach (clsLine line in project)
                    {
                        foreach (CBlock block in line.block_list)
                        {
                            // Every block is marked online, but only columns 0 and 9 are repainted
                            // here; the others repaint on the first tick whose status or data
                            // differs from what they last drew.
                            block.online_flag = true;
                            if (block.Colum == 0 || block.Colum == 9)
                            {
                                block.Invalidate();
                                block.Update();
                            }
                        }
                    }
                    // A new MonitorData is created before the timer starts, so the first tick
                    // never writes into null or into the arrays of an earlier session.
                    this.monitor_data = new MonitorData();
                    // Starting the timer is what turns Get_Online_Mode true; there is no other
                    // online flag in this form.
                    this.timer_view.Start();
                }
            }
            return startret;
        }

        /// <summary>
        /// シミュレータにて親フォームより呼ばれる
        /// </summary>
        /// <returns></returns>
        public bool Monitor_Update_Start(string monitor_ip)
        {
            // Same setup as the parameterless start but with the node given by the caller: no node
            // lookup, ping or pause happens before connecting.
            bool startret = true;

            if (!Get_Online_Mode())
            {
                clstcp_com tcp = new clstcp_com(monitor_ip);
                // クローンする場合オフラインでも必要
                Call_Node = monitor_ip;
                tcp.Connect();
                startret = tcp.Monitor_Start(frmMain.udp.IPAddr);
                tcp.Closed();

                if (startret)
                {
                    enable_blocks = Get_Enable_Block();
                    foreach (clsLine line in project)
                    {
                        foreach (CBlock block in line.block_list)
                        {
                            block.online_flag = true;
                            if (block.Colum == 0 || block.Colum == 9)
                            {
                                block.Invalidate();
                                block.Update();
                            }
                        }
                    }
                    this.monitor_data = new MonitorData();
                    this.timer_view.Start();
                }
            }

            return startret;
        }

        public bool Recored_Mode_Start(string monitor_ip)
        {
            // Unlike the monitor starts, this path also clears the force, status and data values
            // on every block, so a recording or replay never shows values left from an earlier
            // session.
            bool startret = true;

            // バッファノード取得出来ればリンクノードのクリア出来る
            // リプレイ開始の場合はオンライン中とする
            if (!Get_Online_Mode())
            {
                clstcp_com tcp = null;

                if (startret)
                {
                    startret = false;
                    // startret is still true here, so the ping always runs and decides whether a
                    // connection is tried.
                    startret = Monitorclass.ping(monitor_ip);
                }

                if (startret)
                {
                    tcp = new clstcp_com(monitor_ip);
                    // クローンする場合オフラインでも必要

                    if (startret)
                    {
                        Call_Node = monitor_ip;
                    }
                    // Same 300 ms pause as in the monitor start, between the ping and the
                    // connection.
                    System.Threading.Thread.Sleep(300);
                    if (startret)
                    {
                        tcp.Connect();
                        startret = tcp.Monitor_Start(frmMain.udp.IPAddr);
                        tcp.Closed();
                    }
                }

                if (startret)
                {
                    // Addnodeに対して通信を行う前なので問題なし
                    Call_Node = monitor_ip;

                    enable_blocks = Get_Enable_Block();
                    foreach (clsLine line in project)
                    {
                        foreach (CBlock block in line.block_list)
                        {
                            // force_flag, forece_value and both status fields are cleared before
                            // the first tick, so each block starts unpowered and unforced.
                            block.force_flag = false;
                            block.forece_value = false;
                            block.online_flag = true;
                            block.now_status = false;
                            block.old_status = false;
                            // New two-element arrays, since the tick writes now_data[0] and
                            // now_data[1] and compares them with old_data at the same indexes.
                            block.now_data = new uint[2];
                            block.old_data = new uint[2];
                            if (block.Colum == 0 || block.Colum == 9)
                            {
                                block.Invalidate();
                                block.Update();
                            }
                        }
                    }
                    this.monitor_data = new MonitorData();
                    this.timer_view.Start();
                }
            }

            return startret;
        }

        /// <summary>
        /// オンラインモニターをストップ
        /// </summary>
        /// <returns></returns>
        public bool Monitor_Update_Stop()
        {
            bool stopret = true;

            if (this.Get_Online_Mode())
            {
                // A fresh connection object for the node used at start is passed to Monitor_Stop
                // along with share and the form name.
                clstcp_com tcp = new clstcp_com(Call_Node);
                stopret = Monitorclass.Monitor_Stop(share, this.Name, tcp);

                // The timer stops whatever Monitor_Stop returned, so the form always goes offline
                // here; the result is only passed back to the caller.
                this.timer_view.Stop();
                foreach (clsLine line in project)
                {
                    foreach (CBlock block in line.block_list)
                    {
                        // Unlike the start, every block is repainted, not only columns 0 and 9,
                        // because each one has to redraw in its offline look.
                        block.online_flag = false;
                        // The next session starts from blank values, as at the first, so the blocks
                        // the start repaints at once show nothing of this session.
                        block.now_status = block.old_status = false;
                        block.now_data = new uint[2];
                        block.old_data = new uint[2];
                        block.Invalidate();
                        block.Update();
                    }
                }
            }

            return stopret;
        }

        /// <summary>
        /// オンラインモニターのモードをブール型で返す
        /// </summary>
        /// <returns></returns>
        public bool Get_Online_Mode()
        {
            // Online state is timer_view.Enabled alone. In this class the timer is started by the
            // three start methods and Start_Replay, and it is stopped only in Monitor_Update_Stop.
            return this.timer_view.Enabled;
        }
        #endregion

        /// <summary>
        /// イベントハンドラー
        /// オンラインモニターメモリデータ取得
        /// 取得したデータを対応するブロックに転送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_view_Tick(object sender, EventArgs e)
        {
            byte[] data;
            byte Xtemp;
            byte Ytemp;
            byte Mtemp;

            #region モニターデータ取得
            // ビット値
            List<byte> bit_bytes = new List<byte>();

            // The dictionary object itself is the lock. The bytes are copied into bit_bytes inside
            // it, so the decoding below reads its own list rather than the stored one.
            lock (Monitorclass.data3)
            {
                // 辞書にキーがあれば
                if (Monitorclass.data3.ContainsKey(this.Call_Node))
                {
                    // Call_Node is the dictionary key, so it has to match the string the data was
                    // stored under. With no entry for it, bit_bytes stays empty and nothing is
                    // decoded this tick.
                    bit_bytes.AddRange(Monitorclass.data3[this.Call_Node]);
                }
            }
            //Pingレスポンス対応
            if (bit_bytes.Any())
            {
                // Reached only when bytes were found; otherwise monitor_data keeps the previous
                // tick's values and the block update further down reuses them. The highest index
                // read is 733, in the S section, so the array must hold at least 734 bytes.
                data = bit_bytes.ToArray();

                #region X接点
                // y runs 0 to 75. X and Y take 62 bytes each, from offsets 3 and 100, and M takes
                // 76 bytes from offset 200. Bit i of byte y becomes point 8*y+i, lowest bit first.
                // For example, data[5] = 0x05 has y = 2, so X_data[16] and X_data[18] become true
                // and X_data[17] and X_data[19] to X_data[23] become false.
                for (int y = 0; y <= 75; y++)
                {
                    // X接点
                    if (y < 62)
                    {
                        Xtemp = data[3 + y];
                        for (int i = 0; i < 8; i++)
                        {
                            // Every bit is written, true or false, so no point keeps a value from
                            // an earlier tick.
                            if (((Xtemp >> i) & 1) == 1)
                            {
                                monitor_data.X_data[(8 * y) + i] = true;
                            }
                            else
                            {
                                monitor_data.X_data[(8 * y) + i] = false;
                            }
                        }

                        #region Y接点
                        // Y接点
                        Ytemp = data[100 + y];
                        for (int i = 0; i < 8; i++)
                        {
                            if (((Ytemp >> i) & 1) == 1)
                            {
                                monitor_data.Y_data[(8 * y) + i] = true;
                            }
                            else
                            {
                                monitor_data.Y_data[(8 * y) + i] = false;
                            }
                        }
                        #endregion
                    }

                    #region M接点
                    // M is decoded for all 76 values of y, outside the y < 62 test, giving points
                    // 0 to 607.
                    Mtemp = data[200 + y];
                    for (int i = 0; i < 8; i++)
                    {
                        if (((Mtemp >> i) & 1) == 1)
                        {
                            monitor_data.M_data[(8 * y) + i] = true;
                        }
                        else
                        {
                            monitor_data.M_data[(8 * y) + i] = false;
                        }
                    }
                    #endregion 
                }
                #endregion

                #region T接点
                // 64 timers and counters share one loop. Their enable bytes sit at 300+i and
                // 540+i, and their two-byte count at 370+2i and 371+2i.
                for (int i = 0; i < 64; i++)
                {
                    // Only a byte equal to exactly 1 counts as enabled; 0, 2 and 0xFF all give
                    // false.
                    if (data[300 + i] == 1)
                    {
                        monitor_data.Timer_EN[i] = true;
                    }
                    else
                    {
                        monitor_data.Timer_EN[i] = false;
                    }
                    // Shift binds tighter than OR, so the first byte is the low half and the
                    // second the high half. Bytes 0x34 at 372 and 0x12 at 373 give Count_data[1] =
                    // 0x1234 = 4660.
                    monitor_data.Count_data[i] = data[370 + 2 * i] | data[371 + 2 * i] << 8;
                    if (data[540 + i] == 1)
                    {
                        monitor_data.Count_EN[i] = true;
                    }
                    else
                    {
                        monitor_data.Count_EN[i] = false;
                    }
                }
                #endregion

                #region C接点
                for (int i = 0; i < 16; i++)
                {
                    // 16 values built the same way from bytes 500 to 531, low byte first, with
                    // their enable bytes at 610 to 625.
                    monitor_data.PCount_data[i] = data[500 + 2 * i] | data[501 + 2 * i] << 8;
                    if (data[610 + i] == 1)
                    {
                        monitor_data.PCount_EN[i] = true;
                    }
                    else
                    {
                        monitor_data.PCount_EN[i] = false;
                    }
                }
                #endregion

                #region SDデータ
                for (int i = 0; i < 100; i++)
                {
                    // SD values are single bytes, copied unchanged from offsets 630 to 729.
                    monitor_data.SD_Data[i] = data[630 + i];
                }
                #endregion

                #region Sデータ
                for (int i = 0; i < 32; i++)
                {
                    // 32 S bits are packed into bytes 730 to 733, lowest bit first. i / 8 picks
                    // the byte and i % 8 the bit, so S_Data[10] is bit 2 of byte 731.
                    if ((data[730 + (i / 8)] & (1 << (i % 8))) == 0)
                    {
                        monitor_data.S_Data[i] = false;
                    }
                    else
                    {
                        monitor_data.S_Data[i] = true;
                    }
                }
                #endregion

            }
            #endregion

            #region D値読み取り
            lock (Monitorclass.data4)
            {
                List<byte> d_bytes = new List<byte>();
                lock (Monitorclass.data4)
                {
                    // 辞書にキーがあれば
                    if (Monitorclass.data4.ContainsKey(this.Call_Node))
                    {
                        d_bytes.AddRange(Monitorclass.data4[this.Call_Node]);
                        // The first three bytes of the stored entry are dropped, and the rest are
                        // D values, one byte per D address. An entry shorter than three bytes
                        // makes RemoveRange throw.
                        d_bytes.RemoveRange(0, 3);
                    }
                }

                if (d_bytes.Any())
                {
                    // D_data is replaced only when at least one byte is left after trimming, so an
                    // entry of exactly three bytes keeps the previous D values. Because the values
                    // are bytes, each D address holds 0 to 255.
                    monitor_data.D_data = d_bytes.ToArray();
                }
            }
            #endregion

            // Only blocks cached by Get_Enable_Block are updated, each through the branch chosen
            // by its mode. The status and data written here are compared with the last drawn
            // values at the end of the loop.
            foreach (CBlock block in enable_blocks)
            {
                #region LDコマンド
                // LD, LDP, OUT and SET show the point's value directly. The label is tested with
                // Contains in the fixed order X, Y, M, D, PC, C, T and then S, and the first match
                // wins. So "PC2", which holds none of X, Y, M or D, is caught by the PC test
                // before the C test.
                if (block.mode == clsItemList.Func.LD || block.mode == clsItemList.Func.LDP || block.mode == clsItemList.Func.OUT || block.mode == clsItemList.Func.SET)
                {
                    #region X
                    if (block.label.Contains("X"))
                    {
                        if (monitor_data.X_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }

                    }
                    #endregion

                    #region Y
                    else if (block.label.Contains("Y"))
                    {
                        if (monitor_data.Y_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region M
                    else if (block.label.Contains("M"))
                    {
                        if (monitor_data.M_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region D
                    else if (block.label.Contains("D"))
                    {
                        // source picks one bit of the D byte. With D_data[5] = 0x08 and source 3,
                        // (0x08 >> 3) & 1 is 1 and the block shows on.
                        if (((monitor_data.D_data[block.address[0]] >> block.source) & 1) == 1)
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region PC
                    else if (block.label.Contains("PC"))
                    {
                        // PC reads PCount_EN, C reads Count_EN and T reads Timer_EN, all indexed
                        // by address[0].
                        if (monitor_data.PCount_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region C
                    else if (block.label.Contains("C"))
                    {
                        if (monitor_data.Count_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region T
                    else if (block.label.Contains("T"))
                    {
                        if (monitor_data.Timer_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region S
                    else if (!block.label.StartsWith("SD"))
                    {
                        // A label that matched none of the earlier letters is read from S_Data
                        // only when it starts with S; any other label leaves now_status as it was.
                        if (block.label.StartsWith("S"))
                        {
                            if (monitor_data.S_Data[block.address[0]])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                        }
                    }
                    #endregion
                }
                #endregion

                #region LDI
                else if (block.mode == clsItemList.Func.LDI || block.mode == clsItemList.Func.LDF || block.mode == clsItemList.Func.RST)
                {
                    #region X
                    // LDI, LDF and RST use the same label order as above but show the inverse:
                    // now_status is true when the point is off.
                    if (block.label.Contains("X"))
                    {
                        if (!monitor_data.X_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region Y
                    else if (block.label.Contains("Y"))
                    {
                        if (!monitor_data.Y_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region M
                    else if (block.label.Contains("M"))
                    {
                        if (!monitor_data.M_data[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region D
                    else if (block.label.Contains("D"))
                    {
                        // RST on D tests the whole byte, not one bit: D_data[4] = 0 gives true and
                        // any non-zero byte gives false. LDI and LDF on D test bit source instead.
                        if (block.mode == clsItemList.Func.RST)
                        {
                            if (monitor_data.D_data[block.address[0]] == 0)
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                        }
                        else
                        {
                            if (((monitor_data.D_data[block.address[0]] >> block.source) & 1) == 0)
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                        }
                    }
                    #endregion

                    #region PC
                    else if (block.label.Contains("PC"))
                    {
                        if (!monitor_data.PCount_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region C
                    else if (block.label.Contains("C"))
                    {
                        if (!monitor_data.Count_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region T
                    else if (block.label.Contains("T"))
                    {
                        if (!monitor_data.Timer_EN[block.address[0]])
                        {
                            block.now_status = true;
                        }
                        else
                        {
                            block.now_status = false;
                        }
                    }
                    #endregion

                    #region S
                    else if (!block.label.StartsWith("SD"))
                    {
                        if (block.label.StartsWith("S"))
                        {
                            if (!monitor_data.S_Data[block.address[0]])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                        }
                    }
                    #endregion
                }
                #endregion

                #region FB
                else if (block.mode == clsItemList.Func.FB)
                {
                    #region 入力1値読み取り
                    // Any exception while reading input 1, such as an address past the end of an
                    // array, is swallowed, and now_data[0] keeps the value from the previous tick.
                    try
                    {
                        // With length above 1, a register value is built from length consecutive D
                        // bytes, the first byte highest. Length 2 with D_data[10] = 0x12 and
                        // D_data[11] = 0x34 gives 0x1234. A uint holds four bytes, so with a
                        // length above 4 the earliest bytes are shifted out.
                        if (block.length > 1)
                        {
                            if (block.label.StartsWith("K") || block.label.StartsWith("H"))
                            {
                                // K and H operands are constants. The value is address[0], which
                                // Get_Enable_Block parsed from the label as decimal for K and
                                // hexadecimal for H, so "K100" gives 100 and "H1F" gives 31.
                                block.now_data[0] = (uint)block.address[0];
                            }
                            else
                            {
                                uint value = 0, next_byte;
                                for (int i = 0; i < block.length; i++)
                                {
                                    next_byte = monitor_data.D_data[block.address[0] + i];
                                    value <<= 8;
                                    value |= next_byte;
                                }
                                block.now_data[0] = value;
                            }
                        }
                        else
                        {
                            if (block.label.StartsWith("K") || block.label.StartsWith("H"))
                            {
                                block.now_data[0] = (uint)block.address[0];
                            }
                            else if (block.label.StartsWith("C"))
                            {
                                // Single-byte reads choose their source by prefix: C reads the
                                // 16-bit count, SD reads the SD byte, and any other label reads
                                // the D byte at address[0].
                                block.now_data[0] = (uint)monitor_data.Count_data[block.address[0]];
                            }
                            else if (block.label.StartsWith("SD"))
                            {
                                block.now_data[0] = monitor_data.SD_Data[block.address[0]];
                            }
                            else
                            {
                                block.now_data[0] = monitor_data.D_data[block.address[0]];
                            }
                        }
                    }
                    catch { }
                    #endregion

                    #region 入力2値読み取り
                    // Input 2 follows the same rules from label2 and address[1], and a failure
                    // likewise keeps now_data[1] from the previous tick.
                    try
                    {
                        if (block.length > 1)
                        {
                            if (block.label2.StartsWith("K") || block.label2.StartsWith("H"))
                            {
                                block.now_data[1] = (uint)block.address[1];
                            }
                            else
                            {
                                uint value = 0, next_byte;
                                for (int i = 0; i < block.length; i++)
                                {
                                    next_byte = monitor_data.D_data[block.address[1] + i];
                                    value <<= 8;
                                    value |= next_byte;
                                }
                                block.now_data[1] = value;
                            }
                        }
                        else
                        {
                            if (block.label2.StartsWith("K") || block.label2.StartsWith("H"))
                            {
                                block.now_data[1] = (uint)block.address[1];
                            }
                            else if (block.label2.StartsWith("SD"))
                            {
                                block.now_data[1] = monitor_data.SD_Data[block.address[1]];
                            }
                            else
                            {
                                block.now_data[1] = monitor_data.D_data[block.address[1]];
                            }
                        }
                    }
                    catch { }
                    #endregion

                    // The command_No text selects the evaluation. The comparisons are unsigned on
                    // the two uint inputs, so D bytes 0x12 and 0x34 read with length 2 equal the
                    // constant K4660 under "EQ (=)".
                    switch (block.command_No)
                    {
                        case "EQ (=)":
                            if (block.now_data[0] == block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "GT (>)":
                            if (block.now_data[0] > block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "GE (>=)":
                            if (block.now_data[0] >= block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "LT (<)":
                            if (block.now_data[0] < block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "LE (<=)":
                            if (block.now_data[0] <= block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "NE (!=)":
                            if (block.now_data[0] != block.now_data[1])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "TON":
                        case "TOF":
                        case "TP":
                            // Timer blocks take their status from Timer_EN at address[0], while
                            // now_data keeps the input values read above.
                            if (monitor_data.Timer_EN[block.address[0]])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }
                            break;
                        case "CTU":
                        case "CTD":
                            // Counters show the enable bit as their status and replace now_data[0]
                            // with the 16-bit count. now_data[1] becomes the K constant or the D
                            // byte, and any other label2 keeps the input-2 value read above.
                            if (monitor_data.Count_EN[block.address[0]])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }

                            block.now_data[0] = (uint)monitor_data.Count_data[block.address[0]];
                            if (block.label2.StartsWith("K"))
                            {
                                block.now_data[1] = (uint)block.address[1];
                            }
                            else if (block.label2.StartsWith("D"))
                            {
                                block.now_data[1] = monitor_data.D_data[block.address[1]];
                            }

                            break;
                        case "MOV":
                            // A MOV block always shows off while monitoring.
                            block.now_status = false;
                            break;
                        case "PCT":
                            // PCT puts its count in now_data[1], not now_data[0], and takes its
                            // status from PCount_EN at address[0].
                            block.now_data[1] = (uint)monitor_data.PCount_data[block.address[0]];
                            if (monitor_data.PCount_EN[block.address[0]])
                            {
                                block.now_status = true;
                            }
                            else
                            {
                                block.now_status = false;
                            }

                            break;
                        default:
                            // Other command names leave now_status as it was on the previous tick.
                            break;
                    }
                }
                #endregion

                #region INC,DEC
                else if (block.mode == clsItemList.Func.INC || block.mode == clsItemList.Func.DEC)
                {
                    // The previous value is copied first, so the check below compares this tick's
                    // D byte with the last one read.
                    block.old_data[0] = block.now_data[0];
                    block.now_data[0] = monitor_data.D_data[block.address[0]];
                }
                #endregion

                #region 再描画処理
                // A block repaints only when its status or either data value differs from what it
                // last drew; the old_* fields are then brought up to date, so an unchanged block
                // costs nothing on later ticks. For example, now_status true with old_status false
                // repaints once and sets old_status to true.
                if (block.now_status != block.old_status || block.now_data[0] != block.old_data[0] || block.now_data[1] != block.old_data[1])
                {
                    block.Invalidate();
                    block.Update();
                    block.old_status = block.now_status;
                    block.old_data[0] = block.now_data[0];
                    block.old_data[1] = block.now_data[1];
                }
                #endregion
            }

            #region PLC強制OFF開始修正
            // The connection check runs once the counter reaches the timeout.
            if (強制ONOFFカウンタ >= 強制ONOFFタイムアウト)
            {
                // A single ping decides the outcome. When it answers, a connect and
                // Monitor_Connect_Check(50) are tried, the connection is always closed in finally,
                // and the counter restarts whatever the check returned.
                if (Monitorclass.ping_once(Call_Node))
                {
                    clstcp_com tcp = new clstcp_com(Call_Node);
                    try
                    {
                        bool Result = tcp.Connect();
                        if (Result)
                        {
                            Result = tcp.Monitor_Connect_Check(50);
                        }
                    }
                    catch { }
                    finally
                    {
                        tcp.Closed();
                    }
                    // Reset only after a successful ping; the failure branch leaves the counter at
                    // the timeout value.
                    強制ONOFFカウンタ = 0;
                }
                else
                {
                    // A failed ping calls the main window's stop handler and reports the error.
                    // The Windows Forms timer raises Tick on the UI thread, so this Invoke runs
                    // the message box there before the method returns.
                    Program.App.stopToolStripMenuItem1_Click(null, null);
                    Invoke(new Action(() =>
                    {
                        MessageBox.Show("Connection Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }));
                    System.Console.WriteLine("切断");
                    return;
                }
            }
            else
            {
                強制ONOFFカウンタ++;
            }
            #endregion
        }

        /// <summary>
        /// Returns every block whose mode is LD or later in the Func order, row by row. As a side
        /// effect it parses label and label2 into address[0] and address[1], which both the monitor
        /// tick and Get_Error_list depend on.
        /// </summary>
        public List<CBlock> Get_Enable_Block()
        {
            List<CBlock> blocks = new List<CBlock>();

            foreach (clsLine line in project)
            {
                // The query is lazy and runs twice, once for AddRange and once for the loop; both
                // runs see the same blocks, since nothing between them changes a mode.
                IEnumerable<CBlock> block_list = line.block_list.Where(b => b.mode >= clsItemList.Func.LD);
                blocks.AddRange(block_list);

                foreach (CBlock block in block_list)
                {
                    try
                    {
                        // A "PC" prefix drops two characters and parses decimal, "H" drops one and
                        // parses hexadecimal, and any other prefix drops one and parses decimal.
                        // So "PC12" gives 12, "H1A" gives 26 and "X17" gives 17. An empty, null or
                        // non-numeric label throws inside the try and leaves the address as it
                        // was.
                        if (block.label.StartsWith("PC"))
                        {
                            block.address[0] = Convert.ToInt32(block.label.Remove(0, 2));
                        }
                        else if (block.label.StartsWith("H"))
                        {
                            block.address[0] = Convert.ToInt32(block.label.Remove(0, 1), 16);
                        }
                        else
                        {
                            block.address[0] = Convert.ToInt32(block.label.Remove(0, 1));
                        }
                    }
                    catch { }

                    // label2 is parsed into address[1] by the same rules.
                    try
                    {
                        if (block.label2.StartsWith("PC"))
                        {
                            block.address[1] = Convert.ToInt32(block.label2.Remove(0, 2));
                        }
                        else if (block.label2.StartsWith("H"))
                        {
                            block.address[1] = Convert.ToInt32(block.label2.Remove(0, 1), 16);
                        }
                        else
                        {
                            block.address[1] = Convert.ToInt32(block.label2.Remove(0, 1));
                        }
                    }
                    catch { }
                }
            }

            return blocks;
        }

        public void Start_Replay(string ip)
        {
            // Replay start with no network step. The blocks are prepared as in the monitor starts,
            // Call_Node becomes ip, and the timer then reads the entries stored under that key.
            enable_blocks = Get_Enable_Block();
            foreach (clsLine line in project)
            {
                foreach (CBlock block in line.block_list)
                {
                    //有効化することで輪切りにならないようにする
                    block.online_flag = true;
                    // now_status is cleared here, but now_data and old_data keep their values,
                    // unlike in Recored_Mode_Start.
                    block.now_status = false;
                    if (block.Colum == 0 || block.Colum == 9)
                    {
                        block.Invalidate();
                        block.Update();
                    }
                }
            }
            this.monitor_data = new MonitorData();
            // Set before the timer starts, so the first tick looks up the right key.
            this.Call_Node = ip;
            this.timer_view.Start();
        }

        // リンクノード用スレッド
        private void waitThread()
        {
            // Runs on its own thread after each handled key. thread_flag stays true for about 20
            // ms, and frmLD_KeyDown ignores keys while it is set, so keys repeated within that
            // window are dropped.
            this.thread_flag = true;
            Thread.Sleep(20);
            this.thread_flag = false;
        }

        #region メンバ変数
        /// <summary>
        /// Cache of monitored blocks, refreshed only when monitoring or replay starts.
        /// </summary>
        private List<CBlock> enable_blocks = new List<CBlock>();
        /// <summary>
        /// Null until a session starts; each start replaces it.
        /// </summary>
        private MonitorData monitor_data;
        /// <summary>
        /// Ticks counted since the last connection check, compared with 強制ONOFFタイムアウト in
        /// timer_view_Tick.
        /// </summary>
        private int 強制ONOFFカウンタ;

        // project
        public List<clsLine> project = new List<clsLine>();

        /// <summary>
        /// Holds one entry per row of project, at the same index. Row inserts in this form change
        /// both lists at the same position, and LineComment_Init and frmLD_FormClosed copy row
        /// numbers and comments between them by index.
        /// </summary>
        public List<lien_parmeter> Logic_param = new List<lien_parmeter>();

        //選択された行
        public int Select_Line = 65535;

        // コンパイラ結果
        private frmBuildResult frmbuild;

        /// <summary>
        /// Static, so all open editors share it. Both FB_Reflesh overloads set it to a row label's
        /// location before laying the rows out again.
        /// </summary>
        public static System.Drawing.Point Last_Location = new Point();
        //CUT&PASTE
        public static List<CBlock> copy_block = new List<CBlock>();
        /// <summary>
        /// Static selection bounds shared by all editors; textbox_line_Click sets Start_Row and
        /// End_Row to the clicked row.
        /// </summary>
        public static int Start_Colum = 0, End_Colum = 0, Start_Row = 0, End_Row = 0;

        /// <summary>
        /// Shared editor state. ld_list is looked up by Name in most places here and by Text in a
        /// few.
        /// </summary>
        private clsshare share;
        /// <summary>
        /// Node address used both as the connection target and as the key into Monitorclass.data3
        /// and data4; empty until a session starts.
        /// </summary>
        public string Call_Node = "";
        /// <summary>
        /// Ten entries; Set_Link_Node gives every block this same array.
        /// </summary>
        public string[] LinkNodes = new string[10];

        // 行カウント用
        int count = 0;

        // undo
        public LinkedList<clsUndo> undolist = new LinkedList<clsUndo>();

        // ファンクションブロックマウスクリック用メンバ変数
        CBlock click_temp = null;
        // Form4の操作フラグ
        public bool Select_Form_flag = false;

        /// <summary>
        /// The thread started by the last handled key, running waitThread.
        /// </summary>
        private Thread m_thread;
        private bool thread_flag = false;

        /// <summary>
        /// When true, Paste first inserts, above the target, as many rows as the copied blocks
        /// span. Row-label clicks and V on the END row set it, and every arrow key clears it.
        /// </summary>
        public bool 貼付け挿入フラグ = false;

        /// <summary>
        /// Points at Command_Input_Show. KeyDown calls it through BeginInvoke, so the input dialog
        /// opens after the key event has finished.
        /// </summary>
        private Action<CBlock, char> Command_Show;

        /// <summary>
        /// The block that keyboard moves and edits start from. shift_select_block, when set, is the
        /// far end of a Shift selection and takes priority over it in KeyDown.
        /// </summary>
        public CBlock now_select_block = null;
        public CBlock shift_select_block = null;

        /// <summary>
        /// Normal-mode input dialog, created on each Command_Input_Show call.
        /// </summary>
        private frmCommandInput frmC;

        //スクロールロック
        bool scroll_lock_flag = false;
        #endregion

        #region 印刷用

        /// <summary>
        /// Zoom saved at the start of printing, since BeginPrint overwrites frmMain.倍率 to fit the
        /// page; EndPrint restores it.
        /// </summary>
        private Double 印刷前倍率 = 1;
        /// <summary>
        /// Rows per page, filled in BeginPrint; PrintPage removes the first entry as each page is
        /// drawn.
        /// </summary>
        List<int> ページ行数リスト = new List<int>();
        private int Max_Page;
        /// <summary>
        /// Index in project of the first row of the next page to print.
        /// </summary>
        private int Last_Row_No;
        private int Now_Page = 1;

        //右クリック中のLineを取得
        public clsLine contextmenu_Line = null;

        #endregion

        #region コントロール
        /// <summary>
        /// Holds the components created with it in InitializeComponent, the context menu and
        /// timer_view, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_labelCom;
        private System.Windows.Forms.ToolStripMenuItem commentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inputToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabel_Size;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripMenuItem copyしたデータの挿入ToolStripMenuItem;
        private System.Drawing.Printing.PrintDocument printDocument1;
        public System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// Its Enabled state is the online flag. No Interval is set in InitializeComponent, so it
        /// ticks at the Windows Forms default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer timer_view;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatus_LogicName;
        #endregion

        /// <summary>
        /// Used for a new logic. InitializeComponent builds the controls, and the name is assigned
        /// after it, replacing the designer's "frmLD".
        /// </summary>
        public frmLD(string Name, clsshare _share)
        {
            share = _share;
            InitializeComponent();
            this.Name = Name;
        }

        public frmLD(clsLDData ldData, clsshare _share)
        {
            // project and Logic_param take the loaded lists themselves, not copies, so rows added
            // or edited here also change ldData.Logic and ldData.Logic_param.
            project = ldData.Logic;
            Logic_param = ldData.Logic_param;
            this.Name = ldData.Name;
            share = _share;

            // パネルの初期化がフォーム初期化メソッドでできないのでここでインスタンス化
            panel = new System.Windows.Forms.Panel();
        }

        /// <summary>
        /// FB-LDエディタ起動時初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLD_Load(object sender, EventArgs e)
        {
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(100, 100);

            //コメント行の描画
            LineComment_Init();

            //最大化を起動時以外で実行すると表示が崩れるので起動からアプリケーションがアイドル状態(8msec経過)になったらする
            Application.Idle += new EventHandler(Application_Idle);

            // The logic size label comes from the share entry for this Name, so that entry must
            // exist before the form loads.
            toolStripLabel_Size.Text = share.ld_list[this.Name].logic_size.ToString();

            toolStripStatus_LogicName.Text = this.Text;

            Command_Show = new Action<CBlock, char>(Command_Input_Show);

            // Selects the first block of the first row, so project must hold at least one row when
            // the form loads.
            now_select_block = project[0].block_list[0];
            shift_select_block = null;
            now_select_block.click_flag = true;
        }
        private void Application_Idle(object sender, EventArgs e)
        {
            // Maximises once and then unsubscribes. Removing with a new delegate works because
            // delegates with the same target and method compare equal.
            this.WindowState = FormWindowState.Maximized;
            Application.Idle -= new EventHandler(Application_Idle);
            //アクティブ化させなければ強制的に親画面をアクティブに出来ないので
            Program.App.Panel_Foucse();

        }
        /// <summary>
        /// ロジック読込時のコメント初期化
        /// </summary>
        private void LineComment_Init()
        {
            //行数を知りたい時はAPIとかに頼らないと取れないらしいのでLinq式で取得する
            foreach (var f in project.Select((line, count) => new { line, count }))
            {
                //落ちてた場合全部むし
                try
                {
                    // The row number text and comment come from the parameter at the same index. A
                    // row with no matching entry throws and is skipped by the catch, while later
                    // rows are still tried.
                    f.line.textbox_line.Text = Logic_param[f.count].No;
                    f.line.lbl_Line_Comment.Text = Logic_param[f.count].comment;
                    // Only a non-empty comment makes the comment label visible; rows with an empty
                    // or null comment are left as clsLine created them.
                    if (Logic_param[f.count].comment != "" && Logic_param[f.count].comment != null)
                    {
                        f.line.Line_Comment_Flag = true;
                        f.line.lbl_Line_Comment.Visible = true;

                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// LinkNode
        /// </summary>
        public void Set_Link_Node()
        {
            // Every block receives a reference to the same LinkNodes array. Later changes to its
            // entries reach all blocks at once, but replacing the array needs another call.
            foreach (clsLine line in project)
            {
                foreach (CBlock block in line.block_list)
                {
                    block.LinkNode = LinkNodes;
                }
            }
        }

        /// <summary>
        /// コメントダブルクリックで記入画面を表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbl_Line_Comment_DoubleClick(object sender, EventArgs e)
        {
            Label tb = (Label)sender;

            frmInputComment f = new frmInputComment(tb.Text);
            f.ShowDialog();
            // A null comment leaves the label and the undo list unchanged.
            if (f.comment != null)
            {
                // Finds the row that owns this label and takes the row index from its first block,
                // so Select_Line points at the edited row for the undo entry.
                foreach (clsLine line in project)
                {
                    if (line.lbl_Line_Comment == tb)
                    {
                        Select_Line = line.block_list[0].Row;
                        break;
                    }
                }
                // The undo entry stores the old text, so it must be recorded before the text is
                // replaced.
                undo.Add_undo_Comment(Select_Line, tb.Text, undolist);

                tb.Text = f.comment;
                // An empty comment hides the row's comment and lays out the rows again from that
                // row down; a non-empty one changes only the text.
                if (tb.Text == "")
                {
                    project[Select_Line].Line_Comment_Flag = false;
                    FB_Reflesh(new Point(), Select_Line);
                }
            }
        }


        /// <summary>
        /// １行追加
        /// </summary>
        public void Add_Line()
        {
            // Appends a blank row, using the field count as its row index. Each row's blocks,
            // number label and comment label are added to the panel as separate controls.
            lien_parmeter param = new lien_parmeter();
            Point Loc = GetLocation();
            clsLine line = new clsLine(this.Name, count, Loc, share, param);
            line.textbox_line.Click += textbox_line_Click;
            line.textbox_line.ContextMenuStrip = contextMenuStrip_labelCom;
            line.lbl_Line_Comment.DoubleClick += lbl_Line_Comment_DoubleClick;
            project.Add(line);
            foreach (Control control in line.block_list)
            {
                panel.Controls.Add(control);
            }
            panel.Controls.Add(line.textbox_line);
            panel.Controls.Add(line.lbl_Line_Comment);

            // count is the index the next appended row receives; FB_Reflesh resets it to
            // project.Count.
            count++;
            // The new parameter goes to the same index as the row, keeping Logic_param aligned
            // with project.
            Logic_param.Add(param);
        }

        /// <summary>
        /// データ読込時のAdd_Line
        /// </summary>
        /// <param name="param"></param>
        public void Add_Line(lien_parmeter param)
        {
            // Same as the parameterless overload, but the parameter is supplied by the caller when
            // loading.
            Point Loc = GetLocation();
            clsLine line = new clsLine(this.Name, count, Loc, share, param);
            line.textbox_line.Click += textbox_line_Click;
            line.textbox_line.ContextMenuStrip = contextMenuStrip_labelCom;
            line.lbl_Line_Comment.DoubleClick += lbl_Line_Comment_DoubleClick;
            project.Add(line);
            foreach (Control control in line.block_list)
            {
                panel.Controls.Add(control);
            }
            panel.Controls.Add(line.textbox_line);

            count++;

            panel.Controls.Add(line.lbl_Line_Comment);
            Logic_param.Add(param);
        }

        /// <summary>
        /// 最終行の作成
        /// </summary>
        public void Add_End_Line()
        {
            // Builds the closing row: columns 0 to 8 become ST and column 9 becomes END. This row
            // gets the click handler but no context menu or comment double-click. Other methods
            // rely on it staying last: Delete_Line refuses it, Copy and Delete skip it, and Tab
            // stops before it.
            lien_parmeter param = new lien_parmeter();
            Point Loc = GetLocation();
            clsLine line = new clsLine(this.Name, count, Loc, share, param);
            line.textbox_line.Click += textbox_line_Click;
            for (int i = 0; i < 9; i++)
            {
                line.block_list[i].mode = clsItemList.Func.ST;
            }
            line.block_list[9].mode = clsItemList.Func.END;
            project.Add(line);
            foreach (Control control in line.block_list)
            {
                panel.Controls.Add(control);
            }
            panel.Controls.Add(line.textbox_line);

            count++;
            panel.Controls.Add(line.lbl_Line_Comment);
            Logic_param.Add(param);
        }

        /// <summary>
        /// 行のテキストボックスクリック時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_line_Click(object sender, EventArgs e)
        {
            // The row number control is a Label, even though its field is called textbox_line.
            Label tb = (Label)sender;
            bool flag;

            // Every block of every row is repainted: blocks of the clicked row get click_flag true
            // and all others false. If no row matches, Select_Line keeps its old value.
            foreach (clsLine item in project)
            {
                flag = false;
                if (item.textbox_line == tb)
                {
                    flag = true;
                    Select_Line = item.block_list.First().Row;
                }

                foreach (CBlock block in item.block_list)
                {
                    block.click_flag = flag;
                    block.Refresh();
                }
            }

            // The static row range becomes the clicked row alone, and the paste flag is armed so
            // that a following paste inserts rows above it.
            Start_Row = Select_Line;
            End_Row = Select_Line;
            貼付け挿入フラグ = true;

        }

        /// <summary>
        /// 次行への位置を取得
        /// </summary>
        /// <returns></returns>
        public Point GetLocation()
        {
            // Returns the first row's label location when there are at least two rows, and (0,0)
            // otherwise; any exception also gives (0,0).
            Point Loc = new Point(0, 0);
            try
            {
                if (project.Count >= 2)
                {
                    clsLine line = project[0];
                    Loc = line.textbox_line.Location;
                }
            }
            catch { }
            return Loc;
        }


        #region 消したい
        /// <summary>
        /// 指定位置のブロックを取得
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="Colum"></param>
        public void GetPictureBox(int Row, int Colum)
        {
            // Stores the block at that row and column in click_temp; out-of-range indexes throw.
            clsLine line = project[Row];
            click_temp = line.block_list[Colum];
        }
        /// <summary>
        /// 指定位置のクリックフラグを設定
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="Colum"></param>
        /// <param name="flag"></param>
        public void Set_click_flag(int Row, int Colum, bool flag)
        {
            // Sets one block's selection mark and repaints it.
            clsLine line = project[Row];
            line.block_list[Colum].click_flag = flag;
            line.block_list[Colum].Refresh();
        }
        #endregion

        /// <summary>
        /// 選択された行にLine追加
        /// </summary>
        public void Insert_Line()
        {
            // 65535 means no row is selected, and then nothing happens.
            if (Select_Line != 65535)
            {
                lien_parmeter param = new lien_parmeter();
                Point Loc = GetLocation();
                clsLine line = new clsLine(this.Name, count, Loc, share, param);
                // 0行目だけは予めLocationを初期化しないと戻る時にxxxが全部0行目に詰まってしまう。
                if (Select_Line == 0)
                {
                    line.textbox_line.Location = new Point(0, 0);
                }
                // The row and its parameter go in at the same index, so both lists shift down
                // together from Select_Line.
                project.Insert(Select_Line, line);
                Logic_param.Insert(Select_Line, param);
                foreach (Control control in line.block_list)
                {
                    panel.Controls.Add(control);
                }
                panel.Controls.Add(line.textbox_line);
                panel.Controls.Add(line.lbl_Line_Comment);

                line.textbox_line.Click += textbox_line_Click;
                line.textbox_line.ContextMenuStrip = contextMenuStrip_labelCom;
                line.lbl_Line_Comment.DoubleClick += lbl_Line_Comment_DoubleClick;

                count++;
                // Carries vertical links through the new row. For each column, when the row above
                // has Down_flag and the old row, now at Select_Line + 1, has Up_flag, the new
                // block gets both flags. At Select_Line 0 there is no row above, the first access
                // throws, and no links are copied.
                try
                {
                    for (int i = 0; i < 10; i++)
                    {
                        CBlock UP = project[Select_Line - 1].block_list[i];
                        CBlock DOWN = project[Select_Line + 1].block_list[i];
                        if (UP.Down_flag && DOWN.Up_flag)
                        {
                            line.block_list[i].Up_flag = true;
                            line.block_list[i].Down_flag = true;
                        }
                    }
                }
                catch { }
                // Lays out again from the inserted row down, which also renumbers the rows and
                // resets count.
                FB_Reflesh(Loc, Select_Line);
            }
        }

        /// <summary>
        /// 行挿入２
        /// </summary>
        /// <param name="count"></param>
        public void Insert_Line(int count)
        {
            if (Select_Line != 65535)
            {
                // start_row keeps the starting row for the final re-layout.
                int start_row = Select_Line;
                Point Loc = GetLocation();
                // Each pass inserts at Select_Line and then moves it down one, so the new rows
                // stack in order. Select_Line 5 with count 3 puts new rows at 5, 6 and 7, the old
                // row 5 ends at 8, and Select_Line finishes at 8.
                for (int i = 0; i < count; i++)
                {
                    lien_parmeter param = new lien_parmeter();

                    clsLine line = new clsLine(this.Name, count, Loc, share, param);

                    // Only the first pass can see Select_Line 0, since it grows on each pass.
                    if (Select_Line == 0)
                    {
                        line.textbox_line.Location = new Point(0, 0);
                    }
                    project.Insert(Select_Line, line);
                    Logic_param.Insert(Select_Line, param);
                    foreach (Control control in line.block_list)
                    {
                        panel.Controls.Add(control);
                    }
                    panel.Controls.Add(line.textbox_line);
                    panel.Controls.Add(line.lbl_Line_Comment);

                    line.textbox_line.Click += textbox_line_Click;
                    line.textbox_line.ContextMenuStrip = contextMenuStrip_labelCom;
                    line.lbl_Line_Comment.DoubleClick += lbl_Line_Comment_DoubleClick;


                    try
                    {
                        for (int e = 0; e < 10; e++)
                        {
                            CBlock UP = project[Select_Line - 1].block_list[e];
                            CBlock DOWN = project[Select_Line + 1].block_list[e];
                            if (UP.Down_flag && DOWN.Up_flag)
                            {
                                line.block_list[e].Up_flag = true;
                                line.block_list[e].Down_flag = true;
                            }
                        }
                    }
                    catch { }
                    Select_Line++;
                }
                // Layout restarts from the first inserted row, held in start_row because
                // Select_Line has moved on.
                FB_Reflesh(Loc, start_row);
            }
        }

        /// <summary>
        /// 選択された行にある行を削除
        /// </summary>
        public void Delete_Line()
        {
            if (Select_Line != 65535)
            {
                // The last row, the END row, cannot be deleted.
                if (Select_Line + 1 == project.Count())
                {
                    return;
                }
                Point Loc = GetLocation();
                if (Select_Line == 0)
                {
                    // When row 0 goes, row 1's label takes row 0's position, so the new layout
                    // starts from the top.
                    project[1].textbox_line.Location = project[0].textbox_line.Location;
                }
                // The row's block and label controls are disposed before the row leaves the list.
                foreach (CBlock block in project[Select_Line].block_list)
                {
                    block.Dispose();
                }
                project[Select_Line].textbox_line.Dispose();
                project[Select_Line].lbl_Line_Comment.Dispose();
                project.RemoveAt(Select_Line);
                // The parameter at the same index is removed through the share entry keyed by the
                // form's Text.
                share.ld_list[this.Text].Logic_param.RemoveAt(Select_Line);

                if (now_select_block != null)
                {
                    // After removal, the row that was below now sits at Select_Line. Because the
                    // END row is never deleted, such a row always exists, and its block in the
                    // selected column, or in column 0, is marked.
                    project[Select_Line].block_list[this.now_select_block.Colum].click_flag = true;
                }
                else
                {
                    project[Select_Line].block_list[0].click_flag = true;
                }
                FB_Reflesh(Loc, Select_Line);
                // Cleared, so the next key handler takes its starting block from the marked blocks
                // instead.
                now_select_block = null;
            }
        }

        /// <summary>
        /// FB再表示（全体）
        /// </summary>
        public void FB_Reflesh()
        {
            // Layout is suspended while every row is repositioned, so the panel lays out only once
            // at the end.
            this.panel.SuspendLayout();

            // フォントサイズ変更
            CBlock.FontSize_Change();

            //前行のパネルサイズを取得
            Last_Location = GetLocation();

            // Rows are renumbered from 0 upward through Line_Reflesh, so count ends equal to
            // project.Count.
            count = 0;
            //各行で画面更新
            foreach (clsLine line in project)
            {
                line.Line_Reflesh(count);
                count++;
            }
            this.panel.ResumeLayout();
        }

        /// <summary>
        /// FB再表示
        /// </summary>
        /// <param name="Init">初期値</param>
        /// <param name="Line_No">開始行位置</param>
        public void FB_Reflesh(Point Init, int Line_No)
        {
            // フォントサイズ変更
            CBlock.FontSize_Change();
            //1行の場合１に調整
            if (Line_No == 0)
            {
                // Line_No 0 is treated as 1 so that Line_No - 1 is a valid index. Line_No 5 takes
                // its position from row 4 and lays out rows 4 onward again.
                Line_No = 1;
            }

            //前行のパネルサイズを取得
            Last_Location = new Point(0, 0);
            try
            {
                if (project.Count >= 2)//1行目の場合エラー起こるから回避
                {
                    clsLine line = project[Line_No - 1];
                    Last_Location = line.textbox_line.Location;
                }
            }
            catch { }

            count = 0;
            this.panel.SuspendLayout();
            //各行で画面更新
            foreach (clsLine line in project)
            {
                // Rows above Line_No - 1 are only counted, not laid out again, so their numbers
                // and positions stay as they were.
                if (count >= (Line_No - 1))
                {
                    line.Line_Reflesh(count);
                }
                count++;
            }
            this.panel.ResumeLayout();
        }

        /// <summary>
        /// 周りにあるFBの取得
        /// </summary>
        /// <param name="cFB"></param>
        /// <returns></returns>
        private SortedList<string, CBlock> Get_Next_FB(CBlock cFB)
        {
            // Neighbours come from the form found through share under the block's own Name.
            frmLD sparfrm = share.ld_list[cFB.Name].frmld;

            clsLine now = sparfrm.project[cFB.Row];

            clsLine up;
            // A row index out of range throws and is caught, leaving up or down null.
            try
            {
                up = sparfrm.project[cFB.Row - 1];
            }
            catch
            {
                up = null;
            }
            clsLine down;
            try
            {
                down = sparfrm.project[cFB.Row + 1];
            }
            catch
            {
                down = null;
            }

            // Keys exist only for neighbours inside the grid: Left unless column 0, Right unless
            // column 9, UP, UPL and UPR when a row above exists, and Down, DownL and DownR when a
            // row below exists. A block on row 0, column 9 gets Left plus, with a row below, Down
            // and DownL. Indexing a missing key throws, so callers that index directly rely on
            // their own row and column checks.
            SortedList<string, CBlock> FB_list = new SortedList<string, CBlock>();

            if (cFB.Colum != 0)
            {
                FB_list.Add("Left", now.block_list[cFB.Colum - 1]);
            }

            if (cFB.Colum != 9)
            {
                FB_list.Add("Right", now.block_list[cFB.Colum + 1]);
            }

            if (up != null)
            {
                FB_list.Add("UP", up.block_list[cFB.Colum]);
                if (cFB.Colum != 0)
                {
                    FB_list.Add("UPL", up.block_list[cFB.Colum - 1]);
                }
                if (cFB.Colum != 9)
                {
                    FB_list.Add("UPR", up.block_list[cFB.Colum + 1]);
                }
            }
            if (down != null)
            {
                FB_list.Add("Down", down.block_list[cFB.Colum]);
                if (cFB.Colum != 0)
                {
                    FB_list.Add("DownL", down.block_list[cFB.Colum - 1]);
                }
                if (cFB.Colum != 9)
                {
                    FB_list.Add("DownR", down.block_list[cFB.Colum + 1]);
                }
            }

            return FB_list;
        }

        /// <summary>
        /// ORラインの処理
        /// </summary>
        /// <param name="cFB"></param>
        private void OR_Line_Write(ref CBlock cFB)
        {
            // Toggles an OR link from this block up to the row above; a block on row 0 has no row
            // above and is left unchanged.
            bool Flag = false;
            if (cFB.Row != 0)
            {
                SortedList<string, CBlock> next = Get_Next_FB(cFB);
                // The block above must at least be a line, ST or later in the Func order, before
                // any link is drawn.
                if (next["UP"].mode >= clsItemList.Func.ST)
                {
                    // An existing link is removed only when the right neighbour is also in use
                    // (mode past ST); otherwise the link is set.
                    if (next["UP"].Down_flag && cFB.Up_flag && next["Right"].mode > clsItemList.Func.ST)
                    {
                        Flag = false;
                    }
                    else
                    {
                        Flag = true;
                    }

                    // The block above and this block get the same flag, so the vertical link is
                    // set or removed at both ends together.
                    next["UP"].Down_flag = Flag;
                    next["UP"].Refresh();
                    cFB.Up_flag = Flag;

                    // Off column 0, the same toggle is applied one column to the left, between the
                    // left block and the block above-left. There it is removed only when both are
                    // linked and the left block is in use.
                    if (cFB.Colum != 0)
                    {
                        if (next["Left"].Up_flag && next["UPL"].Down_flag && next["Left"].mode > clsItemList.Func.ST)
                        {
                            Flag = false;
                        }
                        else
                        {
                            Flag = true;
                        }

                        next["Left"].Up_flag = Flag;
                        next["Left"].Refresh();
                        next["UPL"].Down_flag = Flag;
                        next["UPL"].Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 使わなくなった行を削除
        /// </summary>
        private void UnUsed_Line_Delete()
        {
            this.panel.SuspendLayout();
            List<int> Unused_Row = new List<int>();
            foreach (clsLine item in project)
            {
                // A row counts as unused when every block is Non. The END row holds ST and END, so
                // it is never removed.
                if (!item.block_list.Any(b => b.mode != clsItemList.Func.Non))
                {
                    Unused_Row.Add(item.block_list.First().Row);
                }
            }

            if (Unused_Row.Any())
            {
                // The row numbers are recorded for undo before any row is removed.
                undo.Add_Undo_Build(Unused_Row.ToArray(), undolist);
            }

            int Index = 0;
            foreach (int item in Unused_Row)
            {
                // Rows are collected in project order, and each removal moves the later rows up by
                // one. So the k-th recorded row is found at its number minus k: rows 3 and 7 are
                // removed at 3 and then at 6.
                Select_Line = item - Index;

                if (Select_Line == 0)
                {
                    project[1].textbox_line.Location = project[0].textbox_line.Location;
                }
                foreach (CBlock block in project[Select_Line].block_list)
                {
                    block.Dispose();
                }

                project[Select_Line].textbox_line.Dispose();
                project[Select_Line].lbl_Line_Comment.Dispose();
                project.RemoveAt(Select_Line);
                // The parameter at the same index is removed through the share entry keyed by the
                // form's Text.
                share.ld_list[this.Text].Logic_param.RemoveAt(Select_Line);
                Index++;
            }

            // The selection fields are cleared because their blocks may just have been disposed.
            this.now_select_block = null;
            this.shift_select_block = null;
            this.click_temp = null;

            // When this loop ends, no block in the project is marked.
            foreach (var block in Get_All_Block().Where(b => b.click_flag = true))
            {
                block.click_flag = false;
            }

            // A full layout pass renumbers the remaining rows.
            FB_Reflesh();
        }

        /// <summary>
        /// キー操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void frmLD_KeyDown(object sender, KeyEventArgs e)
        {
            // While online, only arrow keys and Ctrl+F are handled; every other key is refused
            // with a console message.
            if (frmMain.online_flag)
            {
                if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
                {
                    if (e.KeyCode != Keys.F || !e.Control)
                    {
                        Console.WriteLine("オンラインモニタ中は編集出来ません");
                        return;
                    }
                }
            }

            // Keys that arrive while waitThread holds thread_flag are ignored.
            if (!this.thread_flag)
            {
                // ブロック選択のリスト
                List<CBlock> selected_Block_list = this.Get_click_list();

                // クリック取得中（水色）のアイテム取得
                if (selected_Block_list.Count >= 1)
                {
                    // The last marked block in row-major order becomes click_temp.
                    this.click_temp = selected_Block_list.Last();
                }
                else
                {
                    this.click_temp = null;
                }

                // マウスで選択された場合に上書き
                if (shift_select_block != null)
                {
                    click_temp = shift_select_block;
                }
                else if (now_select_block != null)
                {
                    click_temp = now_select_block;
                }
                else
                {
                    now_select_block = click_temp;
                }
                // 最初の1回
                if (e.KeyCode == Keys.F4)
                {
                    // Alt+F4 closes the editor; plain F4 builds.
                    if (e.Alt)
                    {
                        this.Close();
                        return;
                    }

                    // Empty rows are removed before the build, so the mnemonics come from the
                    // compacted rows and the removal is recorded for undo.
                    UnUsed_Line_Delete();

                    // ビルドコメント作成処理追加
                    // 更新日時を取得
                    List<clsNemoniccs> nemonic_list = new List<clsNemoniccs>();
                    using (clsLDtoNemonic lddata = new clsLDtoNemonic(project))
                    {
                        if (lddata.Compile(ref nemonic_list))
                        {
                            System.Console.WriteLine("コンパイル完了");
                            // Each mnemonic counts as 6 bytes, plus 32 fixed bytes: 100 mnemonics
                            // give 632.
                            share.ld_list[this.Name].logic_size = nemonic_list.Count * 6 + 32;
                            toolStripLabel_Size.Text = share.ld_list[this.Name].logic_size.ToString();
                            share.ld_list[this.Name].build_date = System.DateTime.Now;
                        }
                        else
                        {
                            System.Console.WriteLine("コンパイルエラー");
                        }
                    }

                    // 結果をエラーリストビュー表示フォームに登録
                    List<CBlock> Error_list = Get_Error_list();
                    // The result window is created once, refreshed while it is still shown, and
                    // created again if it has been closed; the recreated one is owned by the
                    // parent form.
                    if (frmbuild == null)
                    {
                        frmbuild = new frmBuildResult(Error_list, this);
                        frmbuild.Show(this);
                    }
                    else if (frmbuild.Show_flag)
                    {
                        frmbuild.Create_List(Error_list);
                    }
                    else
                    {
                        frmbuild = new frmBuildResult(Error_list, this);
                        frmbuild.Show(this.ParentForm);
                    }

                    // エラーが無かった場合ソフト書き出しを許可
                    if (Error_list.Count == 0)
                    {
                        share.ld_list[this.Name].compile_end_flag = true;
                    }
                    else
                    {
                        share.ld_list[this.Name].compile_end_flag = false;
                    }

                    // A size of 12000 bytes or more blocks writing, even when there are no errors.
                    if (share.ld_list[this.Name].logic_size >= 12000)
                    {
                        share.ld_list[this.Name].compile_end_flag = false;
                        MessageBox.Show("Created logic size exceeds 12000byte.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    // ニーモニックをコンソールに出力
                    foreach (clsNemoniccs item in nemonic_list)
                    {
                        if (item.AND_Flag)
                        {
                            Console.Write("AND ");
                        }
                        else if (item.OR_Flag)
                        {
                            Console.Write("OR ");
                        }

                        Console.WriteLine(item.Function + " " + item.Argument1 + " " + item.Argument2);
                    }

                    // バイナリ化
                    if (share.ld_list[this.Name].compile_end_flag)
                    {
                        byte[] write_data;

                        // Reached only when compile_end_flag is true; the mnemonics become the
                        // bytes written after the header.
                        CConvertBinary.Convert_to_binary(nemonic_list, out write_data);

                        // FileMode.Create overwrites this logic's .bin file under FilePass\Logic,
                        // and the header block from CreateHeaderBlock is written before the code
                        // bytes.
                        using (FileStream fs = new FileStream(frmMain.FilePass + "\\Logic\\" + this.Name + ".bin", FileMode.Create))
                        using (BinaryWriter writer = new BinaryWriter(fs))
                        {
                            byte[] header_block = CConvertBinary.CreateHeaderBlock(50, this.Name, write_data);
                            writer.Write(header_block);
                            writer.Write(write_data);
                        }

                        // The backup folder is created on first use.
                        if (!System.IO.Directory.Exists(frmMain.FilePass + "\\Logic\\backup\\"))
                        {
                            System.IO.Directory.CreateDirectory(frmMain.FilePass + "\\Logic\\backup\\");
                        }
                        using (FileStream fs = new FileStream(frmMain.FilePass + "\\Logic\\backup\\temp", FileMode.Create))
                        {
                            // A clone of the share entry is serialized with BinaryFormatter to a
                            // temp file, which is then compressed into a backup named after the
                            // logic.
                            clsLDData rp = share.ld_list[this.Name].Clone();
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            bf.Serialize(fs, rp);
                            // Closed before compressing, so the zip step reads the complete file.
                            fs.Close();

                            clsZip.ZipCompression(frmMain.FilePass + "\\Logic\\backup\\temp", frmMain.FilePass + "\\Logic\\backup\\" + this.Name);
                        }
                    }
                }
                else if (e.KeyData == Keys.F12)
                {
                    // F12 hands over to the main window's basic toolbar handler.
                    Program.App.toolStripButton_basic_Click(null, null);
                }

                if (e.Control)
                {
                    // Ctrl+N, O and S end the handler here with no action in this form, and the
                    // debounce thread is not started.
                    if (e.KeyCode == Keys.N)
                    {
                        return;
                    }
                    else if (e.KeyCode == Keys.O)
                    {
                        return;
                    }
                    else if (e.KeyCode == Keys.S)
                    {
                        return;
                    }
                    else if (e.KeyCode == Keys.P)
                    {
                        // Ctrl+P and Ctrl+Z print and undo, then return.
                        this.Print();
                        return;
                    }
                    else if (e.KeyCode == Keys.Z)
                    {
                        this.Undo();
                        return;
                    }
                    else if (e.KeyCode == Keys.F)
                    {
                        // Ctrl+F opens the search window once and brings it forward on later
                        // presses; SuppressKeyPress stops the F from reaching the focused control.
                        e.SuppressKeyPress = true;
                        if (!frmsearch.show_flag)
                        {
                            Program.App.frm_serach = new frmsearch();
                            Program.App.AddOwnedForm(Program.App.frm_serach);
                            Program.App.frm_serach.Show(Program.App);
                        }
                        else
                        {
                            Program.App.frm_serach.Activate();
                        }
                        frmMain.Control_flag = false;
                    }
                    else
                    {
                        // Other Ctrl keys edit around click_temp, and do nothing without one or on
                        // the END row.
                        if (click_temp == null)
                        {
                            return;
                        }

                        if (click_temp.Row != project.Count - 1)
                        {
                            SortedList<String, CBlock> next = Get_Next_FB(click_temp);
                            // The current block and all its neighbours go into one undo entry,
                            // since each Ctrl+arrow below changes several of them.
                            List<CBlock> block_list = new List<CBlock>();
                            block_list.Add(click_temp);
                            block_list.AddRange(next.Values);

                            if (e.KeyCode == Keys.Left)
                            {
                                if (next.ContainsKey("Left"))
                                {
                                    undo.Add_undo(block_list, undolist);
                                    // Ctrl+Left toggles the left block between ST and Non, clears
                                    // its command and moves the mark onto it.
                                    if (next["Left"].mode == clsItemList.Func.ST)
                                    {
                                        next["Left"].mode = clsItemList.Func.Non;
                                    }
                                    else
                                    {
                                        next["Left"].mode = clsItemList.Func.ST;
                                    }
                                    next["Left"].command_No = "";
                                    click_temp.click_flag = false;
                                    next["Left"].click_flag = true;
                                    next["Left"].Invalidate();
                                    next["Left"].Update();
                                    click_temp.Invalidate();
                                    click_temp.Update();
                                }
                            }
                            else if (e.KeyCode == Keys.Right)
                            {
                                if (click_temp.Colum != 9)
                                {
                                    undo.Add_undo(block_list, undolist);
                                    // Ctrl+Right toggles this block between ST and Non, clears its
                                    // command, and moves the mark right when there is a right
                                    // neighbour; column 9 is left alone.
                                    if (click_temp.mode == clsItemList.Func.ST)
                                    {
                                        click_temp.mode = clsItemList.Func.Non;
                                    }
                                    else
                                    {
                                        click_temp.mode = clsItemList.Func.ST;
                                    }
                                    click_temp.command_No = "";
                                    if (next.ContainsKey("Right"))
                                    {
                                        click_temp.click_flag = false;
                                        next["Right"].click_flag = true;
                                        next["Right"].Invalidate();
                                        next["Right"].Update();
                                    }
                                    click_temp.Invalidate();
                                    click_temp.Update();
                                }
                            }
                            else if (e.KeyCode == Keys.Up)
                            {
                                // Ctrl+Up needs a row above and a column to the left, the only
                                // case where both Left and UPL exist. It toggles the vertical link
                                // on the left edge of this block and moves the mark up.
                                if (click_temp.Row != 0 && click_temp.Colum != 0)
                                {
                                    undo.Add_undo(block_list, undolist);
                                    if (next["Left"].Up_flag && next["UPL"].Down_flag)
                                    {
                                        next["Left"].Up_flag = false;
                                        next["UPL"].Down_flag = false;
                                    }
                                    else
                                    {
                                        next["Left"].Up_flag = true;
                                        next["UPL"].Down_flag = true;
                                    }
                                    next["UPL"].Invalidate();
                                    next["UPL"].Update();
                                    next["Left"].Invalidate();
                                    next["Left"].Update();

                                    click_temp.click_flag = false;
                                    next["UP"].click_flag = true;
                                    next["UP"].Invalidate();
                                    next["UP"].Update();
                                    click_temp.Invalidate();
                                    click_temp.Update();
                                }

                            }
                            else if (e.KeyCode == Keys.Down)
                            {
                                if (click_temp.Colum != 0)
                                {
                                    // On the row just above END the link can only be removed, so
                                    // no link ever reaches into the END row. Elsewhere it toggles
                                    // as with Ctrl+Up and the mark moves down.
                                    if (click_temp.Row != project.Count - 2)
                                    {
                                        undo.Add_undo(block_list, undolist);
                                        if (next["Left"].Down_flag && next["DownL"].Up_flag)
                                        {
                                            next["Left"].Down_flag = false;
                                            next["DownL"].Up_flag = false;
                                        }
                                        else
                                        {
                                            next["Left"].Down_flag = true;
                                            next["DownL"].Up_flag = true;
                                        }
                                        next["DownL"].Invalidate();
                                        next["DownL"].Update();
                                        next["Left"].Invalidate();
                                        next["Left"].Update();

                                        click_temp.click_flag = false;
                                        next["Down"].click_flag = true;
                                        next["Down"].Invalidate();
                                        next["Down"].Update();
                                        click_temp.Invalidate();
                                        click_temp.Update();
                                    }
                                    else
                                    {
                                        next["Left"].Down_flag = false;
                                        next["DownL"].Up_flag = false;
                                        next["DownL"].Invalidate();
                                        next["DownL"].Update();
                                        next["Left"].Invalidate();
                                        next["Left"].Update();
                                    }
                                }
                            }
                        }
                    }
                }

                //マウスでクリックしていた一つ前の記憶消す
                if (click_temp == null)
                {
                    // Without a target block the handler ends here, before the debounce thread is
                    // started.
                    return;
                }

                // Unless Shift is held, every other marked block is unmarked, so only click_temp
                // stays selected.
                if (Control.ModifierKeys != Keys.Shift)
                {
                    foreach (var item in selected_Block_list)
                    {
                        if (!Object.Equals(this.click_temp, item))
                        {
                            item.click_flag = false;
                            item.Refresh();
                        }
                    }
                }

                // On the END row the only edit is V, which forces a row-inserting paste above it.
                if (click_temp.Row == project.Count - 1)
                {
                    if (e.KeyCode == Keys.V)
                    {
                        貼付け挿入フラグ = true;
                        this.Paste(click_temp);
                    }
                }
                else
                {
                    if (e.Control)
                    {
                        if (e.KeyCode == Keys.N)
                        {
                            return;
                        }
                        else if (e.KeyCode == Keys.O)
                        {
                            return;
                        }
                        else if (e.KeyCode == Keys.S)
                        {
                            return;
                        }
                        else if (e.KeyCode == Keys.P)
                        {
                            this.Print();
                            return;
                        }
                        else if (e.KeyCode == Keys.Z)
                        {
                            this.Undo();
                            return;
                        }
                    }

                    if (click_temp != null)
                    {
                        // Function keys write one mode into click_temp. Each records undo first
                        // and, when the block was an FB, clears its operands so no FB data stays
                        // with a contact.
                        switch (e.KeyCode)
                        {
                            case Keys.F5:

                                // Column 9 is the output column, so contact keys do nothing there.
                                if (click_temp.Colum == 9)
                                {
                                    break;
                                }
                                // Shift adds an OR link, which changes the blocks above and to the
                                // left, so all neighbours go into the undo entry.
                                if (e.Shift)
                                {
                                    List<CBlock> list = Get_Next_FB(click_temp).Values.ToList();
                                    list.Add(click_temp);
                                    undo.Add_undo(list, this.undolist);
                                }
                                else
                                {
                                    undo.Add_undo(click_temp, undolist);
                                }
                                if (click_temp.mode == clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.command_No = "LD";
                                // Shift+F5 toggles the OR link through OR_Line_Write and then sets
                                // LD; plain F5 only sets LD.
                                if (e.Shift)
                                {
                                    OR_Line_Write(ref click_temp);
                                    click_temp.mode = clsItemList.Func.LD;
                                }
                                else
                                {
                                    click_temp.mode = clsItemList.Func.LD;
                                }
                                click_temp.Refresh();
                                break;

                            case Keys.F6:
                                if (click_temp.Colum == 9)
                                {
                                    break;
                                }
                                if (e.Shift)
                                {
                                    List<CBlock> list = Get_Next_FB(click_temp).Values.ToList();
                                    list.Add(click_temp);
                                    undo.Add_undo(list, this.undolist);
                                }
                                else
                                {
                                    undo.Add_undo(click_temp, undolist);
                                }
                                if (click_temp.mode == clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.command_No = "LDI";
                                if (e.Shift)
                                {
                                    OR_Line_Write(ref click_temp);
                                    click_temp.mode = clsItemList.Func.LDI;
                                    // Up_flag is forced true after the toggle, so Shift+F6 always
                                    // leaves this block linked upward, even when OR_Line_Write
                                    // removed the link on the block above.
                                    click_temp.Up_flag = true;
                                }
                                else
                                {
                                    click_temp.mode = clsItemList.Func.LDI;
                                }
                                click_temp.Refresh();
                                break;

                            case Keys.F7:

                                if (click_temp.Colum == 9)
                                {
                                    break;
                                }


                                if (e.Shift)
                                {
                                    List<CBlock> list = Get_Next_FB(click_temp).Values.ToList();
                                    list.Add(click_temp);
                                    undo.Add_undo(list, undolist);
                                }
                                else
                                {
                                    undo.Add_undo(click_temp, undolist);
                                }
                                if (click_temp.mode == clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.command_No = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.command_No = "LDP";
                                if (e.Shift)
                                {
                                    OR_Line_Write(ref click_temp);
                                    click_temp.mode = clsItemList.Func.LDP;

                                }
                                else
                                {
                                    click_temp.mode = clsItemList.Func.LDP;
                                }
                                click_temp.Refresh();
                                break;

                            case Keys.F8:

                                if (click_temp.Colum == 9)
                                {
                                    break;
                                }
                                if (e.Shift)
                                {
                                    List<CBlock> list = Get_Next_FB(click_temp).Values.ToList();
                                    list.Add(click_temp);
                                    undo.Add_undo(list, undolist);
                                }
                                else
                                {
                                    undo.Add_undo(click_temp, undolist);
                                }
                                if (click_temp.mode == clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.command_No = "LDF";
                                if (e.Shift)
                                {
                                    OR_Line_Write(ref click_temp);
                                    click_temp.mode = clsItemList.Func.LDF;
                                    // As with Shift+F6, the upward flag is forced on after the
                                    // toggle.
                                    click_temp.Up_flag = true;
                                }
                                else
                                {
                                    click_temp.mode = clsItemList.Func.LDF;
                                }
                                click_temp.Refresh();
                                break;

                            case Keys.F9:

                                // OUT goes only in column 9.
                                if (click_temp.Colum != 9)
                                {
                                    break;
                                }

                                undo.Add_undo(click_temp, undolist);
                                if (click_temp.mode == clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.command_No = "OUT";
                                click_temp.mode = clsItemList.Func.OUT;
                                click_temp.Refresh();
                                break;

                            case Keys.F10:

                                undo.Add_undo(click_temp, undolist);
                                // The test is the reverse of the contact keys: operands are
                                // cleared only when the block is not yet an FB, so pressing F10 on
                                // an FB keeps its contents.
                                if (click_temp.mode != clsItemList.Func.FB)
                                {
                                    click_temp.source = -1;
                                    click_temp.source2 = -1;
                                    click_temp.length = 0;
                                    click_temp.length2 = 0;
                                    click_temp.label = "";
                                    click_temp.label2 = "";
                                    click_temp.command_No = "";
                                    click_temp.label3 = "";
                                }
                                click_temp.mode = clsItemList.Func.FB;
                                click_temp.Refresh();
                                e.Handled = true;
                                break;

                            case Keys.F11:

                                SortedList<string, CBlock> FB_List = this.Get_Next_FB(click_temp);
                                List<CBlock> undo_blocks = new List<CBlock>();
                                undo_blocks.Add(this.click_temp);
                                if (FB_List.ContainsKey("Down"))
                                {
                                    undo_blocks.Add(FB_List["Down"]);
                                }
                                if (FB_List.ContainsKey("UP"))
                                {
                                    undo_blocks.Add(FB_List["UP"]);
                                }

                                // The undo entry covers the block and the blocks above and below
                                // it.
                                undo.Add_undo(undo_blocks, undolist);
                                if (click_temp.Colum == 9)
                                {
                                    break;
                                }

                                if (e.Shift)
                                {
                                    // Shift+F11 toggles the link to the block below and moves the
                                    // mark down one row.
                                    if (FB_List.ContainsKey("Down"))
                                    {
                                        if (FB_List["Down"].Up_flag && click_temp.Down_flag)
                                        {
                                            FB_List["Down"].Up_flag = false;
                                            click_temp.Down_flag = false;
                                        }
                                        else
                                        {
                                            FB_List["Down"].Up_flag = true;
                                            click_temp.Down_flag = true;
                                        }

                                        now_select_block.click_flag = false;
                                        now_select_block.Refresh();
                                        now_select_block = FB_List["Down"];
                                        shift_select_block = null;
                                        now_select_block.click_flag = true;
                                        now_select_block.Refresh();
                                    }
                                    click_temp.Refresh();
                                    break;
                                }

                                if (e.Control)
                                {
                                    // Ctrl+F11 toggles the link to the block above without moving
                                    // the mark.
                                    if (FB_List.ContainsKey("UP"))
                                    {
                                        if (FB_List["UP"].Down_flag && click_temp.Up_flag)
                                        {
                                            FB_List["UP"].Down_flag = false;
                                            click_temp.Up_flag = false;
                                        }
                                        else
                                        {
                                            FB_List["UP"].Down_flag = true;
                                            click_temp.Up_flag = true;
                                        }
                                        FB_List["UP"].Refresh();
                                        click_temp.Refresh();
                                    }

                                    break;
                                }

                                // Plain F11 turns the block into a horizontal line, ST, and moves
                                // the mark right; Right exists because column 9 already left the
                                // switch above.
                                click_temp.mode = clsItemList.Func.ST;
                                click_temp.click_flag = false;
                                click_temp.Refresh();
                                now_select_block = FB_List["Right"];
                                shift_select_block = null;
                                now_select_block.click_flag = true;
                                now_select_block.Refresh();
                                break;

                            case Keys.Delete:
                                if (e.Shift || e.Control)
                                {
                                    // Shift+Delete or Ctrl+Delete removes click_temp's row; the
                                    // undo entry takes that row's blocks before they are disposed.
                                    Select_Line = click_temp.Row;

                                    undo.Add_undo_Line(clsUndo.Type.Delete_Line, project[Select_Line].block_list, Select_Line, 1, undolist);
                                    Delete_Line();
                                }
                                else
                                {
                                    // Plain Delete records every marked block for undo and then
                                    // clears them.
                                    undo.Add_undo(selected_Block_list, undolist);
                                    Delete(selected_Block_list);
                                }

                                break;

                            case Keys.Return:
                                // Opens the command dialog, with a space as the first character,
                                // once this key event has finished.
                                this.BeginInvoke(Command_Show, click_temp, ' ');
                                break;

                            //TAB SHIFT
                            case Keys.Tab:

                                // Tab moves to the next block with a mode past ST; Shift+Tab
                                // moves to the previous one.
                                bool Next_On = false;
                                if (this.click_temp != null)
                                {
                                    if (e.Shift)
                                    {
                                        // Shift+Tab searches backwards. In the current row, each
                                        // used block left of click_temp is taken in turn, so the
                                        // nearest one wins; in an earlier row the last used block,
                                        // the rightmost, wins. The scan stops after the first row
                                        // that yielded one.
                                        for (int y = this.click_temp.Row; y >= 0; y--)
                                        {
                                            if (Next_On)
                                            {
                                                break;
                                            }
                                            foreach (CBlock block in project[y].block_list)
                                            {
                                                if (block.mode > clsItemList.Func.ST)
                                                {
                                                    if (y == this.click_temp.Row)
                                                    {
                                                        if (block.Colum < this.click_temp.Colum)
                                                        {
                                                            now_select_block = block;
                                                            shift_select_block = null;
                                                            Next_On = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        now_select_block = block;
                                                        shift_select_block = null;
                                                        Next_On = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Tab searches forwards: the first used block right of
                                        // click_temp in its row, otherwise the first used block of
                                        // a later row. The search stops before the END row.
                                        for (int y = this.click_temp.Row; y < project.Count - 1; y++)
                                        {
                                            if (Next_On)
                                            {
                                                break;
                                            }
                                            foreach (CBlock block in project[y].block_list)
                                            {
                                                if (block.mode > clsItemList.Func.ST)
                                                {
                                                    if (y == this.click_temp.Row)
                                                    {
                                                        if (block.Colum <= this.click_temp.Colum)
                                                        {
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            now_select_block = block;
                                                            shift_select_block = null;
                                                            Next_On = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        now_select_block = block;
                                                        shift_select_block = null;
                                                        Next_On = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // When nothing was found, the selection stays where it was.
                                    if (Next_On)
                                    {
                                        foreach (CBlock item in selected_Block_list)
                                        {
                                            item.click_flag = false;
                                            item.Refresh();
                                        }
                                        now_select_block.click_flag = true;
                                        now_select_block.Refresh();
                                        panel.ScrollControlIntoView(now_select_block);
                                    }
                                }
                                break;
                        }
                    }

                    if (e.Control)
                    {
                        if (selected_Block_list.Any())
                        {
                            // CUT & PASTE
                            if (e.KeyCode == Keys.C)
                            {
                                // Ctrl+C, V and X act on the marked blocks; V pastes at the first
                                // marked block with the paste flag as it stands.
                                Copy(selected_Block_list);
                            }
                            else if (e.KeyCode == Keys.V)
                            {
                                this.click_temp = selected_Block_list.First();
                                Paste(click_temp);
                            }
                            else if (e.KeyCode == Keys.X)
                            {
                                Cut(selected_Block_list);
                            }
                        }
                    }
                    else if (e.KeyValue >= (int)Keys.A && e.KeyValue <= (int)Keys.Z)
                    {
                        // コマンド入力画面を表示
                        this.BeginInvoke(Command_Show, click_temp, System.Convert.ToChar(e.KeyValue));
                    }
                }

                if (e.KeyCode == Keys.Insert)
                {
                    if (e.Shift || e.Control)
                    {
                        // Shift+Insert or Ctrl+Insert adds a blank row above click_temp's row
                        // while the program has fewer than 800 rows, recording the undo entry
                        // first.
                        if (project.Count < 800)
                        {
                            Select_Line = click_temp.Row;
                            undo.Add_undo_Line(clsUndo.Type.Insert_Line, null, Select_Line, 1, undolist);
                            Insert_Line();

                        }
                    }
                }

                if (e.KeyCode == Keys.Left)
                {
                    // Plain arrows move the single mark to the neighbour of now_select_block; with
                    // no neighbour in that direction, the same block is marked again. Shift+arrow
                    // passes the neighbour of now_select_block, or of shift_select_block once one
                    // exists, to the row's Function_Click.
                    貼付け挿入フラグ = false;
                    if (now_select_block != null)
                    {
                        SortedList<string, CBlock> next = Get_Next_FB(now_select_block);
                        if (e.Shift)
                        {
                            if (shift_select_block == null)
                            {
                                if (next.ContainsKey("Left"))
                                {
                                    project[this.click_temp.Row].Function_Click(next["Left"]);
                                }
                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Left"))
                                {
                                    project[shift_select_block.Row].Function_Click(shift_next["Left"]);
                                }
                            }
                        }
                        else
                        {
                            if (shift_select_block == null)
                            {
                                now_select_block.click_flag = false;
                                now_select_block.Refresh();
                                if (next.ContainsKey("Left"))
                                {
                                    now_select_block = next["Left"];
                                }
                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Left"))
                                {
                                    foreach (CBlock item in selected_Block_list)
                                    {
                                        item.click_flag = false;
                                        item.Refresh();
                                    }

                                    now_select_block = shift_next["Left"];
                                }
                            }
                            // Any Shift selection ends when the mark moves.
                            shift_select_block = null;
                            now_select_block.click_flag = true;
                            now_select_block.Refresh();
                            panel.ScrollControlIntoView(now_select_block);
                        }
                    }
                }
                else if (e.KeyCode == Keys.Right)
                {
                    貼付け挿入フラグ = false;
                    if (now_select_block != null)
                    {
                        SortedList<string, CBlock> next = Get_Next_FB(now_select_block);
                        if (e.Shift)
                        {
                            if (shift_select_block == null)
                            {
                                if (next.ContainsKey("Right"))
                                {
                                    project[this.click_temp.Row].Function_Click(next["Right"]);
                                }
                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Right"))
                                {
                                    project[shift_select_block.Row].Function_Click(shift_next["Right"]);
                                }
                            }
                        }
                        else
                        {

                            if (shift_select_block == null)
                            {
                                now_select_block.click_flag = false;
                                now_select_block.Refresh();
                                if (next.ContainsKey("Right"))
                                {
                                    now_select_block = next["Right"];
                                }
                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Right"))
                                {
                                    foreach (CBlock item in selected_Block_list)
                                    {
                                        item.click_flag = false;
                                        item.Refresh();
                                    }
                                    now_select_block = shift_next["Right"];
                                }
                            }
                            shift_select_block = null;
                            now_select_block.click_flag = true;
                            now_select_block.Refresh();
                            panel.ScrollControlIntoView(now_select_block);

                        }
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    貼付け挿入フラグ = false;
                    if (now_select_block != null)
                    {
                        SortedList<string, CBlock> next = Get_Next_FB(now_select_block);
                        if (e.Shift)
                        {
                            if (shift_select_block == null)
                            {
                                if (next.ContainsKey("UP"))
                                {
                                    project[this.click_temp.Row].Function_Click(next["UP"]);
                                }

                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("UP"))
                                {
                                    project[shift_select_block.Row].Function_Click(shift_next["UP"]);
                                }
                            }
                            if (shift_select_block != null)
                            {
                                // When the row shows a comment, its comment label is scrolled into
                                // view instead of the block.
                                if (project[shift_select_block.Row].Line_Comment_Flag)
                                {
                                    panel.ScrollControlIntoView(project[shift_select_block.Row].lbl_Line_Comment);
                                }
                                else
                                {
                                    panel.ScrollControlIntoView(shift_select_block);
                                }
                            }

                        }
                        else
                        {
                            if (shift_select_block == null)
                            {
                                now_select_block.click_flag = false;
                                now_select_block.Refresh();
                                if (next.ContainsKey("UP"))
                                {
                                    now_select_block = next["UP"];
                                }

                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("UP"))
                                {
                                    foreach (CBlock item in selected_Block_list)
                                    {
                                        item.click_flag = false;
                                        item.Refresh();
                                    }
                                    now_select_block = shift_next["UP"];
                                }
                            }

                            shift_select_block = null;
                            now_select_block.click_flag = true;
                            now_select_block.Refresh();
                            if (project[now_select_block.Row].Line_Comment_Flag)
                            {
                                panel.ScrollControlIntoView(project[now_select_block.Row].lbl_Line_Comment);
                            }
                            else
                            {
                                panel.ScrollControlIntoView(now_select_block);
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    貼付け挿入フラグ = false;
                    if (now_select_block != null)
                    {
                        SortedList<string, CBlock> next = Get_Next_FB(now_select_block);
                        if (e.Shift)
                        {
                            if (shift_select_block == null)
                            {
                                if (next.ContainsKey("Down"))
                                {
                                    project[this.click_temp.Row].Function_Click(next["Down"]);
                                }

                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Down"))
                                {
                                    project[shift_select_block.Row].Function_Click(shift_next["Down"]);
                                }
                            }


                        }
                        else
                        {
                            if (shift_select_block == null)
                            {
                                now_select_block.click_flag = false;
                                now_select_block.Refresh();
                                if (next.ContainsKey("Down"))
                                {
                                    now_select_block = next["Down"];
                                }
                            }
                            else
                            {
                                SortedList<string, CBlock> shift_next = Get_Next_FB(shift_select_block);
                                if (shift_next.ContainsKey("Down"))
                                {
                                    foreach (CBlock item in selected_Block_list)
                                    {
                                        item.click_flag = false;
                                        item.Refresh();
                                    }
                                    now_select_block = shift_next["Down"];
                                }
                            }
                            shift_select_block = null;
                            now_select_block.click_flag = true;
                            now_select_block.Refresh();
                            panel.ScrollControlIntoView(now_select_block);
                        }
                    }
                }

                // スレッドを使用して重処理を防ぐ
                var ts = new ThreadStart(this.waitThread);
                // Starts the 20 ms debounce after every key that got this far.
                this.m_thread = new Thread(ts);
                m_thread.Start();
            }
        }

        /// <summary>
        /// 選択中のアイテムをリストに格納
        /// </summary>
        /// <returns></returns>
        public List<CBlock> Get_click_list()
        {
            // Marked blocks in row-major order, rows from the top and columns left to right, so
            // Last() is the lowest, rightmost one.
            List<CBlock> click_blocks = new List<CBlock>();

            foreach (clsLine line in this.project)
            {
                click_blocks.AddRange(line.block_list.Where((block) => block.click_flag));
            }

            return click_blocks;
        }

        /// <summary>
        /// ロジックパネルをアクティブ化
        /// </summary>
        public void block_Focuse(CBlock block)
        {
            // Unmarks every other block, then marks the given one and scrolls to it.
            foreach (clsLine line in project)
            {
                IEnumerable<CBlock> Click_Block = line.block_list.Where(B => B.click_flag);
                if (Click_Block.Any())
                {
                    foreach (CBlock click in Click_Block)
                    {
                        if (click != block)
                        {
                            click.click_flag = false;
                            click.Refresh();
                        }
                    }
                }
            }

            block.click_flag = true;
            block.Refresh();
            panel.ScrollControlIntoView(block);

        }

        /// <summary>
        /// 入力BOXでシェレータにキー入力を渡す
        /// </summary>
        public void Command_Input_Show(CBlock select_block, char c)
        {
            // アイテム書き換えフォーム
            if (select_block != null)
            {
                //通常モード
                frmC = new frmCommandInput(select_block, c, share.ld_list[this.Name]);

                // 親フォームにて位置決め
                frmC.Owner = this;
                // The dialog is created and placed before the visibility checks below, so it may
                // be built and then not shown.
                frmC.Location = select_block.Parent.PointToScreen(select_block.Bounds.Location);
                // 親フォームからはみ出した分を戻す
                int Screen_Right = Screen.GetBounds(this).X + Screen.GetWorkingArea(this).Width;
                // Screen_Right and Screen_Bottom are the right and bottom edges of the working
                // area on the screen that shows this form, and the dialogs are pushed back inside
                // them. A screen at X 1920 with a working width of 1920 gives 3840.
                int Screen_Bottom = Screen.GetBounds(this).Y + Screen.GetWorkingArea(this).Height;
                // A dialog that hangs past the working area's right or bottom edge is moved back
                // inside. With Screen_Right 1920 and a 400-wide dialog at X 1700, X becomes 1520.
                if (frmC.Location.X + frmC.Size.Width > Screen_Right)
                {
                    frmC.Location = new Point(Screen_Right - frmC.Size.Width, frmC.Location.Y);
                }
                if (frmC.Location.Y + frmC.Size.Height > Screen_Bottom)
                {
                    frmC.Location = new Point(frmC.Location.X, Screen_Bottom - frmC.Size.Height);
                }
                frmC.StartPosition = FormStartPosition.Manual;

                // No dialog opens for a block scrolled out of view: one left of the panel, more
                // than half its height above the top, or starting at or below the panel's bottom.
                // With a 40-pixel block, a Y of -15 still opens, since -15 + 20 = 5, while -25
                // does not.
                if (select_block.Bounds.Location.X < 0 || select_block.Bounds.Location.Y + (select_block.Height >> 1) < 0)
                {
                    return;
                }

                if (select_block.Bounds.Location.Y >= this.panel.Size.Height)
                {
                    return;
                }

                //アドバンスモード
                frmAdvanceMode F;
                // Advanced mode uses frmAdvanceMode and ignores frmC.
                if (frmMain.advanced_mode)
                {
                    F = new frmAdvanceMode(c, select_block, share.ld_list[this.Name]);
                    F.Location = select_block.Parent.PointToScreen(select_block.Bounds.Location);
                    // 親フォームからはみ出した分を戻す
                    if (F.Location.X + F.Size.Width > Screen_Right)
                    {
                        F.Location = new Point(Screen_Right - F.Size.Width, F.Location.Y);
                    }
                    if (F.Location.Y + F.Size.Height > Screen_Bottom)
                    {
                        F.Location = new Point(F.Location.X, Screen_Bottom - F.Size.Height);
                    }
                    if (DialogResult.OK == F.ShowDialog())//画面表示
                    {
                        // An OR entry needs a used block (mode past ST) above it; otherwise an
                        // error is shown and the block stays unchanged. On row 0 there is no UP
                        // entry, so the OR flag has no effect.
                        if (F.OR_Flag)
                        {
                            SortedList<string, CBlock> next = Get_Next_FB(select_block);

                            if (next.ContainsKey("UP"))
                            {
                                if (next["UP"].mode > clsItemList.Func.ST)
                                {
                                    next["UP"].Down_flag = true;
                                    next["UP"].Invalidate();
                                    next["UP"].Update();
                                    if (next.ContainsKey("UPL"))
                                    {
                                        next["UPL"].Down_flag = true;
                                        next["Left"].Up_flag = true;
                                        next["UPL"].Invalidate();
                                        next["UPL"].Update();
                                        next["Left"].Invalidate();
                                        next["Left"].Update();
                                    }
                                    select_block.Up_flag = true;
                                }
                                else
                                {
                                    MessageBox.Show("Error");
                                    return;
                                }
                            }
                        }

                        // Undo is recorded after any OR links are drawn and just before the
                        // block's fields are overwritten.
                        undo.Add_undo(select_block, undolist);

                        select_block.label = F.update_param.label;
                        select_block.label2 = F.update_param.label2;
                        select_block.mode = F.update_param.mode;
                        select_block.source = F.update_param.source;
                        select_block.source2 = F.update_param.source2;
                        select_block.length = F.update_param.length;
                        select_block.command_No = F.update_param.command_No;
                        select_block.subcmd = F.sub_cmd;
                        select_block.label3 = F.update_param.label3;

                        // On the calls from KeyDown, select_block and click_temp are the same
                        // block. Outside column 9 the mark moves to the right neighbour, so
                        // entries can be typed along a row.
                        if (click_temp.Colum < 9)
                        {
                            SortedList<string, CBlock> next = Get_Next_FB(click_temp);

                            if (next.ContainsKey("Right"))
                            {
                                this.click_temp.click_flag = false;
                                next["Right"].click_flag = true;

                                next["Right"].Invalidate();
                                next["Right"].Update();
                                now_select_block = next["Right"];
                                shift_select_block = null;
                            }
                        }
                        else
                        {
                            now_select_block = this.click_temp;
                            this.shift_select_block = null;
                        }
                        // Cleared so the block is drawn without its error mark until the next
                        // build checks it again.
                        select_block.error_flag = false;
                        select_block.Invalidate();
                        select_block.Update();
                    }
                }
                else if (DialogResult.OK == frmC.ShowDialog())//画面表示
                {
                    // In normal mode, undo is recorded first and then the dialog's values
                    // overwrite the block.
                    undo.Add_undo(select_block, undolist);

                    select_block.label = frmC.update_param.label;
                    select_block.label2 = frmC.update_param.label2;
                    select_block.mode = frmC.update_param.mode;
                    select_block.source = frmC.update_param.source;
                    select_block.source2 = frmC.update_param.source2;
                    select_block.length = frmC.update_param.length;
                    select_block.command_No = frmC.update_param.command_No;
                    select_block.subcmd = frmC.sub_cmd;
                    select_block.label3 = frmC.update_param.label3;

                    SortedList<string, CBlock> next = Get_Next_FB(click_temp);

                    // The mark moves right when there is a right neighbour; in column 9 it stays.
                    if (next.ContainsKey("Right"))
                    {
                        this.click_temp.click_flag = false;
                        next["Right"].click_flag = true;

                        next["Right"].Invalidate();
                        next["Right"].Update();
                        now_select_block = next["Right"];
                        shift_select_block = null;
                    }
                    else
                    {
                        now_select_block = this.click_temp;
                        this.shift_select_block = null;
                    }
                    select_block.error_flag = false;
                    select_block.Invalidate();
                    select_block.Update();
                }
                //スキャンで
                frmMain.Shift_flag = false;
                frmMain.Control_flag = false;
            }
        }

        /// <summary>
        /// ロジックパネルにフォーカス
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLD_MouseEnter(object sender, EventArgs e)
        {
            // Takes focus when the pointer enters, so key events reach this form.
            this.Focus();
        }


        /// <summary>
        /// 複数起動時に画面保存を行わない設定なら呼ばれる
        /// </summary>
        /// <param name="Param"></param>
        public void Copy_Parameter(frmLD Param)
        {
            // Lays the rows out again and registers this form, its rows and its parameters in
            // share under Text.
            FB_Reflesh();
            share.ld_list[this.Text].frmld = this;
            share.ld_list[this.Text].Logic = project;
            share.ld_list[this.Text].Logic_param = this.Logic_param;
        }

        #region アイテム操作

        public void Cut(List<CBlock> select_blocks)
        {
            // One undo entry covers both the copy and the clearing.
            undo.Add_undo(select_blocks, undolist);
            Copy(select_blocks);
            Delete(select_blocks);
        }

        public void Copy(List<CBlock> select_blocks)
        {
            //選択中のアイテム保存用リストを初期化
            copy_block = new List<CBlock>();

            block_parm param;
            CBlock copy;

            // 選択中のアイテムを保存しておく(プロパティの処理なのでdataclass渡してない。)
            foreach (CBlock item in select_blocks)
            {
                // The END row is never copied.
                if (item.Row < project.Count - 1)
                {
                    param = new block_parm();
                    // Each copy is a detached CBlock at (0,0) that keeps the source row and
                    // column, which Paste uses to rebuild the shape.
                    copy = new CBlock(item.Colum, item.Row, new Point(0, 0), ref param
                    , false);
                    copy.mode = item.mode;
                    copy.source = item.source;
                    copy.source2 = item.source2;
                    copy.Up_flag = item.Up_flag;
                    copy.Down_flag = item.Down_flag;
                    copy.command_No = item.command_No;
                    copy.label = item.label;
                    copy.label2 = item.label2;
                    copy.label3 = item.label3;
                    copy.length = item.length;
                    copy.subcmd = item.subcmd;
                    copy_block.Add(copy);
                }
            }
        }
        public void Paste(CBlock ctr)
        {
            // With nothing copied, Paste does nothing.
            if (copy_block.Any())
            {
                //貼り付ける時に、アイテムを挿入するかどうか(ctrlCVキーとショートカットの動作を無くす為に追加)
                if (貼付け挿入フラグ)
                {
                    int row_count = 0;
                    //貼付け行を選択しボタン押すと行上に行挿入
                    row_count = copy_block.Last().Row - copy_block.First().Row + 1;
                    // No rows are inserted or pasted if the program would reach 800 rows.
                    if (row_count + project.Count >= 800)
                    {
                        return;
                    }
                    for (int i = 0; i < row_count; i++)
                    {
                        // Each insert goes at ctr's current row, and the new layout renumbers ctr
                        // one row down, so all new rows stack above ctr.
                        Select_Line = ctr.Row;
                        this.Insert_Line();
                    }
                    // After row_count inserts, ctr has moved down row_count rows, so
                    // ctr.Row - row_count is the first inserted row and pasting starts there.
                    ctr = project[ctr.Row - row_count].block_list[ctr.Colum];
                    // Recorded as an insert of row_count rows starting at the first new row, so
                    // Undo deletes them.
                    undo.Add_undo_Line(clsUndo.Type.Insert_Line, null, ctr.Row, row_count, undolist);
                }

                //コピー元アイテムの行カテゴリを記憶。
                int prev_row = -1;
                CBlock target = null;

                bool Over_flag = false;
                if (!貼付け挿入フラグ)
                {
                    //Cut&paste//貼り付け先の範囲全チェック
                    var rindex_list = copy_block.Select(b => b.Row);
                    var colum_list = copy_block.Select(b => b.Colum);
                    int row_block_count = rindex_list.Max() - rindex_list.Min();
                    int Colum_block_count = colum_list.Max() - colum_list.Min();
                    List<CBlock> PasteRange = new List<CBlock>();
                    for (int i = 0; i <= row_block_count; i++)
                    {
                        for (int j = 0; j <= Colum_block_count; j++)
                        {
                            try
                            {
                                PasteRange.Add(project[i + ctr.Row].block_list[j + ctr.Colum]);
                            }
                            catch { }
                        }
                    }
                    undo.Add_undo(PasteRange, this.undolist);

                }

                // Placement follows the copy's order. The first block lands on ctr, each change of
                // source row moves one row down and back to ctr's column, and each further block
                // in the same row goes one column right. Copies of (4,2), (4,3) and (5,2) pasted
                // at (10,6) land on (10,6), (10,7) and (11,6).
                foreach (CBlock block in copy_block)
                {
                    if (prev_row == -1)//最初の初期化時
                    {
                        target = ctr;
                    }
                    else if (prev_row != block.Row)//最初の値以外で前配列と違う時
                    {
                        // Pasting stops before the END row: from the row just above it, moving
                        // down breaks the loop.
                        if (target.Row + 1 >= project.Count - 1)
                        {
                            break;
                        }
                        target = project[target.Row + 1].block_list[ctr.Colum];
                        Over_flag = false;
                    }
                    else if (target.Colum + 1 <= 9)//前配列の時且つ最終列以外
                    {
                        target = project[target.Row].block_list[target.Colum + 1];
                        Over_flag = false;
                    }
                    else
                    {
                        // Blocks that would go past column 9 are dropped until the source row
                        // changes.
                        Over_flag = true;
                    }

                    if (!Over_flag)
                    {
                        target.mode = block.mode;
                        target.label = block.label;
                        target.label2 = block.label2;
                        target.label3 = block.label3;
                        target.command_No = block.command_No;
                        target.length = block.length;
                        target.length2 = block.length2;
                        target.source = block.source;
                        target.source2 = block.source2;
                        target.Up_flag = block.Up_flag;
                        target.Down_flag = block.Down_flag;
                        target.subcmd = block.subcmd;

                        target.Refresh();
                    }
                    prev_row = block.Row;
                }
            }
        }
        public void Delete(List<CBlock> click_list)
        {
            // Clears each marked block to Non, with no links or operands; the END row is left
            // alone.
            foreach (CBlock block in click_list)
            {
                if (block.Row < project.Count - 1)
                {
                    block.mode = clsItemList.Func.Non;
                    block.Up_flag = false;
                    block.Down_flag = false;
                    block.command_No = "";
                    block.label = "";
                    block.label2 = "";
                    block.label3 = "";
                    block.source = -1;
                    block.source2 = -1;
                    block.length = 0;
                    block.length2 = 0;
                    block.Refresh();
                    block.error_flag = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// マウスホイールによる画面スクロール
        /// </summary>
        /// <param name="move"></param>
        public void FormScroll(int move)
        {
            //スクロールロック中でなければ処理実行
            if (!scroll_lock_flag)
            {
                // The flag keeps a nested call from running while this one is in progress.
                scroll_lock_flag = true;
                if (Control.ModifierKeys == Keys.Control)
                {
                    // Ctrl+wheel zooms in steps of 0.25 between 0.5 and 1.25. At 1.0 one step up
                    // gives 1.25, and a further step up leaves it there.
                    if (move > 0)
                    {
                        if (frmMain.倍率 < 1.25)
                        {
                            frmMain.倍率 += 0.25;
                        }
                    }
                    else
                    {
                        if (frmMain.倍率 > 0.5)
                        {
                            frmMain.倍率 -= 0.25;
                        }
                    }
                    // Each zoom of 50, 75, 100 or 125 percent maps to fixed main and comment font
                    // sizes, and FB_Reflesh then redraws every row with them.
                    int rate = (int)(frmMain.倍率 * 100);
                    switch (rate)
                    {
                        case 50:
                            frmMain.FontSize_Main = 5;
                            frmMain.FontSize_Comment = 4;
                            break;
                        case 75:
                            frmMain.FontSize_Main = 7;
                            frmMain.FontSize_Comment = 6;
                            break;
                        case 100:
                            frmMain.FontSize_Main = 9;
                            frmMain.FontSize_Comment = 8;
                            break;
                        case 125:
                            frmMain.FontSize_Main = 10;
                            frmMain.FontSize_Comment = 9;
                            break;
                    }
                    this.FB_Reflesh();
                }
                else
                {
                    panel.VerticalScroll.Minimum = 260;
                    panel.VerticalScroll.Maximum = 260;
                    // Without Ctrl, each wheel notch scrolls 260 pixels, held at 0 at the top and
                    // at the maximum at the bottom.
                    if (move > 0)
                    {
                        if (panel.VerticalScroll.Value - 260 >= 0)
                        {
                            panel.VerticalScroll.Value -= 260;
                        }
                        else
                        {
                            // 逆方向へのスクロールを防ぐ
                            panel.AutoScrollPosition = new Point(0, 0);
                            panel.VerticalScroll.Value = 0;
                        }
                    }
                    else
                    {
                        if (panel.VerticalScroll.Value + 260 <= panel.VerticalScroll.Maximum)
                        {
                            panel.VerticalScroll.Value += 260;
                        }
                        else
                        {
                            panel.VerticalScroll.Value = panel.VerticalScroll.Maximum;
                        }
                    }
                }

                scroll_lock_flag = false;
            }
        }


        /// <summary>
        /// 右クリックでコメントメニューを表示するための行取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip_labelCom_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu opens from a row label. That row is remembered and selected as a click
            // would select it, which sets Select_Line and arms the row-inserting paste for the
            // Paste ( Insert ) item.
            Label tb = (Label)contextMenuStrip_labelCom.SourceControl;

            foreach (clsLine item in project)
            {
                if (item.textbox_line == tb)
                {
                    contextmenu_Line = item;
                    this.textbox_line_Click(contextmenu_Line.textbox_line, null);
                    break;
                }
            }
        }

        /// <summary>
        /// View
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows or hides the comment of the row the menu was opened on.
            contextmenu_Line.Line_Comment_Flag = !contextmenu_Line.Line_Comment_Flag;
            this.FB_Reflesh();
        }


        /// <summary>
        /// Input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The comment is shown before the dialog opens, so it stays visible even if the dialog
            // is cancelled.
            this.contextmenu_Line.Line_Comment_Flag = true;
            frmInputComment f = new frmInputComment(contextmenu_Line.lbl_Line_Comment.Text);
            f.ShowDialog();
            if (f.comment != null)
            {
                // Select_Line was set when the menu opened, so the undo entry points at this row.
                undo.Add_undo_Comment(Select_Line, contextmenu_Line.lbl_Line_Comment.Text, undolist);

                contextmenu_Line.lbl_Line_Comment.Text = f.comment;
                //最後文字空だったら非アクティブ化
                if (contextmenu_Line.lbl_Line_Comment.Text == "")
                {
                    contextmenu_Line.Line_Comment_Flag = false;
                }
            }
            this.FB_Reflesh();
        }



        private void frmLD_FormClosing(object sender, FormClosingEventArgs e)
        {

            // The editor cannot close while online; monitoring must be stopped first.
            if (Get_Online_Mode())
            {
                e.Cancel = true;
                return;
            }


        }

        private void frmLD_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops a running session before the controls are disposed.
            if (Get_Online_Mode())
            {
                this.Monitor_Update_Stop();
            }

            //保持してたコメント読み込む
            foreach (var item in project.Select((line, count) => new { line, count }))
            {
                // Row numbers and comments go back into Logic_param by index, which needs at least
                // as many entries as there are rows.
                Logic_param[item.count].No = project[item.count].textbox_line.Text;
                Logic_param[item.count].comment = project[item.count].lbl_Line_Comment.Text;
            }

            // The build result window is closed and disposed along with the editor.
            if (frmbuild != null)
            {
                frmbuild.Close();
                frmbuild.Dispose();
            }
            Console.WriteLine("プロジェクトDispose開始前　メモリ使用量：" + GC.GetTotalMemory(false).ToString());
            //パネルのDispose
            this.panel.Dispose();
            this.panel = null;
            //プロジェクトのDispose
            // FormClosed runs on the UI thread, and the form's handle may already be gone, so the
            // delegate is run directly rather than through Invoke.
            new Action(() =>
            {
                // Dispose開始
                for (int i = this.project.Count() - 1; i >= 0; i--)
                {
                    // The rows are disposed from the end.
                    project[i].Dispose();
                }
                // projectのインスタンスを破棄
                this.project = null;
            }).Invoke();
            Console.WriteLine("ロジェクトDispose終了メモリ使用量：" + GC.GetTotalMemory(false).ToString());
        }

        private List<CBlock> Get_Error_list()
        {

            // Blocks already marked in error are listed first.
            List<CBlock> erroe_block_list = new List<CBlock>();

            foreach (clsLine line in this.project)
            {
                IEnumerable<CBlock> blocks = line.block_list.Where(block => block.error_flag);
                erroe_block_list.AddRange(blocks);
            }

            // This call also refreshes every used block's addresses from its labels.
            List<CBlock> enable_list = Get_Enable_Block();

            // Each used block other than END that is not yet marked is checked once. A failure
            // marks the block, adds it and repaints it, so no block is listed twice.
            foreach (CBlock block in enable_list)
            {
                if (block.mode != clsItemList.Func.END)
                {
                    if (!block.error_flag)
                    {
                        clsCommandCheck check = new clsCommandCheck();
                        if (check.command_chk(block) != clsCommandCheck.Result.OK)
                        {
                            block.error_flag = true;
                            erroe_block_list.Add(block);
                            block.Invalidate();
                            block.Update();
                        }
                    }
                }
            }

            return erroe_block_list;
        }

        /// <summary>
        /// 全ブロック取得
        /// </summary>
        /// <returns></returns>
        public List<CBlock> Get_All_Block()
        {
            // All blocks of all rows, row by row.
            List<CBlock> blocks = new List<CBlock>();
            foreach (clsLine line in this.project)
            {
                blocks.AddRange(line.block_list);
            }
            return blocks;
        }

        /// <summary>
        /// コピーしたデータを貼り付け
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyしたデータの挿入ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 選択アイテム(水色の枠)
            List<CBlock> selected_list = Get_click_list();
            // 水色の枠なので0番地
            CBlock selected_first_block = selected_list.First();

            Paste(selected_first_block);
        }

        private void frmLD_Activated(object sender, EventArgs e)
        {
            // The main toolbar's undo button follows whether this editor has undo entries.
            if (undolist.Any())
            {
                Program.App.UndotoolStripButton.Enabled = true;
            }
            else
            {
                Program.App.UndotoolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// 元に戻す操作
        /// </summary>
        public void Undo()
        {
            if (undolist.Any())
            {
                // The last entry decides what is rebuilt first, and undo.Do_Undo then runs for
                // every type once the row structure matches the entry.
                int Line_Count = undolist.Last().Insert_Line_Count;
                int Line = undolist.Last().Select_Line;
                clsUndo.Type ut = undolist.Last().undo_type;

                if (ut == clsUndo.Type.Delete_Line)
                {
                    // A deleted row comes back as an empty row at its old index before Do_Undo
                    // runs.
                    Select_Line = Line;
                    this.Insert_Line();
                }
                else if (ut == clsUndo.Type.Insert_Line)
                {
                    Select_Line = Line;
                    // Each Delete_Line removes the row at Select_Line and the next one slides up,
                    // so three inserted rows at 10 are removed by three deletions at 10.
                    for (int i = 0; i < Line_Count; i++)
                    {
                        this.Delete_Line();
                    }
                }
                else if (ut == clsUndo.Type.Comment)
                {
                    // Restores the stored comment text and shows the comment only when that text
                    // is non-empty.
                    Label tb = project[Line].lbl_Line_Comment;
                    contextmenu_Line = project[Line];
                    tb.Text = undolist.Last().Comment;
                    if (tb.Text == "")
                    {
                        contextmenu_Line.Line_Comment_Flag = false;
                    }
                    else
                    {
                        contextmenu_Line.Line_Comment_Flag = true;
                    }
                    this.FB_Reflesh();
                }
                else if (ut == clsUndo.Type.Build)
                {
                    // Rows removed by a build are re-inserted at their recorded numbers in
                    // ascending order, which reverses the shift made on removal. Rows 3 and 7,
                    // removed at 3 and then at 6, come back by inserting at 3 and then at 7.
                    int[] Undo_Line = undolist.Last().Delete_Line;
                    foreach (int index in Undo_Line)
                    {
                        Select_Line = index;
                        // A negative index is clamped to 0.
                        if (Select_Line < 0)
                        {
                            Select_Line = 0;
                        }

                        lien_parmeter param = new lien_parmeter();
                        clsLine line = new clsLine(this.Name, count, new Point(), share, param);
                        if (Select_Line == 0)
                        {
                            line.textbox_line.Location = new Point(0, 0);
                        }
                        project.Insert(Select_Line, line);
                        Logic_param.Insert(Select_Line, param);
                        foreach (Control control in line.block_list)
                        {
                            panel.Controls.Add(control);
                        }
                        panel.Controls.Add(line.textbox_line);
                        panel.Controls.Add(line.lbl_Line_Comment);

                        line.textbox_line.Click += textbox_line_Click;
                        line.textbox_line.ContextMenuStrip = contextMenuStrip_labelCom;
                        line.lbl_Line_Comment.DoubleClick += lbl_Line_Comment_DoubleClick;

                        count++;
                        // Vertical links running through the row are carried into it, as in
                        // Insert_Line.
                        try
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                CBlock UP = project[Select_Line - 1].block_list[i];
                                CBlock DOWN = project[Select_Line + 1].block_list[i];
                                if (UP.Down_flag && DOWN.Up_flag)
                                {
                                    line.block_list[i].Up_flag = true;
                                    line.block_list[i].Down_flag = true;
                                }
                            }
                        }
                        catch { }

                    }
                    // A full layout pass runs once all rows are back.
                    FB_Reflesh();
                }

                undo.Do_Undo(project, undolist);
            }
            else
            {
                Program.App.UndotoolStripButton.Enabled = false;
            }
        }


        /// <summary>
        /// 印刷開始前の処理
        /// 行数に応じた改ページ処理と印刷画面のスケールを取得しないために用意
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Saves the screen zoom; EndPrint puts it back.
            印刷前倍率 = frmMain.倍率;
            Bitmap bitmap;
            // Paper sizes are in hundredths of an inch, and in landscape the bitmap swaps width
            // and height.
            PaperSize pgsize = printDocument1.DefaultPageSettings.PaperSize;

            //横方向印刷
            if (printDocument1.DefaultPageSettings.Landscape)
            {
                bitmap = new Bitmap(pgsize.Height, pgsize.Width);
            }
            else
            {
                bitmap = new Bitmap(pgsize.Width, pgsize.Height);
            }

            // A tenth of the summed margins, rounded: left and right margins of 100 give 20.
            int side = (int)Math.Round((printDocument1.DefaultPageSettings.Margins.Left + printDocument1.DefaultPageSettings.Margins.Right) * 0.1);

            int margin = (int)Math.Round((printDocument1.DefaultPageSettings.Margins.Top + printDocument1.DefaultPageSettings.Margins.Bottom) * 0.1);
            // The zoom is chosen so a printed row fits the page width. A portrait page 850 wide
            // with side 20 gives (850 - 20) / 1090 = 0.761.
            frmMain.倍率 = Convert.ToDouble(bitmap.Width - side) / 1090.0;
            ページ行数リスト = new List<int>();
            ページ行数リスト.Add(0);
            int CFB_Location = 0;
            foreach (clsLine item in this.project)
            {
                // Row height at that zoom: 47 × 0.761 rounds to 36. A shown comment adds 19, and
                // 30 × zoom is added when comments are on.
                int line_hight = Convert.ToInt32(47 * frmMain.倍率);
                if (item.Line_Comment_Flag && item.lbl_Line_Comment.Text != "")
                {
                    line_hight += 19;
                }
                if (frmMain.comment_flag)
                {
                    line_hight += Convert.ToInt32((frmMain.倍率 * 30));
                }
                // A row joins the current page while the running height stays under the page
                // height less 40 and less twice the margin; otherwise it starts the next page.
                // With height 1100 and margin 20 the limit is 1020, so 36-pixel rows fit 28 per
                // page, since 1008 + 36 = 1044 is not under it.
                if (CFB_Location + line_hight < bitmap.Height - 40 - (margin * 2))
                {
                    CFB_Location += line_hight;
                    ページ行数リスト[ページ行数リスト.Count() - 1]++;
                }
                else
                {
                    CFB_Location = line_hight;
                    ページ行数リスト.Add(1);
                }
            }
            bitmap.Dispose();
            // Printing restarts from the first row and page 1.
            Last_Row_No = 0;
            Max_Page = ページ行数リスト.Count();
            Now_Page = 1;
        }


        /// <summary>
        /// 印刷前確認画面
        /// </summary>
        public void Print()
        {
            // Print raises BeginPrint, then PrintPage once per page, then EndPrint on
            // printDocument1.
            PrintDialog printDialog1 = new PrintDialog();
            printDialog1.Document = printDocument1;
            DialogResult result = printDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                printDocument1.Print();
            }
        }


        /// <summary>
        /// 指定したプリント処理(プレビューから呼び出し)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Fonts scale with the print zoom: at 0.761, 9 × zoom rounds to 7 and 8 × zoom rounds
            // to 6.
            int FontSiz_wd = (int)Math.Round(9.0 * frmMain.倍率);
            int FontSiz_d = (int)Math.Round(8.0 * frmMain.倍率);
            Font device_font = new Font("MS UI Gothic", FontSiz_wd);
            Font comment_font = new Font("MS UI Gothic", FontSiz_d);
            Graphics gra = e.Graphics;
            // Each page draws the rows in the first list entry, starting at Last_Row_No.
            if (ページ行数リスト.Any())
            {
                PaperSize pgsize = printDocument1.DefaultPageSettings.PaperSize;
                gra.DrawString("[ File Name ] " + this.Name, new Font("MS UI Gothic", FontSiz_wd + 1), Brushes.Black, 1, 2);
                gra.DrawString("[ File Pass ] " + frmMain.FilePass, new Font("MS UI Gothic", FontSiz_wd + 1), Brushes.Black, 1, 15);

                // Usable width is the page width, or the height in landscape, less twice the
                // printable area's offset; the date and page number are placed against it on the
                // right.
                int Pg_w = pgsize.Width;
                if (printDocument1.DefaultPageSettings.Landscape)
                {
                    Pg_w = pgsize.Height - (int)(printDocument1.DefaultPageSettings.PrintableArea.Y * 2);
                }
                else
                {
                    Pg_w = pgsize.Width - (int)(printDocument1.DefaultPageSettings.PrintableArea.X * 2);
                }

                gra.DrawString(System.DateTime.Now.ToString(), new Font("MS UI Gothic", FontSiz_wd + 1), Brushes.Black, Pg_w - 150, 2);
                gra.DrawString("Page " + Now_Page + " of " + Max_Page, new Font("MS UI Gothic", FontSiz_wd + 1), Brushes.Black, Pg_w - 110, 15);

                gra.DrawLine(new Pen(Color.Black, 3), new Point(0, 30), new Point(Pg_w, 30));
                gra.DrawLine(new Pen(Color.Black, 1), new Point(0, 34), new Point(Pg_w, 34));
                // Rows start 40 pixels down, below the header rules, and 10 pixels in from the
                // left.
                int Line_H = 40;
                int Width_H = 10;
                int Line_next = 0;
                if (frmMain.comment_flag)
                {
                    // When comments are on, the row step includes comment space: 77 × zoom instead
                    // of 47 × zoom.
                    Line_next = Convert.ToInt32(77.0 * frmMain.倍率);
                    frmMain.comment_Hight = Convert.ToInt32(30.0 * frmMain.倍率);
                }
                else
                {
                    Line_next = Convert.ToInt32(47.0 * frmMain.倍率);
                }
                // Ten columns of 104 × zoom each; at 0.761 each column is 79 pixels, 790 in all.
                int Width_next = Convert.ToInt32(104.0 * frmMain.倍率);

                for (int row = 0; row < ページ行数リスト.First(); row++)
                {
                    if (project[Last_Row_No + row].Line_Comment_Flag)
                    {
                        string s = project[Last_Row_No + row].lbl_Line_Comment.Text;
                        if (s != "")
                        {
                            // A shown comment adds 10 pixels before its text and 10 after.
                            Line_H += 10;
                            gra.DrawString(s, new Font("MS UI Gothic", frmMain.FontSize_Main), new SolidBrush(clsColorInfor.LineComment), new PointF(Width_H, Line_H));                           
                            Line_H += 10;
                        }
                    }
                    for (int i = 0; i <= 9; i++)
                    {
                        CBlock block = project[Last_Row_No + row].block_list[i];
                        block.write(new Point(Width_H, Line_H), gra, device_font, comment_font);
                        Width_H += Width_next;
                    }
                    Width_H = 10;
                    Line_H += Line_next;

                }
                // Moves on to the next page's first row and drops the page just printed.
                Last_Row_No += ページ行数リスト.First();
                ページ行数リスト.RemoveAt(0);
                Now_Page++;
                // Vertical rails are drawn at the left edge, x 10, and at the right edge after the
                // ten columns.
                gra.DrawLine(new Pen(Color.Black, 1), new Point(10, 40), new Point(10, Line_H));
                gra.DrawLine(new Pen(Color.Black, 1), new Point(10 + (Width_next * 10), 40), new Point(10 + (Width_next * 10), Line_H));
            }
            // More pages follow while page entries remain.
            if (ページ行数リスト.Any())
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// プレビュー状態で印刷前の比率を再設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printDocument1_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Restores the screen zoom and the comment height: 30 when comments are on, 0
            // otherwise.
            frmMain.倍率 = 印刷前倍率;
            if (frmMain.comment_flag)
            {
                frmMain.comment_Hight = 30;
            }
            else
            {
                frmMain.comment_Hight = 0;
            }
        }

        /// <summary>
        /// プレビュー画面を表示
        /// </summary>
        public void PrintPreview()
        {
            // A new preview dialog is created each time, driving the same print events.
            printPreviewDialog1 = new PrintPreviewDialog();
            printPreviewDialog1.Document = this.printDocument1;
            printPreviewDialog1.ShowDialog();
        }

        /// <summary>
        /// 印刷設定画面表示
        /// </summary>
        public void PrintSetup()
        {
            using (PageSetupDialog psdlg = new PageSetupDialog())
            {
                psdlg.Document = this.printDocument1;
                DialogResult result = psdlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // After OK, every margin is scaled by 2.54 and truncated, so 100 becomes 254.
                    this.printDocument1.DefaultPageSettings.Margins.Left = (int)(this.printDocument1.DefaultPageSettings.Margins.Left * 2.54);

                    this.printDocument1.DefaultPageSettings.Margins.Right = (int)(this.printDocument1.DefaultPageSettings.Margins.Right * 2.54);

                    this.printDocument1.DefaultPageSettings.Margins.Top = (int)(this.printDocument1.DefaultPageSettings.Margins.Top * 2.54);

                    this.printDocument1.DefaultPageSettings.Margins.Bottom = (int)(this.printDocument1.DefaultPageSettings.Margins.Bottom * 2.54);
                }
            }
        }
        /// <summary>
        /// ロジックサイズの色変え
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripLabel_Size_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Red above 12000 and black otherwise; non-numeric text leaves the colour
                // unchanged.
                int size = Convert.ToInt32(toolStripLabel_Size.Text);
                if (size > 12000)
                {
                    toolStripLabel_Size.ForeColor = Color.Red;
                }
                else
                {
                    toolStripLabel_Size.ForeColor = Color.Black;
                }
            }
            catch { }
        }


        public void block_foucse(CBlock _block)
        {
            // Scrolls the panel so the block is visible, without changing any marks.
            panel.ScrollControlIntoView(_block);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds only the items created with it, the context menu and timer_view.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the row-label context menu with its Comment and Paste ( Insert ) items,
        /// the status strip showing the logic name and size, the panel, the print objects and the
        /// timer. KeyPreview lets the form see key events before the focused control, and Load,
        /// Activated, FormClosing and FormClosed are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLD));
            this.contextMenuStrip_labelCom = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyしたデータの挿入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatus_LogicName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabel_Size = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel = new System.Windows.Forms.Panel();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.timer_view = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip_labelCom.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip_labelCom
            // 
            this.contextMenuStrip_labelCom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commentToolStripMenuItem,
            this.copyしたデータの挿入ToolStripMenuItem});
            this.contextMenuStrip_labelCom.Name = "contextMenuStrip_labelCom";
            this.contextMenuStrip_labelCom.Size = new System.Drawing.Size(166, 48);
            this.contextMenuStrip_labelCom.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_labelCom_Opening);
            // 
            // commentToolStripMenuItem
            // 
            this.commentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.inputToolStripMenuItem});
            this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
            this.commentToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.commentToolStripMenuItem.Text = "Comment";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // inputToolStripMenuItem
            // 
            this.inputToolStripMenuItem.Name = "inputToolStripMenuItem";
            this.inputToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.inputToolStripMenuItem.Text = "Input";
            this.inputToolStripMenuItem.Click += new System.EventHandler(this.inputToolStripMenuItem_Click);
            // 
            // copyしたデータの挿入ToolStripMenuItem
            // 
            this.copyしたデータの挿入ToolStripMenuItem.Name = "copyしたデータの挿入ToolStripMenuItem";
            this.copyしたデータの挿入ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.copyしたデータの挿入ToolStripMenuItem.Text = "Paste ( Insert )";
            this.copyしたデータの挿入ToolStripMenuItem.Click += new System.EventHandler(this.copyしたデータの挿入ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatus_LogicName,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripLabel_Size,
            this.toolStripStatusLabel4});
            this.statusStrip1.Location = new System.Drawing.Point(0, 363);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(620, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(87, 18);
            this.toolStripStatusLabel1.Text = "[Logic Name]";
            // 
            // toolStripStatus_LogicName
            // 
            this.toolStripStatus_LogicName.Name = "toolStripStatus_LogicName";
            this.toolStripStatus_LogicName.Size = new System.Drawing.Size(13, 18);
            this.toolStripStatus_LogicName.Text = "-";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(340, 18);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(76, 18);
            this.toolStripStatusLabel3.Text = "[Logic Size]";
            // 
            // toolStripLabel_Size
            // 
            this.toolStripLabel_Size.Name = "toolStripLabel_Size";
            this.toolStripLabel_Size.Size = new System.Drawing.Size(15, 18);
            this.toolStripLabel_Size.Text = "0";
            this.toolStripLabel_Size.TextChanged += new System.EventHandler(this.toolStripLabel_Size_TextChanged);
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(74, 18);
            this.toolStripStatusLabel4.Text = "/12000byte";
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(620, 363);
            this.panel.TabIndex = 2;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.printDocument1.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_EndPrint);
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // timer_view
            // 
            this.timer_view.Tick += new System.EventHandler(this.timer_view_Tick);
            // 
            // frmLD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(620, 386);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.statusStrip1);
            this.KeyPreview = true;
            this.Name = "frmLD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Form2";
            this.Load += new System.EventHandler(this.frmLD_Load);
            this.Activated += new System.EventHandler(this.frmLD_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLD_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLD_FormClosing);
            this.contextMenuStrip_labelCom.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
