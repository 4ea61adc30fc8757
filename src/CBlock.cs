/*
 * Draws one cell of the ladder grid as a PictureBox. Each CBlock keeps its grid position (Row,
 * Colum) and wraps a block_parm that holds the cell's operands, and it paints the symbol chosen by
 * mode. The block_parm arrives by reference and is shared, so edits made through the properties
 * land in the creator's object. On screen, write(Graphics) works in stages: it draws the symbol;
 * then live values and green power-flow lines when both frmMain.online_flag and the cell's
 * online_flag are set; then operand comments when frmMain.comment_flag is set; and last it sets
 * the background colour and the tooltip. write(Point, Graphics, Font, Font) repeats the same
 * layout in black at an offset on any Graphics the caller supplies, with no selection or online
 * state. All coordinates are in a 104 by 60 unit cell, multiplied by frmMain.倍率 and shifted down
 * by frmMain.comment_Hight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    ///     Blockクラス 表示対象情報を持つ
    /// </summary>
    public class CBlock : PictureBox
    {
        /// <summary>
        /// Selects the shape for both write overloads. mode is stored as clsItemList.Func and cast
        /// to this enum, so the switch matches on the underlying integer. Each member here
        /// therefore has to keep the same numeric value as the clsItemList.Func member meant to
        /// draw it. Members are numbered from 0 in the order listed: Non is 0, ST is 1, and so on
        /// through DEC, which is 16.
        /// </summary>
        public enum Func
        {
            /// <summary>
            /// Empty cell. No symbol is drawn, and every paint of this shape sets label to an empty
            /// string.
            /// </summary>
            Non,
            /// <summary>
            /// A straight wire across the full cell width at the wire height. label is cleared on
            /// paint, as for Non.
            /// </summary>
            ST,
            /// <summary>
            /// Two vertical bars with the label above them. LDI, LDP and LDF reuse the same bars
            /// and the same online handling.
            /// </summary>
            LD,
            /// <summary>
            /// Drawn as LD with one diagonal stroke between the bars.
            /// </summary>
            LDI,
            /// <summary>
            /// A pair of arcs shaped like parentheses, with the label above. The online ON/OFF text
            /// sits further right than for the bar shapes, so it clears the right arc.
            /// </summary>
            OUT,
            /// <summary>
            /// A box with a header line and two or three operand lines. It is the only shape that
            /// prints a separate live value for each operand.
            /// </summary>
            FB,
            /// <summary>
            /// Arcs placed further apart than for OUT, with the fixed text END between them. There
            /// is no label and no online drawing.
            /// </summary>
            END,
            /// <summary>
            /// Square brackets with the label above and the fixed text LBL inside.
            /// </summary>
            LBL,
            /// <summary>
            /// The shared arc outline with the fixed text JMP. There is no online drawing.
            /// </summary>
            JMP,
            /// <summary>
            /// The shared arc outline with the text SET. When online, it shows power flow only
            /// while now_status is true.
            /// </summary>
            SET,
            /// <summary>
            /// Drawn like SET, with the text RST and the same online rule.
            /// </summary>
            RST,
            /// <summary>
            /// Drawn as LD with an upward arrow between the bars.
            /// </summary>
            LDP,
            /// <summary>
            /// Drawn as LD with a downward arrow between the bars.
            /// </summary>
            LDF,
            /// <summary>
            /// A full-width wire crossed by a diagonal stroke. label is cleared on paint.
            /// </summary>
            INV,
            /// <summary>
            /// A full-width wire with a vertical line at the centre topped by an arrowhead. Unlike
            /// INV, label is left as it is.
            /// </summary>
            MEP,
            /// <summary>
            /// The shared arc outline with the text INC. When online, it prints now_data[0] above
            /// the symbol.
            /// </summary>
            INC,
            /// <summary>
            /// Drawn like INC with the text DEC, and the same value display.
            /// </summary>
            DEC
        }

        /// <summary>
        /// The pen for unselected cells, shared by every instance. Because the field is public and
        /// static, changing its colour or width changes the drawing of every block at once.
        /// </summary>
        public static Pen p_Black = new Pen(Color.Black, 1);

        /// <summary>
        /// The shared pen for the selected cell. write picks it whenever click_flag is set, so the
        /// wires and symbols of a selected cell draw in white over the Background_active colour.
        /// </summary>
        public static Pen p_white = new Pen(Color.White, 1);

        /// <summary>
        /// The source of the per-device comment tables that write reads when frmMain.comment_flag
        /// is on. write indexes Comment_X, Comment_Y and the other tables by the parsed address. If
        /// this field is not set, or if a lookup throws, the exception is swallowed and the cell
        /// simply shows no comment.
        /// </summary>
        public clsLDData lddata;

        private static Pen p_Red = new Pen(Color.Red, 1);

        /// <summary>
        /// Two-pixel pen for the pair of green lines drawn above and below a wire while the cell is
        /// online and now_status is true.
        /// </summary>
        private static Pen p_Lime = new Pen(Color.Lime, 2);

        /// <summary>
        /// One main font shared by all instances. ReLocation and FontSize_Change replace it with a
        /// new Font at the current frmMain.FontSize_Main, so every block uses the new size from its
        /// next repaint.
        /// </summary>
        private static Font fnt = new Font("MS UI Gothic", frmMain.FontSize_Main);

        /// <summary>
        /// Three-pixel pen for the vertical power rails that are drawn on the outermost grid
        /// columns while the cell is online.
        /// </summary>
        private static Pen p_Lime_B = new Pen(Color.Lime, 3);

        public string[] LinkNode = new string[10];

        //インスタンス毎初期化
        private readonly Font minifnt7 = new Font("MS UI Gothic", 7);
        /// <summary>
        /// Smaller fonts, one pair per instance, used only for FB live values. A length of 3
        /// selects the 7-point font and a length of 4 the 6-point one, so longer values still fit
        /// in the box. Any other length uses the shared main font.
        /// </summary>
        private readonly Font minifnt6 = new Font("MS UI Gothic", 6);
        /// <summary>
        /// The parsed numeric part of label (index 0) and of label2 (index 1), paired with header.
        /// Both write overloads rewrite these values on every paint while comments are on. They
        /// serve only as indexes into the lddata comment tables.
        /// </summary>
        public int[] address = new int[2];
        /// <summary>
        /// Selection state. It selects the white pen and the DeviceClick text brush. In the final
        /// colour step it takes priority over error_flag, so a selected error cell shows
        /// Background_active rather than red.
        /// </summary>
        public bool click_flag;

        public bool コンパイル完了フラグ;

        /// <summary>
        /// Turns the background red at the end of the on-screen write, unless the cell is selected.
        /// </summary>
        public bool error_flag;
        /// <summary>
        /// When this is set and the cell is online, the bar and coil shapes (LD, LDI, LDP, LDF and
        /// OUT) print ON or OFF next to the symbol, as chosen by forece_value.
        /// </summary>
        public bool force_flag;
        /// <summary>
        /// Chooses the text for force_flag: true prints ON and false prints OFF. It is ignored
        /// while force_flag is false.
        /// </summary>
        public bool forece_value;
        public bool old_status;//1行前の状態
        /// <summary>
        /// The live state that decides whether the green double line is drawn along the wires. The
        /// drawing code reads this value, not old_status.
        /// </summary>
        public bool now_status;//現状態

        /// <summary>
        /// Live values. Index 0 belongs to the first operand (label) and index 1 to the second
        /// (label2). FB prints them inside the box, INC and DEC print index 0 above the symbol, and
        /// the tooltip shows them for operands that start with D.
        /// </summary>
        public uint[] now_data = new uint[2];
        public uint[] old_data = new uint[2];

        //豆ツールチップ
        private ToolTip tooltip = new ToolTip();

        /// <summary>
        /// Holds the Graphics of the most recent paint event passed to write(PaintEventArgs). The
        /// on-screen write(Graphics) draws through its own parameter of the same name, which hides
        /// this field inside that method.
        /// </summary>
        public Graphics g;
        /// <summary>
        /// The device prefix parsed from label and from label2: two letters for PC and SD,
        /// otherwise the first letter. An empty string marks a failed parse and matches no comment
        /// table.
        /// </summary>
        public string[] header = new string[2];

        /// <summary>
        /// Online switch for this cell. Every online element needs both this flag and
        /// frmMain.online_flag. When either is false, the cell draws as offline and its tooltip is
        /// turned off.
        /// </summary>
        public bool online_flag;

        /// <summary>
        /// The grid row, taken from the y argument. It is only stored; the vertical screen position
        /// comes from frmLD.Last_Location instead.
        /// </summary>
        public int Row;
        /// <summary>
        /// The grid column, taken from x. It sets the horizontal position, and it decides the
        /// online rails: column 0 draws a rail on its left edge and column 9 on its right edge.
        /// </summary>
        public int Colum;
        /// <summary>
        /// The backing object for every operand property. It is the same instance the creator
        /// holds, so the properties read and write the creator's data directly, and changes made
        /// elsewhere show up at the next paint.
        /// </summary>
        private block_parm param;

        /// <summary>
        /// Places the cell in the grid and sizes it. The ref parameter lets a caller pass null and
        /// get back the block_parm created here, so both sides share one object afterwards.
        /// LineComment only moves the cell down. The grid position is stored in Row and Colum for
        /// the rail and repaint logic.
        /// </summary>
        public CBlock(int x, int y, Point Init, ref block_parm _param,bool LineComment)
        {
            // A null argument gets a fresh block_parm. Otherwise the object passed in is adopted
            // as it is, not copied, so the creator and this block share it.
            if(_param == null)
            {
                param = new block_parm();
            }
            else
            {
                param = _param;
            }
            // Writes the object back to the caller. After a null argument, the caller's variable
            // also refers to the newly created object.
            _param = param;
            Row = y;
            Colum = x;
            // Column index times the 104-unit cell width, scaled, plus a fixed 30-pixel margin and
            // the caller's origin. Example: x = 3, frmMain.倍率 = 1.5 and Init.X = 10 give
            // Math.Round(468) + 30 + 10 = 508.
            int _x = (int)Math.Round(x * 104 * frmMain.倍率) + 30 + Init.X;
            // The top edge comes from the shared frmLD.Last_Location.Y, not from y. That value
            // therefore has to hold this row's top before the row's cells are created, or every
            // cell of the row lands at the wrong height.
            int _y = frmLD.Last_Location.Y;
            // A line comment above the row pushes the cells down 19 pixels; the comment band is
            // inside the cell, as in ReLocation.
            if (LineComment) _y += 19;
            Location = new Point(_x, _y);
            // With comments on, each cell gets frmMain.comment_Hight extra pixels of height. Every
            // draw call adds the same amount to its y, so the symbol sits below the band where
            // comments are printed.
            if (frmMain.comment_flag)
            {
                // Example: frmMain.倍率 = 1.25 gives a 130 by 75 pixel cell, plus
                // frmMain.comment_Hight on the height when comments are on.
                Size = new Size((int)Math.Round(104 * frmMain.倍率),(int)Math.Round(60 * frmMain.倍率) + frmMain.comment_Hight);
            }
            else
            {
                Size = new Size((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(60 * frmMain.倍率));
            }
            // Starts with the normal background. The on-screen write later switches it for
            // selected or error cells, and the export write sets it to white.
            BackColor = clsColorInfor.Background;
        }

        /// <summary>
        /// Only writes a line to the console when the garbage collector finalizes a block; it
        /// releases nothing.
        /// </summary>
        ~CBlock()
        {
            Console.WriteLine("<CBlockデストラクタ呼び出し>");
        }

        /// <summary>
        /// 表示位置とサイズを再設定
        /// </summary>
        public void ReLocation(int x, int y, Point Init, bool LineComment)
        {
            // Also replaces the shared main font, so relaying out one block picks up a changed
            // frmMain.FontSize_Main for every block, not just this one.
            fnt = new Font("MS UI Gothic", frmMain.FontSize_Main);
            Row = y;
            Colum = x;
            int _x = (int)Math.Round(x * 104 * frmMain.倍率) + 30 + Init.X;
            // Uses the same placement rule as the constructor, recomputed from the current
            // frmMain.倍率 and frmLD.Last_Location. Calling this after a zoom change or a row move
            // therefore repositions and resizes the cell; the block_parm and the live state are
            // untouched.
            int _y = frmLD.Last_Location.Y;
            if (LineComment) _y += 19;
            Location = new Point(_x, _y);
            if (frmMain.comment_flag)
            {
                Size = new Size((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(60 * frmMain.倍率) + frmMain.comment_Hight);
            }
            else
            {
                Size = new Size((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(60 * frmMain.倍率));
            }
            // Forces an immediate repaint, so the symbol is redrawn at once with the new size,
            // position and font.
            Refresh();
        }

        /// <summary>
        /// The first operand, passed straight through to the shared block_parm. Painting Non, ST or
        /// INV writes an empty string here. The comment lookup and the tooltip both parse its
        /// leading characters, so changing its format affects those features.
        /// </summary>
        public string label
        {
            get
            {
                return param.label;
            }
            set
            {
                param.label = value;
            }
        } //A接点デバイス文字列(X,Y,M,D,K,H,S)

        /// <summary>
        /// Read together with label: any value other than -1 is drawn after a dot, so a label of
        /// D10 with source 3 shows as D10.3. For FB, a source of 0 or more also makes the first
        /// live value print in plain decimal at x 60.
        /// </summary>
        public int source
        {
            get
            {
                return param.source;
            }
            set
            {
                param.source = value;
            }
        } //Aデバイス値⇒-1なら文字列のみ

        /// <summary>
        /// For FB this is read in three places. A positive length adds a bracketed count to the
        /// header line. It follows a dash after label.source in the operand text. For live values,
        /// 3 and 4 select the smaller fonts.
        /// </summary>
        public byte length
        {
            get
            {
                return param.length;
            }
            set
            {
                param.length = value;
            }
        } //アドレス長さ

        /// <summary>
        /// The second operand, drawn on the middle FB line. Its prefix drives the second comment
        /// lookup, and a leading D adds the second tooltip entry.
        /// </summary>
        public string label2
        {
            get
            {
                return param.label2;
            }
            set
            {
                param.label2 = value;
            }
        } //B接点デバイス読み取り文字列(X,Y,M,D,K,H,S)

        /// <summary>
        /// Works like source but for label2, with no dash and no length appended. A value of 0 or
        /// more makes the second live value print in decimal at x 60 on row 40.
        /// </summary>
        public int source2
        {
            get
            {
                return param.source2;
            }
            set
            {
                param.source2 = value;
            }
        } //Bデバイス値⇒-1なら文字列のみ
        /// <summary>
        /// Stored in the shared block_parm. Neither write overload reads it.
        /// </summary>
        public byte length2
        {
            get
            {
                return param.length2;
            }
            set
            {
                param.length2 = value;
            }
        } //アドレス長さ（CTU,CTDでの設定値アドレス長さ）

        /// <summary>
        /// The third FB operand. When it is present, the box switches from two operand lines (y 25
        /// and 40) to three tighter ones (y 20, 32 and 43), and the live values move up with them.
        /// </summary>
        public string label3
        {
            get
            {
                // Turns null into an empty string and stores it back into the shared block_parm.
                // This way the == "" tests in write treat a missing operand as empty and do not
                // throw.
                if (param.label3 == null) param.label3 = "";
                return param.label3;
            }
            set
            {
                param.label3 = value;
            }
        } //設定値用デバイス
        /// <summary>
        /// Appended directly after command_No in the FB header unless it is -1. For example, TON
        /// with subcmd 2 prints TON2.
        /// </summary>
        public int subcmd
        {
            get
            {
                return param.sub_cmd;
            }
            set
            {
                param.sub_cmd = value;
            }
        } //サブコマンド⇒-1なら文字列のみ

        /// <summary>
        /// Selects the shape; both write overloads cast it to CBlock.Func. Values above
        /// clsItemList.Func.ST also turn on comment lookup and the online tooltip.
        /// </summary>
        public clsItemList.Func mode
        {
            get
            {
                return param.mode;
            }
            set
            {
                param.mode = value;
            }
        } //機能

        /// <summary>
        /// The FB header text. Its value also decides the live-value layout: TON, TOF and TP show
        /// no values, CTU and CTD show both now_data entries, and PCT shows only the second one.
        /// </summary>
        public string command_No
        {
            get
            {
                return param.command_No;
            }
            set
            {
                param.command_No = value;
            }
        } //追加注釈ファンクション

        /// <summary>
        /// When set, both overloads draw a vertical line on the right edge from the wire up to the
        /// top of the cell, joining the row above.
        /// </summary>
        public bool Up_flag
        {
            get
            {
                return param.Up_flag;
            }
            set
            {
                param.Up_flag = value;
            }
        }

        /// <summary>
        /// When set, the right-edge line runs from the wire down to the bottom of the cell, joining
        /// the row below.
        /// </summary>
        public bool Down_flag
        {
            get
            {
                return param.Down_flag;
            }
            set
            {
                param.Down_flag = value;
            }
        }

        /// <summary>
        /// フォントサイズ変更を再度反映
        /// </summary>
        public static void FontSize_Change()
        {
            // Rebuilds only the shared font. Nothing is repainted here, so existing cells change
            // size at their next paint, or at once when ReLocation is called.
            fnt = new Font("MS UI Gothic", frmMain.FontSize_Main);
        }

        /// <summary>
        /// オンライン時の各部品の状態を表示
        /// </summary>
        /// <param name="e"></param>
        public void write(PaintEventArgs e)
        {
            // Keeps the event's Graphics in g and draws through the Graphics overload below, so a
            // paint handler only has to forward its event.
            g = e.Graphics;
            write(g);
        }

        /// <summary>
        ///     ラダー状態を表示
        /// </summary>
        /// <param name="g"></param>
        public void write(Graphics g)
        {
            // Selected cells draw wires and symbols in white and all others in black. Green lines
            // and rails use their own pens whatever the selection.
            Pen p = null;
            if (click_flag)
                p = p_white;
            else
                p = p_Black;
            // The cast goes by numeric value. A mode outside Non through DEC matches no case and
            // draws no symbol, but the rails, link lines, comments, background colour and tooltip
            // steps after the switch still run.
            switch ((Func)mode)
            {
                // Clearing label on every paint means an empty cell never shows or looks up old
                // operand text. Because label writes through, this also blanks the shared
                // block_parm.
                case Func.Non:
                    label = "";
                    break;
                // A wire at unscaled y 35 across the whole 104-unit width. This y is the wire
                // height that every shape connects at, so neighbouring cells line up.
                case Func.ST:
                    label = "";
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // The label is drawn at (35, 5) above the symbol: with DeviceClick when the cell
                // is selected, with Device otherwise, and with a .source suffix unless source is
                // -1.
                case Func.LD:
                    if (click_flag)
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }

                    // A wire from the left edge to the first bar at x 47, bars at x 47 and 57
                    // spanning y 25 to 45, then a wire from x 57 to the right edge.
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35 * frmMain.倍率)+frmMain.comment_Hight));
                    // Online drawing needs both the global flag and this cell's flag.
                    if (frmMain.online_flag && online_flag)
                    {
                        if (now_status == true)
                        {
                            // Two green lines at y 33.5 and y 37 bracket the wire on each side of
                            // the bars, leaving the gap from 46 to 58 clear. C# has no octal
                            // literals, so 037 is 37. At frmMain.倍率 1.0, Math.Round(33.5) rounds
                            // half to even and gives 34.
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        // The ON/OFF text goes to the right of the second bar, at scaled x 57 plus
                        // 3. Vertically it sits at half the symbol area plus 8, below the offset.
                        // Example: Height 80 with comment_Hight 20 gives 60 / 2 + 8 + 20 = 58.
                        if (force_flag)
                        {
                            if (forece_value)
                            {
                                // White text on a selected cell, blue otherwise. Both are fixed
                                // brushes, not the clsColorInfor ones.
                                if (click_flag)
                                    g.DrawString("ON", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("ON", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                            else
                            {
                                if (click_flag)
                                    g.DrawString("OFF", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("OFF", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                        }

                    }
                    break;
                // The same as LD apart from the diagonal stroke added after the bars.
                case Func.LDI:
                    if (click_flag)
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    // The diagonal runs from the bottom of the left bar at (47, 45) to the top of
                    // the right bar at (57, 25).
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag)
                    {
                        if (now_status == true)
                        {
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        if (force_flag)
                        {
                            if (forece_value)
                            {
                                if (click_flag)
                                    g.DrawString("ON", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("ON", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                            else
                            {
                                if (click_flag)
                                    g.DrawString("OFF", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("OFF", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                        }
                    }
                    break;
                // The same label, bars and online handling as LD, plus an arrow between the bars.
                case Func.LDP:
                    if (click_flag)
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }

                    // The arrowhead goes from (48, 35) up to the cell centre at y 27 and back down
                    // to (56, 35). The centre x is Width / 2, which is 52 at frmMain.倍率 1.0. The
                    // outer x values are truncated by the cast instead of rounded, so at 1.1 the
                    // left point is 52 rather than 53.
                    g.DrawLines(p, new Point[] { new Point((int)(48 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width / 2, (int)Math.Round(27 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)(56 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight) });
                    // The arrow shaft runs down the centre from y 27 to y 43.
                    g.DrawLine(p, new Point(this.Width / 2, (int)Math.Round(27 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width / 2, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight));

                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag)
                    {
                        if (now_status == true)
                        {
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        if (force_flag)
                        {
                            if (forece_value)
                            {
                                if (click_flag)
                                    g.DrawString("ON", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("ON", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                            else
                            {
                                if (click_flag)
                                    g.DrawString("OFF", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("OFF", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                        }

                    }
                    break;
                // The same as LDP with the arrow turned downwards.
                case Func.LDF:
                    if (click_flag)
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }

                    // The arrowhead opens at y 36 and points down to y 43 at the centre. The shaft
                    // below still runs from 27 to 43, so it ends at the tip.
                    g.DrawLines(p, new Point[] { new Point((int)(48 * frmMain.倍率), (int)Math.Round(36 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width / 2, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)(56 * frmMain.倍率), (int)Math.Round(36 * frmMain.倍率) + frmMain.comment_Hight) });
                    g.DrawLine(p, new Point(this.Width / 2, (int)Math.Round(27 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width / 2, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag)
                    {
                        if (now_status == true)
                        {
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(58 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        if (force_flag)
                        {
                            if (forece_value)
                            {
                                if (click_flag)
                                    g.DrawString("ON", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("ON", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                            else
                            {
                                if (click_flag)
                                    g.DrawString("OFF", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("OFF", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 3, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                        }

                    }
                    break;
                // The same label and online logic as LD. The symbol is a pair of arcs, and the gap
                // in the wire is wider.
                case Func.OUT:
                    if (click_flag)
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    // The wire stops at x 45 and starts again at x 64, leaving room for the arcs.
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(45 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    // GDI+ measures angles clockwise from the positive x axis, so 105 to 255
                    // degrees is the left side of the ellipse. The next arc, starting at 285 and
                    // sweeping 150, is the right side. Both ellipses are 14 by 23 and offset by 3,
                    // which gives the coil outline.
                    g.DrawArc(p, (int)Math.Round(46 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(49 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(64 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag)
                    {
                        if (now_status == true)
                        {
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(46 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            // The green lines on the right start at 64, where the wire resumes
                            // after the arcs, instead of at 58 as for the bar shapes.
                            g.DrawLine(p_Lime, new Point((int)Math.Round(64 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(64 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        if (force_flag)
                        {
                            if (forece_value)
                            {
                                // The text is placed 10 pixels past scaled x 57 instead of 3, so
                                // it clears the right arc.
                                if (click_flag)
                                    g.DrawString("ON", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 10, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("ON", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 10, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                            else
                            {
                                if (click_flag)
                                    g.DrawString("OFF", fnt, Brushes.White, new Point((int)Math.Round(57 * frmMain.倍率) + 10, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                                else
                                    g.DrawString("OFF", fnt, Brushes.Blue, new Point((int)Math.Round(57 * frmMain.倍率) + 10, ((this.Height - frmMain.comment_Hight) / 2 + 8 + frmMain.comment_Hight)));
                            }
                        }

                    }
                    break;
                // The function box has short wires on both sides and a box from x 13 to 91 and y 5
                // to 55; all of its text goes inside the box.
                case Func.FB:
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(13 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    // The box ends at 13 + 78 = 91, which is where the right-hand wire and the
                    // green stubs begin.
                    g.DrawRectangle(p, (int)Math.Round(13 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(78 * frmMain.倍率), (int)Math.Round(50 * frmMain.倍率));
                    g.DrawLine(p, new Point((int)Math.Round(91 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));

                    // The selected and unselected branches build the same text at the same places
                    // and differ only in the brush. The selected branch draws the header once and
                    // then picks the two- or three-line layout. The unselected branch repeats the
                    // header inside each layout.
                    if (click_flag)
                    {
                        // The header goes at y 9. With a positive length it reads command_No, then
                        // subcmd unless that is -1, then the length in brackets, starting at x 30.
                        // Otherwise it is just the name, moved right to x 37. Example: TON with
                        // subcmd -1 and length 2 prints "TON [2]".
                        if (length > 0)
                        {
                            if (subcmd == -1)
                                g.DrawString(command_No + " [" + length.ToString() + "]", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                            else
                                g.DrawString(command_No + subcmd.ToString() + " [" + length.ToString() + "]", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                        else
                        {
                            if (subcmd == -1)
                            {
                                g.DrawString(command_No, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(command_No + subcmd.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                        }
                        // With label3 empty, the two operand lines go at y 25 and y 40. With
                        // label3 set, there are three lines at 20, 32 and 43.
                        if (label3 == "")
                        {
                            if (source == -1)
                            {
                                g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                // With a suffix, the first operand reads label.source-length. For
                                // example, D10 with source 0 and length 2 gives D10.0-2.
                                g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            if (source2 == -1)
                            {
                                g.DrawString(label2, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label2 + "." + source2.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                        }
                        else
                        {
                            // The same strings as the two-line layout, moved up to rows 20 and 32
                            // so that label3 fits on row 43.
                            if (source == -1)
                            {
                                g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            if (source2 == -1)
                            {
                                g.DrawString(label2, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label2 + "." + source2.ToString(), fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            g.DrawString(label3, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    else
                    {
                        // The unselected branch uses the Device brush; the layout rules match the
                        // selected branch.
                        if (label3 == "")
                        {
                            if (length > 0)
                            {
                                if (subcmd == -1)
                                    g.DrawString(command_No + " [" + length.ToString() + "]", fnt, clsColorInfor.Device, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                else
                                    g.DrawString(command_No + subcmd.ToString() + " [" + length.ToString() + "]", fnt, clsColorInfor.Device, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                if (subcmd == -1)
                                {
                                    g.DrawString(command_No, fnt, clsColorInfor.Device, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                }
                                else
                                {
                                    g.DrawString(command_No + subcmd.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                }
                            }
                            if (source == -1)
                            {
                                g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            if (source2 == -1)
                            {
                                g.DrawString(label2, fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label2 + "." + source2.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                        }
                        else
                        {
                            if (length > 0)
                            {
                                if (subcmd == -1)
                                    g.DrawString(command_No + " [" + length.ToString() + "]", fnt, clsColorInfor.Device, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                else
                                    g.DrawString(command_No + subcmd.ToString() + " [" + length.ToString() + "]", fnt, clsColorInfor.Device, new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                if (subcmd == -1)
                                {
                                    g.DrawString(command_No, fnt, clsColorInfor.Device, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                }
                                else
                                {
                                    g.DrawString(command_No + subcmd.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight));
                                }
                            }
                            if (source == -1)
                            {
                                g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            if (source2 == -1)
                            {
                                g.DrawString(label2, fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            else
                            {
                                g.DrawString(label2 + "." + source2.ToString(), fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                            }
                            g.DrawString(label3, fnt, clsColorInfor.Device, new Point((int)Math.Round(15 * frmMain.倍率), (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    // Live values for FB. Timer commands (TON, TOF and TP) skip this whole block
                    // and show only the green wire segments further down.
                    if (frmMain.online_flag && online_flag)
                    {
                        if ((command_No != "TON" && command_No != "TOF" && command_No != "TP"))
                        {
                            // Counter commands skip the first-operand value here. CTU and CTD get
                            // both values just below, and PCT gets at most a second value.
                            if ((command_No != "CTU" && command_No != "CTD" && command_No != "PCT"))
                            {
                                // Operands that start with K, H or M, and empty operands, show no
                                // live value in the first slot. K and H mark constants.
                                if (!label.StartsWith("K") && !label.StartsWith("H") && !label.StartsWith("M") && label != "")
                                {
                                    // With a suffix, the value always prints in decimal at x 60 on
                                    // row 25. It ignores hex_flag and the three-line layout.
                                    if (source >= 0)
                                    {
                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                    }
                                    else
                                    {
                                        // Without a suffix, the value prints at scaled x 55 minus
                                        // 10, with a 0x prefix in hexadecimal when
                                        // frmMain.hex_flag is set. It goes on row 25 or row 20 to
                                        // match the two- or three-line layout. Example: 255 with
                                        // hex_flag set prints 0xFF.
                                        if (frmMain.hex_flag)
                                        {
                                            if (label3 == "")
                                            {
                                                // length chooses the font: 3 uses the 7-point font,
                                                // 4 the 6-point one, and anything else, including 0,
                                                // the main font.
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (label3 == "")
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString(now_data[0].ToString(), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString(now_data[0].ToString(), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString(now_data[0].ToString(), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString(now_data[0].ToString(), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // CTU and CTD print now_data[0] on row 25 and now_data[1] on row 40,
                            // at scaled x 55 with no shift of 10. This happens whatever their
                            // operands look like, and ignores the three-line layout.
                            if (command_No == "CTU" || command_No == "CTD")
                            {
                                if (frmMain.hex_flag)
                                {
                                    g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                    g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                }
                                else
                                {
                                    g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                    g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                }

                            }
                            else if (!label2.StartsWith("K") && !label2.StartsWith("H") && !label2.StartsWith("M"))
                            {
                                // The second operand follows the same rules as the first, using
                                // now_data[1] and source2, on row 40, or row 32 when label3 is
                                // set. A second operand that starts with K, H or M, or an empty
                                // one, shows no value.
                                if (label2 != "")
                                {
                                    // A suffix on label2 prints the decimal value at x 60 on row
                                    // 40, whatever hex_flag is.
                                    if (source2 >= 0)
                                    {
                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                    }
                                    else
                                    {
                                        if (frmMain.hex_flag)
                                        {
                                            if (label3 == "")
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (label3 == "")
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString(now_data[1].ToString(), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString(now_data[1].ToString(), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (length)
                                                {
                                                    case 2:
                                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 3:
                                                        g.DrawString(now_data[1].ToString(), minifnt7, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    case 4:
                                                        g.DrawString(now_data[1].ToString(), minifnt6, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                    default:
                                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率) - 10, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight));
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (command_No == "CTU" || command_No == "CTD")
                                {
                                    if (frmMain.hex_flag)
                                    {
                                        g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                    }
                                    else
                                    {
                                        g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                    }

                                }
                                else if (command_No == "PCT")
                                {
                                    // PCT with a second operand starting with K, H or M still
                                    // shows now_data[1] on row 40 at x 55, in hexadecimal when
                                    // hex_flag is set.
                                    if (frmMain.hex_flag)
                                    {
                                        g.DrawString("0x" + now_data[1].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                    }
                                    else
                                    {
                                        g.DrawString(now_data[1].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(55 * frmMain.倍率), (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight));
                                    }
                                }
                            }
                        }
                        // A green double line on the stubs between the cell edges and the box,
                        // from 0 to 13 and from 92 to 104. It applies to every FB command, timers
                        // included.
                        if (now_status == true)
                        {
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(13 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(13 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(92 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                            g.DrawLine(p_Lime, new Point((int)Math.Round(92 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        }
                    }
                    break;
                // No label. The fixed text END sits between arcs at x 26 and x 69, with wires from
                // 0 to 25 and from 84 to 104.
                case Func.END:
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(25 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(26 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(69 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(84 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("END", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("END", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // The label goes above; the brackets are vertical lines at x 32 and x 72 from y 25
                // to y 45.
                case Func.LBL:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));

                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(32 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(32 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(72 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    // Short serifs at the top and bottom, from 32 to 37 and from 72 to 67, turn
                    // the vertical lines into square brackets.
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(37 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(67 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(67 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("LBL", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(42 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("LBL", fnt, clsColorInfor.Device,new Point((int)Math.Round(42 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // JMP, RST, SET, INC and DEC share one outline: a wire from 0 to 30, arcs at x 31
                // and x 64, a wire from 79 to 104, and the shape's name at (44, 30).
                case Func.JMP:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("JMP", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("JMP", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // The same outline as JMP with the text RST, plus online power flow.
                case Func.RST:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("RST", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("RST", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    // RST and SET show power flow only, never values. The green lines follow the
                    // wire segments, from 0 to 30 and from 79 to 104, and need now_status in the
                    // same test.
                    if (frmMain.online_flag && online_flag && now_status == true)
                    {
                        g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                    }
                    break;
                // Drawn identically to RST apart from the text.
                case Func.SET:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));

                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("SET", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("SET", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag && now_status == true)
                    {
                        g.DrawLine(p_Lime, new Point(0, (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point(0, (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(033.5 * frmMain.倍率) + frmMain.comment_Hight));
                        g.DrawLine(p_Lime, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(037 * frmMain.倍率) + frmMain.comment_Hight));
                    }
                    break;
                // label is cleared, as for Non and ST, so the comment lookup later finds no
                // prefix.
                case Func.INV:
                    label = "";
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // An arrowhead from (47, 30) and (57, 30) up to (52, 25), on top of a vertical
                // line at x 52 from 25 to 45.
                case Func.MEP:
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(52 * frmMain.倍率), (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(47 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率), (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(57 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    break;
                // The same outline as JMP, with a live value instead of green lines.
                case Func.INC:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104*frmMain.倍率), (int)Math.Round(35*frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("INC", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("INC", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    // INC prints now_data[0] at (60, 5), next to the label, whenever the cell is
                    // online, regardless of now_status. No green lines are drawn.
                    if (frmMain.online_flag && online_flag)
                    {
                        if (frmMain.hex_flag)
                            g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        else
                            g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    }
                    break;
                // DEC uses the same layout and value display as INC.
                case Func.DEC:
                    if (click_flag)
                        g.DrawString(label, fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString(label, fnt, clsColorInfor.Device, new Point((int)Math.Round(35 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawLine(p, new Point(0, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(30 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point((int)Math.Round(104 * frmMain.倍率), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight));
                    if (click_flag)
                        g.DrawString("DEC", fnt, clsColorInfor.DeviceClick, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    else
                        g.DrawString("DEC", fnt, clsColorInfor.Device, new Point((int)Math.Round(44 * frmMain.倍率), (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight));
                    if (frmMain.online_flag && online_flag && frmMain.online_flag && online_flag)
                    {
                        if (frmMain.hex_flag)
                            g.DrawString("0x" + now_data[0].ToString("X"), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                        else
                            g.DrawString(now_data[0].ToString(), fnt, Brushes.Green, new Point((int)Math.Round(60 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight));
                    }
                    break;
            }

            // Power rails. Column 0 gets a thick green line on its left edge and column 9 on its
            // right edge, so the online grid shows its outer rails. Other columns draw none.
            if (frmMain.online_flag && online_flag)
            {
                if (Colum == 0)
                    g.DrawLine(p_Lime_B, new Point(1, 0), new Point(1, this.Height));
                if (Colum == 9)
                    g.DrawLine(p_Lime_B, new Point(this.Width - 2, 0), new Point(this.Width - 2, this.Height));
            }

            // Link lines sit at x = Width - 1, the last pixel column of the cell, so they meet the
            // link line of the cell above or below.
            if (Up_flag)
                g.DrawLine(p, new Point(this.Width - 1, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight),new Point(this.Width - 1, 0));
            // With comments on, the end point is Height + comment_Hight, which lies past the
            // cell's bottom edge. Otherwise the line stops exactly at Height.
            if (Down_flag)
                if(frmMain.comment_flag)
                    g.DrawLine(p, new Point(this.Width - 1, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width - 1, this.Height + frmMain.comment_Hight));
                else
                    g.DrawLine(p, new Point(this.Width - 1, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight), new Point(this.Width - 1, this.Height));

            //インテリセンス表示
            if (mode > clsItemList.Func.ST)
            {
                // Comment lookup runs in three steps: parse each operand into a prefix and a
                // number, fetch the matching comment from lddata, then draw one or two lines in
                // the band at the top of the cell.
                if (frmMain.comment_flag)
                {
                    try
                    {
                        // PC and SD are tested first as two-letter prefixes. Example: SD12 gives
                        // header SD and address 12, and D100 gives header D and address 100. A
                        // null label, or one shorter than two characters, throws in Substring and
                        // ends up in the catch with an empty header.
                        if (label.Substring(0, 2) == "PC" || label.Substring(0, 2) == "SD")
                        {
                            header[0] = label.Substring(0, 2);
                            address[0] = Convert.ToInt32(label.Remove(0, 2));
                        }
                        else
                        {
                            header[0] = label.Substring(0, 1);
                            // An H prefix is read as hexadecimal, so H1F gives 31. There is no
                            // comment table for H, so this only keeps the parse from failing.
                            if (header[0] == "H")
                                address[0] = Convert.ToInt32(label.Remove(0, 1), 16);
                            else
                                address[0] = Convert.ToInt32(label.Remove(0, 1));
                        }
                    }
                    catch
                    {
                        // header[0] can already hold the prefix when the number conversion throws.
                        // Clearing it prevents a lookup with an address left over from an earlier
                        // paint.
                        header[0] = "";
                    }

                    // The second operand is parsed separately, so a failure on label still lets
                    // label2 find its comment.
                    try
                    {
                        if (label2.Substring(0, 2) == "PC" || label2.Substring(0, 2) == "SD")
                        {
                            header[1] = label2.Substring(0, 2);
                            address[1] = Convert.ToInt32(label2.Remove(0, 2));
                        }
                        else
                        {
                            header[1] = label2.Substring(0, 1);
                            if (header[1] == "H")
                                address[1] = Convert.ToInt32(label2.Remove(0, 1), 16);
                            else
                                address[1] = Convert.ToInt32(label2.Remove(0, 1));
                        }
                    }
                    catch
                    {
                        header[1] = "";
                    }

                    // s[i] stays null for prefixes with no table, such as K or H, and for a
                    // cleared header.
                    string[] s = new string[2];

                    try
                    {
                        // Nine prefixes have tables: X, Y, M, D, T, C, PC, S and SD. Both lookups
                        // share one try block, so if the first throws, the second is skipped and
                        // the cell shows no comment at all.
                        for (int i = 0; i <= 1; i++)
                            switch (header[i])
                            {
                                case "X":
                                    s[i] = lddata.Comment_X[address[i]];
                                    break;
                                case "Y":
                                    s[i] = lddata.Comment_Y[address[i]];
                                    break;
                                case "M":
                                    s[i] = lddata.Comment_M[address[i]];
                                    break;
                                case "D":
                                    s[i] = lddata.Comment_D[address[i]];
                                    break;
                                case "T":
                                    s[i] = lddata.Comment_T[address[i]];
                                    break;
                                case "C":
                                    s[i] = lddata.Comment_C[address[i]];
                                    break;
                                case "PC":
                                    s[i] = lddata.Comment_PC[address[i]];
                                    break;
                                case "S":
                                    s[i] = lddata.Comment_S[address[i]];
                                    break;
                                case "SD":
                                    s[i] = lddata.Comment_SD[address[i]];
                                    break;
                            }
                        // Draws only when at least one comment was found. & evaluates both sides
                        // here, which gives the same result as &&.
                        if (!(s[0] == null & s[1] == null))
                        {
                            // A local font at frmMain.FontSize_Comment. Inside this block it hides
                            // the static fnt, and it is disposed after drawing.
                            var fnt = new Font("MS UI Gothic", frmMain.FontSize_Comment);
                            int count = 10;

                            // With both comments found, each is printed whole on its own line: one
                            // at y 5 and one at y 5 plus the font size plus 5.
                            if (s[0] != null && s[1] != null)
                            {
                                g.DrawString(s[0], fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率),(int)Math.Round(5 * frmMain.倍率)));
                                g.DrawString(s[1], fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率) + ((int)fnt.Size+5)));
                            }
                            else if (s[0] != null)
                            {
                                // A single comment wraps after 10 characters, or after 16 when
                                // isHankaku finds that its Shift_JIS byte count equals its length,
                                // meaning only single-byte characters. Example: 14 full-width
                                // characters print as 10 and 4; 20 ASCII characters print as 16
                                // and 4. There are only two lines, so everything after the break
                                // goes on the second.
                                if (isHankaku(s[0])) count = 16;
                                if (s[0].Length > count)
                                {
                                    g.DrawString(s[0].Substring(0, count), fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)));
                                    g.DrawString(s[0].Substring(count), fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)+((int)fnt.Size+2)));
                                }
                                else
                                {
                                    // A short single comment is placed at the second line's
                                    // height, the font size plus 4 down. On screen this holds for
                                    // either operand's comment.
                                    g.DrawString(s[0], fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)+((int)fnt.Size+4)));
                                }
                            }
                            else
                            {
                                if (isHankaku(s[1])) count = 16;
                                if (s[1].Length > count)
                                {
                                    g.DrawString(s[1].Substring(0, count), fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)));
                                    g.DrawString(s[1].Substring(count), fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)+((int)fnt.Size+2)));
                                }
                                else
                                    g.DrawString(s[1], fnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率), (int)Math.Round(5 * frmMain.倍率)+((int)fnt.Size+4)));
                            }
                            fnt.Dispose();
                        }
                    }
                    catch
                    {
                    }

                }
            }

            // Background priority is selected first, then error (red), then normal. It is set
            // after drawing and is read from the flags on every paint.
            if (click_flag)
                this.BackColor = clsColorInfor.Background_active;
            else if (error_flag)
                this.BackColor = Color.Red;
            else
                this.BackColor = clsColorInfor.Background;

            // The tooltip lists only operands that start with D, as D10:123, or D10:0x7B with
            // hex_flag set, one entry per operand.
            if (frmMain.online_flag && online_flag)
            {
                if (mode > clsItemList.Func.ST)
                {
                    var moji = "";
                    if (label.StartsWith("D"))
                    {
                        if (frmMain.hex_flag)
                        {
                            moji = label + ":0x" + now_data[0].ToString("X");
                        }
                        else
                        {
                            moji = label + ":" + now_data[0].ToString();
                        }
                    }
                    // label2 uses now_data[1], matching the index used for its value in FB.
                    if (label2.StartsWith("D"))
                    {
                        if (moji != "")
                        {
                            // CRLF separates the two entries when both operands start with D.
                            moji += "\r\n";
                        }
                        if (frmMain.hex_flag)
                        {
                            moji = moji + label2 + ":0x" + now_data[1].ToString("X");
                        }
                        else
                        {
                            moji = moji + label2 + ":" + now_data[1].ToString();
                        }
                    }
                    // With no D operand, the tooltip is switched off rather than cleared. The old
                    // text stays attached but is not shown.
                    if (moji != "")
                    {
                        tooltip.SetToolTip(this, moji);
                        tooltip.Active = true;
                    }
                    else
                        tooltip.Active = false;
                }
                else
                    tooltip.Active = false;
            }
            else if (tooltip.Active)
            {
                // When offline, or when either flag is false, an active tooltip is switched off.
                tooltip.Active = false;
            }
        }
        /// <summary>
        /// 外部リスト出力用
        /// </summary>
        /// <param name="location"></param>
        /// <param name="g"></param>
        /// <param name="Font"></param>
        /// <param name="cfnt"></param>
        public void write(Point location,Graphics g,Font Font,Font cfnt)
        {
            // Export version. Every coordinate is offset by location, everything is drawn in black
            // with the Font passed in, and there is no selection, online or force state. It draws
            // onto the given Graphics, not the control.
            Pen p = new Pen(System.Drawing.Color.Black);
            // The shape cases match the on-screen overload. Non, ST and INV also clear label here.
            switch ((Func)mode)
            {
                case Func.Non:
                    label = "";
                    break;
                case Func.ST:
                    label = "";
                    // Positions add location.X and location.Y to the same scaled offsets as on
                    // screen, so cells can be tiled on one surface.
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.LD:
                    if (source == -1)
                    {
                        g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        g.DrawString(label + "." + source.ToString(), Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.LDI:
                    if (source == -1)
                    {
                        g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        g.DrawString(label + "." + source.ToString(), Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.LDP:
                    if (source == -1)
                    {
                        g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        g.DrawString(label + "." + source.ToString(), Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    // The arrow centre is scaled 52, not Width / 2, so the export does not depend
                    // on the control's size. The base of the arrowhead is at y 34 instead of 35.
                    g.DrawLines(p, new Point[] { new Point((int)(48 * frmMain.倍率) + location.X, (int)Math.Round(34*frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(27*frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(56 * frmMain.倍率) + location.X, (int)Math.Round(34 * frmMain.倍率) + frmMain.comment_Hight + location.Y) });
                    g.DrawLine(p, new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(27 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.LDF:
                    if (source == -1)
                    {
                        g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        g.DrawString(label + "." + source.ToString(), Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    // The downward arrow matches the on-screen one, centred on scaled 52.
                    g.DrawLines(p, new Point[] { new Point((int)(48 * frmMain.倍率) + location.X, (int)Math.Round(36 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(56 * frmMain.倍率) + location.X, (int)Math.Round(36 * frmMain.倍率) + frmMain.comment_Hight + location.Y) });
                    g.DrawLine(p, new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(27 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)(52 * frmMain.倍率) + location.X, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.OUT:
                    if (source == -1)
                    {
                        g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        g.DrawString(label + "." + source.ToString(), Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    // The OUT outline matches the screen: a wire to 45, two arcs, and a wire from
                    // 64.
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(45 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(46 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(49 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                // In export, FB draws the same header and operand text as on screen but no live
                // values and no green stubs.
                case Func.FB:
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(13 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawRectangle(p, (int)Math.Round(13 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(78 * frmMain.倍率), (int)Math.Round(50 * frmMain.倍率));
                    g.DrawLine(p, new Point((int)Math.Round(91 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    // Header rules as on screen: a bracketed length and x 30 when length is
                    // positive, plain text at x 37 otherwise.
                    if (length > 0)
                    {
                        if (subcmd == -1)
                            g.DrawString(command_No + " [" + length.ToString() + "]", Font, Brushes.Black, new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        else
                            g.DrawString(command_No + subcmd.ToString() + " [" + length.ToString() + "]", Font, Brushes.Black, new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    else
                    {
                        if (subcmd == -1)
                        {
                            g.DrawString(command_No, Font, Brushes.Black, new Point((int)Math.Round(37 * frmMain.倍率) + location.X, (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        else
                        {
                            g.DrawString(command_No + subcmd.ToString(), Font, Brushes.Black, new Point((int)Math.Round(37 * frmMain.倍率) + location.X, (int)Math.Round(9 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                    }
                    // The operand rows are 25 and 40, or 20, 32 and 43 when label3 is set.
                    if (label3 == "")
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        if (source2 == -1)
                        {
                            g.DrawString(label2, Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        else
                        {
                            g.DrawString(label2 + "." + source2.ToString(), Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(40 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                    }
                    else
                    {
                        if (source == -1)
                        {
                            g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        else
                        {
                            g.DrawString(label + "." + source.ToString() + "-" + length.ToString(), Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(20 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        if (source2 == -1)
                        {
                            g.DrawString(label2, Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        else
                        {
                            g.DrawString(label2 + "." + source2.ToString(), Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率) + location.X, (int)Math.Round(32 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                        }
                        g.DrawString(label3, Font, Brushes.Black, new Point((int)Math.Round(15 * frmMain.倍率)+ location.X, (int)Math.Round(43 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    }
                    break;
                case Func.END:
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(25 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(26 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(69 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(84 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    // The fixed name text is drawn at (44, 30) for END, as for the other named
                    // shapes.
                    g.DrawString("END", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.LBL:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(32 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(32 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(72 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(37 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(32 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(37 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(67 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(72 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(67 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("LBL", Font, Brushes.Black, new Point((int)Math.Round(42 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.JMP:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("JMP", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.RST:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("RST", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.SET:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("SET", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.INV:
                    label = "";
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.MEP:
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(52 * frmMain.倍率) + location.X, (int)Math.Round(45 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(47 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point((int)Math.Round(52 * frmMain.倍率) + location.X, (int)Math.Round(25 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(57 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.INC:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));

                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("INC", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
                case Func.DEC:
                    g.DrawString(label, Font, Brushes.Black, new Point((int)Math.Round(35 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawLine(p, new Point(location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(30 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawArc(p, (int)Math.Round(31 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 105, 150);
                    g.DrawArc(p, (int)Math.Round(64 * frmMain.倍率) + location.X, (int)Math.Round(23 * frmMain.倍率) + frmMain.comment_Hight + location.Y, (int)Math.Round(14 * frmMain.倍率), (int)Math.Round(23 * frmMain.倍率), 285, 150);
                    g.DrawLine(p, new Point((int)Math.Round(79 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率) + location.X, (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    g.DrawString("DEC", Font, Brushes.Black, new Point((int)Math.Round(44 * frmMain.倍率) + location.X, (int)Math.Round(30 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                    break;
            }
            // The right edge is computed as scaled 104 minus 1, plus location.X, rounded once,
            // instead of being read from the control's Width.
            if (Up_flag)
                g.DrawLine(p, new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), location.Y));
            // The down link ends at scaled 60 plus comment_Hight with comments on, or at scaled 60
            // without; that is the bottom of a cell of that size.
            if (Down_flag)
                if (frmMain.comment_flag)
                    g.DrawLine(p, new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), (int)Math.Round(60 * frmMain.倍率) + frmMain.comment_Hight + location.Y));
                else
                    g.DrawLine(p, new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), (int)Math.Round(35 * frmMain.倍率) + frmMain.comment_Hight + location.Y), new Point((int)Math.Round(104 * frmMain.倍率 - 1 + location.X), (int)Math.Round(60 * frmMain.倍率) + location.Y));

            //インテリセンス表示
            if (mode > clsItemList.Func.ST && frmMain.comment_flag)
            {
                // The same prefix parsing as on screen, writing to the same header and address
                // fields, so it overwrites what the last on-screen paint stored there.
                try
                {
                    if (label.Substring(0, 2) == "PC" || label.Substring(0, 2) == "SD")
                    {
                        header[0] = label.Substring(0, 2);
                        address[0] = Convert.ToInt32(label.Remove(0, 2));
                    }
                    else
                    {
                        header[0] = label.Substring(0, 1);
                        if (header[0] == "H")
                            address[0] = Convert.ToInt32(label.Remove(0, 1), 16);
                        else
                            address[0] = Convert.ToInt32(label.Remove(0, 1));
                    }
                }
                catch
                {
                    // Cleared for the same reason as on screen: the prefix may be set before the
                    // conversion throws.
                    header[0] = "";
                }

                try
                {
                    if (label2.Substring(0, 2) == "PC" || label2.Substring(0, 2) == "SD")
                    {
                        header[1] = label2.Substring(0, 2);
                        address[1] = Convert.ToInt32(label2.Remove(0, 2));
                    }
                    else
                    {
                        header[1] = label2.Substring(0, 1);
                        if (header[1] == "H")
                            address[1] = Convert.ToInt32(label2.Remove(0, 1), 16);
                        else
                            address[1] = Convert.ToInt32(label2.Remove(0, 1));
                    }
                }
                catch
                {
                    header[1] = "";
                }

                // The same nine tables and the same shared try as on screen.
                string[] s = new string[2];

                try
                {
                    // A lookup that throws here also skips both comments for this cell in the
                    // export.
                    for (int i = 0; i <= 1; i++)
                        switch (header[i])
                        {
                            case "X":
                                s[i] = lddata.Comment_X[address[i]];
                                break;
                            case "Y":
                                s[i] = lddata.Comment_Y[address[i]];
                                break;
                            case "M":
                                s[i] = lddata.Comment_M[address[i]];
                                break;
                            case "D":
                                s[i] = lddata.Comment_D[address[i]];
                                break;
                            case "T":
                                s[i] = lddata.Comment_T[address[i]];
                                break;
                            case "C":
                                s[i] = lddata.Comment_C[address[i]];
                                break;
                            case "PC":
                                s[i] = lddata.Comment_PC[address[i]];
                                break;
                            case "S":
                                s[i] = lddata.Comment_S[address[i]];
                                break;
                            case "SD":
                                s[i] = lddata.Comment_SD[address[i]];
                                break;
                        }
                    // Export comment layout: drawn with cfnt, 3 pixels lower than on screen, with
                    // a line spacing of the font size plus 2.
                    if (!(s[0] == null & s[1] == null))
                    {
                        int count = 10;

                        if (s[0] != null && s[1] != null)
                        {
                            // When both comments exist, each gets one unwrapped line, with the
                            // second at the font size plus 2 below the first.
                            g.DrawString(s[0], cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + location.Y+3));
                            g.DrawString(s[1], cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X , (int)Math.Round(5 * frmMain.倍率) + ((int)cfnt.Size + 2)+ location.Y + 3));
                        }
                        else if (s[0] != null)
                        {
                            // Export wraps single-byte comments after 13 characters instead of 16;
                            // full-width text still wraps after 10.
                            if (isHankaku(s[0])) count = 13;
                            if (s[0].Length > count)
                            {
                                g.DrawString(s[0].Substring(0, count), cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + location.Y + 3));
                                g.DrawString(s[0].Substring(count), cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + ((int)cfnt.Size + 2) + location.Y + 3));
                            }
                            else
                            {
                                // A short comment for the first operand prints on the second line,
                                // but a short comment for the second operand (below) prints on the
                                // first line, so the two cases are placed differently.
                                g.DrawString(s[0], cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + ((int)cfnt.Size + 2) + location.Y + 3));
                            }
                        }
                        else
                        {
                            if (isHankaku(s[1])) count = 13;
                            if (s[1].Length > count)
                            {
                                g.DrawString(s[1].Substring(0, count), cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + location.Y + 3));
                                g.DrawString(s[1].Substring(count), cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + ((int)cfnt.Size + 2) + location.Y + 3));
                            }
                            else
                                g.DrawString(s[1], cfnt, clsColorInfor.Comment, new Point((int)Math.Round(5 * frmMain.倍率) + location.X, (int)Math.Round(5 * frmMain.倍率) + location.Y + 3));
                        }
                    }
                }
                catch
                {
                }

            }

                // Sets the control's background to white after drawing, whatever the selection or
                // error state; the on-screen write chooses it again on its next paint.
                this.BackColor = System.Drawing.Color.White;
        }
        
        /// <summary>
        /// 文字列が半角のみかを判定
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool isHankaku(string str)
        {
            //半角、全角混在文字列を指定して文字数をカウント
            int byte_count = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(str);

            //文字数と返した値が同じなら半角文字のみ
            return byte_count == str.Length;
        }

    }
}
