/*
 * Keeps a bounded undo history in a caller-owned LinkedList<clsUndo>, with the newest entry last.
 * Each Add method builds one clsUndo, appends it, drops the oldest once there are more than
 * undo_max entries, and enables the undo toolbar button. Do_Undo applies and removes the newest
 * entry, while Get_Undo_Type and Get_undo_comment only read it. A caller that needs an entry's
 * line data or comment must therefore read them before calling Do_Undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    public static class undo
    {
        /// <summary>
        /// Maximum number of entries kept: adding a 41st removes the first, so the list never holds
        /// more than 40 after an Add.
        /// </summary>
        static int undo_max = 40;

        public static void Add_undo(CBlock block, LinkedList<clsUndo> undolist)
        {
            clsUndo undo = new clsUndo(clsUndo.Type.Input,block);
            undolist.AddLast(undo);
            if (undolist.Count > undo_max)
            {
                undolist.RemoveFirst();
            }
            Program.App.UndotoolStripButton.Enabled = true;
        }

        public static void Add_undo(List<CBlock> blocks, LinkedList<clsUndo> undolist)
        {
            clsUndo undo = new clsUndo(clsUndo.Type.Input, blocks);
            undolist.AddLast(undo);
            if (undolist.Count > undo_max)
            {
                undolist.RemoveFirst();
            }
            Program.App.UndotoolStripButton.Enabled = true;
        }

        /// <summary>
        /// The caller supplies the type, and Select_Line and Insert_Line_Count record which lines
        /// were affected; Get_Undo_Type hands both back later.
        /// </summary>
        public static void Add_undo_Line(clsUndo.Type type, List<CBlock> blocks, int select_line, int line_count, LinkedList<clsUndo> undolist)
        {
            clsUndo undo = new clsUndo(type, blocks)
            {
                Select_Line = select_line
                ,
                Insert_Line_Count = line_count
            };
            undolist.AddLast(undo);

            if (undolist.Count > undo_max)
            {
                undolist.RemoveFirst();
            }
            Program.App.UndotoolStripButton.Enabled = true;
        }

        /// <summary>
        /// Comment entries hold no blocks, only the line and the text that Get_undo_comment returns
        /// later.
        /// </summary>
        public static void Add_undo_Comment(int select_line, string comment, LinkedList<clsUndo> undolist)
        {
            clsUndo undo = new clsUndo(clsUndo.Type.Comment, new List<CBlock>())
            {
                Select_Line = select_line
                ,
                Comment = comment
            };
            undolist.AddLast(undo);

            if (undolist.Count > undo_max)
            {
                undolist.RemoveFirst();
            }
            Program.App.UndotoolStripButton.Enabled = true;
        }

        /// <summary>
        /// Build entries hold no blocks, only the array of line numbers stored in Delete_Line; the
        /// array reference is stored as given, not copied.
        /// </summary>
        public static void Add_Undo_Build(int[] Delete_Line_List, LinkedList<clsUndo> undolist)
        {
            clsUndo undo = new clsUndo(clsUndo.Type.Build, new List<CBlock>())
            {
                Delete_Line = Delete_Line_List
            };
            undolist.AddLast(undo);

            if (undolist.Count > undo_max)
            {
                undolist.RemoveFirst();
            }
            Program.App.UndotoolStripButton.Enabled = true;
        }

        public static void Reset_undo(LinkedList<clsUndo> undolist)
        {
            undolist.Clear();
            Program.App.UndotoolStripButton.Enabled = false;
        }

        /// <summary>
        /// Copies the saved field values from each block in the newest entry's copy_block onto the
        /// live block at the same Row and Colum in project, then refreshes and redraws it. The
        /// saved positions must still exist in project, or the indexer throws before the entry is
        /// removed. On an empty list nothing changes except that the button is disabled.
        /// </summary>
        public static void Do_Undo(List<clsLine> project, LinkedList<clsUndo> undolist)
        {
            if (undolist.Any())
            {
                clsUndo last_undo = undolist.Last();
                foreach (CBlock blk in last_undo.copy_block)
                {
                    int r = blk.Row;
                    int c = blk.Colum;
                    CBlock live_block = project[r].block_list[c];
                    live_block.mode = blk.mode;
                    live_block.source = blk.source;
                    live_block.source2 = blk.source2;
                    live_block.Up_flag = blk.Up_flag;
                    live_block.Down_flag = blk.Down_flag;
                    live_block.command_No = blk.command_No;
                    live_block.label = blk.label;
                    live_block.label2 = blk.label2;
                    live_block.label3 = blk.label3;
                    live_block.subcmd = blk.subcmd;
                    live_block.length = blk.length;
                    live_block.Update();
                    live_block.Invalidate();
                }
                undolist.RemoveLast();
            }
            if (!undolist.Any())
            {
                Program.App.UndotoolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Both ref values are zeroed first, so on an empty list the caller gets 0, 0 and Type.Non.
        /// </summary>
        public static clsUndo.Type Get_Undo_Type(ref int select_line, ref int line_count, LinkedList<clsUndo> undolist)
        {
            select_line = 0;
            line_count = 0;
            if (undolist.Any())
            {
                select_line = undolist.Last().Select_Line;
                line_count = undolist.Last().Insert_Line_Count;
                return undolist.Last().undo_type;
            }
            return clsUndo.Type.Non;
        }

        /// <summary>
        /// Returns an empty string when there is no entry; otherwise it returns the newest entry's
        /// Comment without removing the entry.
        /// </summary>
        public static string Get_undo_comment(LinkedList<clsUndo> undolist)
        {
            if (undolist.Any())
            {
                return undolist.Last().Comment;
            }
            return "";
        }
    }
}
