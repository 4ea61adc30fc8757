using System;

namespace LDProgrammer
{
    /// <summary>
    /// ニーモニック1行。Function is a key of clsItemList.Comand or one of END_LINE, END, MPS, MRD,
    /// MPP, ANB, ORB; AND_Flag/OR_Flag give the serial and parallel forms.
    /// </summary>
    public class clsNemoniccs
    {
        public string Function = "";
        public string Argument1 = "";
        public string Argument2 = "";
        public string Argument3 = "";
        public bool AND_Flag;
        public bool OR_Flag;
        public bool Out_flag;
        /// <summary>
        /// Bit 0..7 inside a D word per operand; -1 means none.
        /// </summary>
        public int[] Source_bit = new int[2] { -1, -1 };
        public byte[] Length = new byte[2] { 0, 0 };
        public int sub_cmd = -1;

        public clsNemoniccs(string function)
        {
            Function = function;
        }

        public clsNemoniccs(string function, string arg1) : this(function)
        {
            Argument1 = arg1;
        }

        public clsNemoniccs(string function, string arg1, string arg2, int subcmd) : this(function, arg1)
        {
            Argument2 = arg2;
            sub_cmd = subcmd;
        }

        public clsNemoniccs(string function, string arg1, string arg2, string arg3) : this(function, arg1)
        {
            Argument2 = arg2;
            Argument3 = arg3;
        }

        public clsNemoniccs(bool and, bool or, string function, string arg1) : this(function, arg1)
        {
            AND_Flag = and;
            OR_Flag = or;
        }

        public clsNemoniccs(bool and, bool or, string function, string arg1, string arg2, int subcmd) : this(function, arg1, arg2, subcmd)
        {
            AND_Flag = and;
            OR_Flag = or;
        }
    }
}
