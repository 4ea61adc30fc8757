/*
 * Records one undo step: the kind of edit and copies of the affected blocks. Each constructor
 * creates a new CBlock for each source block, at drawing point (0,0) with a throwaway block_parm.
 * It then assigns position, mode, bit indexes, flags, command, labels, subcmd and length from the
 * source.
 */
using System;

using System.Collections.Generic;






namespace LDProgrammer

{
    public class clsUndo

    {

        public enum Type

        {

            Input,

            Insert_Line,

            Delete_Line,

            Comment,

            Build,

            Non

        }



        public Type undo_type;

        public List<CBlock> copy_block = new List<CBlock>();



        /// <summary>
        /// None of these four fields is set by either constructor; they keep their defaults unless
        /// assigned after construction.
        /// </summary>
        public int[] Delete_Line;

        public int Select_Line;

        public int Insert_Line_Count;



        public string Comment = "";



        public clsUndo(Type type, List<CBlock> _blocklist)

        {

            undo_type = type;



            // A null list leaves copy_block empty, and null entries are skipped, so the copy can
            // be shorter than the input.
            copy_block = new List<CBlock>();

            if (_blocklist != null)

            {

                foreach (CBlock block in _blocklist)

                {

                    if (block != null)

                    {

                        block_parm Dummy_parm = new block_parm();

                        CBlock _block = new CBlock(block.Colum, block.Row, new System.Drawing.Point(0, 0), ref Dummy_parm, false);



                        _block.mode = block.mode;

                        _block.source = block.source;

                        _block.source2 = block.source2;



                        _block.Up_flag = block.Up_flag;

                        _block.Down_flag = block.Down_flag;

                        _block.command_No = block.command_No;



                        _block.label = block.label;

                        _block.label2 = block.label2;

                        _block.label3 = block.label3;

                        _block.subcmd = block.subcmd;

                        _block.length = block.length;



                        copy_block.Add(_block);

                    }

                }

            }

        }



        public clsUndo(Type type, CBlock block)

        {

            undo_type = type;



            block_parm Dummy_parm = new block_parm();

            // Unlike the list constructor, this one reads block without a null check, so block
            // must not be null.
            CBlock _block = new CBlock(block.Colum, block.Row, new System.Drawing.Point(0, 0), ref Dummy_parm, false);

                

            _block.Row = block.Row;

            _block.Colum = block.Colum;

            _block.mode = block.mode;

            _block.source = block.source;

            _block.source2 = block.source2;



            _block.Up_flag = block.Up_flag;

            _block.Down_flag = block.Down_flag;

            _block.command_No = block.command_No;



            _block.label = block.label;

            _block.label2 = block.label2;

            _block.label3 = block.label3;

            _block.subcmd = block.subcmd;

            _block.length = block.length;

            

            copy_block.Add(_block);

        }

    }

}
