/*
 * Validates one ladder-program block: a command name, up to three operand strings such as "D10.3",
 * "K100" or "H-1A", and a data length. The CBlock overload turns the block's labels and bit
 * indexes into such strings and then calls the main overload. The main overload splits each
 * operand into a device prefix, a number and an optional bit index. It then applies per-command
 * rules and, last, per-device address ranges. The first rule that fails decides the returned
 * Err_Type and ends the check, and only a passing check replaces the ref block_parm with canonical
 * operands, bit indexes, length and mode.
 */
using System;



using System.Linq;



namespace LDProgrammer

{
    /// <summary>
    /// Holds only fixed lookup tables and no per-check state, so one instance can check any number
    /// of blocks; the constructor sets nothing.
    /// </summary>
    public class clsCommandCheck

    {

        /// <summary>
        /// Result of a check. Arg1_Err to Arg3_Err name the operand slot that failed. Length_Err
        /// reports a data length the command does not accept, NumOfArg_Err reports text in a slot
        /// the command takes no operand in, and Command_Err reports a name missing from
        /// clsItemList.Comand. Arg_NON has the same value as No_Err, so the two compare equal.
        /// </summary>
        public enum Err_Type

        {

            No_Err,

            Arg1_Err,

            Arg2_Err,

            Arg3_Err,

            Command_Err,

            Axis_Err,

            Length_Err,

            NumOfArg_Err,

            Arg_NON = No_Err

        }

        /// <summary>
        /// Alias for comparing results; Result.OK is the same value as Err_Type.No_Err.
        /// </summary>
        public static class Result
        {
            public const Err_Type OK = Err_Type.No_Err;
        }



        private string[] Com_LBL = { "LBL", "JMP", "RST", "SET" };

        private string[] Com_Mov = { "MOV" };

        /// <summary>
        /// Comparison commands, matched against the whole command string including the symbol in
        /// brackets; the main overload gives them their own SD and length rules.
        /// </summary>
        private string[] Com_Condition_change = { "EQ (=)", "GT (>)", "GE (>=)", "LT (<)", "LE (<=)", "NE (!=)" };

        private string[] Com_Action = { "TON", "CTU", "PCT" };

        /// <summary>
        /// Every accepted device prefix. The two-letter prefixes PC and SD are tested before
        /// one-letter ones, so "PC3" is read as PC and never as P. Only H operands are parsed as
        /// hexadecimal; all others are decimal.
        /// </summary>
        private string[] Header = { "X", "Y", "M", "D", "T", "C", "K", "P", "PC", "H", "S", "SD" };



        public clsCommandCheck()

        {

            

        }



        /// <summary>

        /// 블럭 명령어 및 구성 요소 체크

        /// </summary>

        /// <param name="block">블럭 정보</param>

        /// <returns>오류 유형 반환. 정상 명령어는 No_Err 반환</returns>

        public Err_Type command_chk(CBlock block)

        {

            // Receives the normalized result of the main overload, but it is local and dropped, so
            // this overload reports only the error code.
            block_parm _block = new block_parm();

            string[] Args = new string[3];



            // A label of "??" is treated as an empty slot. The assignment writes to the caller's
            // block, so the cleared label stays after the call even when the check fails.
            if (block.label == "??")

            {

                block.label = "";

            }

            if (block.label2 == "??")

            {

                block.label2 = "";

            }

            if (block.label3 == "??")

            {

                block.label3 = "";

            }

            Args[0] = block.label;

            Args[1] = block.label2;

            Args[2] = block.label3;



            // A non-negative source is a bit index and is appended after a dot, so label "D10"
            // with source 3 becomes "D10.3", the form the main overload parses. The third slot has
            // no source field and is passed unchanged.
            if(block.source >= 0 )

            {

                Args[0] += "." + block.source.ToString();

            }

            if(block.source2 >= 0)

            {

                Args[1] += "." + block.source2.ToString();

            }



            return command_chk(block.command_No, Args, block.length, ref _block);

        }



        /// <summary>
        /// arg must hold at least three elements, and null entries are replaced with "" in the
        /// caller's array. On No_Err, block is set to a new block_parm; on any error it is left as
        /// passed.
        /// </summary>
        public Err_Type command_chk(string command, string[] arg, byte length, ref block_parm block)

        {

            for (int n = 0; n < 3; n++)

            {

                if(arg[n] == null)

                {

                    arg[n] = "";

                }

            }



            // Per slot: the parsed number, the device prefix (null for slots the command does not
            // take) and the bit index, which stays -1 when no ".n" suffix was given.
            int[] Args = new int[3];

            string[] Prefix = new string[3];

            int[] source = new int[3] { -1, -1, -1 };

            bool[] enable = new bool[3];

            // Stays Non unless a branch below sets it; special commands that reach the default
            // branch, other than LDI, keep Non.
            clsItemList.Func mode = clsItemList.Func.Non;





            // A name must be in Comand even when commandlist has no entry for it; otherwise the
            // special-command handling below is never reached.
            if( !clsItemList.Comand.ContainsKey(command) )

            {

                return Err_Type.Command_Err;

            }



            // 명령 실행에 필요한 인수 설정

            if (clsItemList.commandlist.ContainsKey(command))

            {

                // For commands with a commandlist entry, the enable flags decide which of the
                // three slots are parsed and which must stay empty.
                ld_command data = clsItemList.commandlist[command];

                if (data.arg1_enable)

                {

                    enable[0] = true;

                }

                else

                {

                    enable[0] = false;

                }



                if (data.arg2_enable)

                {

                    enable[1] = true;

                }

                else

                {

                    enable[1] = false;

                }



                if (data.arg3_enable)

                {

                    enable[2] = true;

                }

                else

                {

                    enable[2] = false;

                }

            }

            else

            {

                // Commands without a commandlist entry take exactly one operand, except INV and
                // MEP, which take none.
                enable[0] = true;

                enable[1] = false;

                enable[2] = false;



                if (command == "INV" || command == "MEP")

                {

                    enable[0] = false;

                }

            }



            // Parses each enabled slot. Any exception inside the try, whether from a number that
            // does not parse, from an unknown prefix or from Substring on text shorter than two
            // characters, becomes that slot's error. An enabled slot left empty is therefore an
            // error. For example, "d10.3" gives prefix D, number 10 and bit index 3.
            for (int n = 0; n < 3; n++)

            {

                if (enable[n])

                {

                    // Uppercasing first makes prefixes and hex digits case-insensitive.
                    string[] args = arg[n].ToUpper().Split('.');

                    try

                    {

                        // Two characters are read even for one-letter devices, so a bare "X"
                        // throws here and is refused while "X0" passes.
                        switch (args[0].Substring(0, 2).ToUpper())

                        {

                            case "PC":

                                Prefix[n] = "PC";

                                break;

                            case "SD":

                                Prefix[n] = "SD";

                                break;

                            default:

                                Prefix[n] = args[0].Substring(0, 1).ToUpper();

                                break;

                        }



                        // Only prefixes in Header get a number; anything else is thrown to the
                        // catch below.
                        if (Header.Contains(Prefix[n]))

                        {

                            if (Prefix[n] == "H")

                            {

                                // The sign is split off because Convert.ToInt32 with base 16 does
                                // not accept a minus sign, so "H-1A" gives -26 and "H1A" gives 26.
                                string str_h = args[0].Replace(Prefix[n], "");

                                if (str_h.StartsWith("-"))

                                {

                                    Args[n] = -Convert.ToInt32(str_h.Replace("-", ""), 16);

                                }

                                else

                                {

                                    Args[n] = Convert.ToInt32(args[0].Replace(Prefix[n], ""), 16);

                                }


                            }

                            else

                            {

                                // Decimal parse of the text with the prefix removed: "K-5" gives
                                // -5, and "SD12" gives 12 because the whole two-letter prefix is
                                // removed.
                                Args[n] = Convert.ToInt32(args[0].Replace(Prefix[n], ""));

                            }


                            // Dot count: no dot means no bit index, one dot gives a bit index, and
                            // two or more dots, as in "D1.2.3", are an error for that slot.
                            switch (args.Length)

                            {

                                case 1:

                                    break;

                                case 2:

                                    source[n] = Convert.ToInt32(args[1]);

                                    // A bit index outside 0 to 7, such as "D10.8", is refused.
                                    // "D10.x" fails to parse and is refused by the catch instead.
                                    if (source[n] >= 8 || source[n] < 0)

                                    {

                                        if (n == 0)

                                        {

                                            return Err_Type.Arg1_Err;

                                        }

                                        else if (n == 1)

                                        {

                                            return Err_Type.Arg2_Err;

                                        }

                                        else

                                        {

                                            return Err_Type.Arg3_Err;

                                        }

                                    }

                                    break;

                                default:

                                    if (n == 0)

                                    {

                                        return Err_Type.Arg1_Err;

                                    }

                                    else if (n == 1)

                                    {

                                        return Err_Type.Arg2_Err;

                                    }

                                    else

                                    {

                                        return Err_Type.Arg3_Err;

                                    }

                            }

                        }

                        else

                        {

                            // Sends an unknown prefix, such as "Z5", into the catch so it is
                            // reported like any other bad operand.
                            throw new FormatException();

                        }

                    }

                    catch

                    {

                        // Every parse failure, including the FormatException above, maps to the
                        // error code of the slot being parsed.
                        if (n == 0)

                        {

                            return Err_Type.Arg1_Err;

                        }

                        else if (n == 1)

                        {

                            return Err_Type.Arg2_Err;

                        }

                        else

                        {

                            return Err_Type.Arg3_Err;

                        }

                    }

                }

                else if (arg[n] != "")

                {

                    // Text in a slot the command does not take is NumOfArg_Err. The one exception
                    // is slot one for MEP, whose text is accepted and ignored.
                    if (n == 0)

                    {

                        if (command != "MEP")

                        {

                            return Err_Type.NumOfArg_Err;

                        }

                    }

                    else

                    {

                        return Err_Type.NumOfArg_Err;

                    }

                }

            }

            // 특수 명령 처리

            if (!clsItemList.commandlist.ContainsKey(command))

            {

                // Special commands have their first operand checked here; its address range is
                // checked later together with the others.
                switch (command)

                {

                    // INV and MEP return at once with only command and mode set, so they skip the
                    // address-range loop and get no labels, bit indexes or length.
                    case "INV":

                        mode = clsItemList.Func.INV;

                        block = new block_parm();

                        block.command_No = command;

                        block.mode = mode;

                        return Err_Type.No_Err;

                    case "MEP":

                        mode = clsItemList.Func.MEP;

                        block = new block_parm();

                        block.command_No = command;

                        block.mode = mode;

                        return Err_Type.No_Err;

                    // OUT accepts three operand forms. The first is a D word with a bit index,
                    // such as "D10.3", up to word 94. The second is a Y or M device without a bit
                    // index. The third is an S device numbered 16 or more. Every other prefix is
                    // Arg1_Err.
                    case "OUT":

                        mode = clsItemList.Func.OUT;

                        

                        if (Prefix[0] == "D")

                        {

                            // OUT to a D word must name a single bit.
                            if (source[0] < 0)

                            {

                                return Err_Type.Arg1_Err;

                            }

                            if (Args[0] > 94)

                            {

                                return Err_Type.Arg1_Err;

                            }

                        }

                        else if (Prefix[0] != "Y" && Prefix[0] != "M")

                        {

                            // S numbers below 16 are refused for OUT, and the later range check
                            // caps S at 31, so only S16 to S31 pass.
                            if (Prefix[0] == "S" && Args[0] >= 16)

                            {

                                break;

                            }

                            return Err_Type.Arg1_Err;

                        }

                        else if (source[0] != -1)

                        {

                            // Y or M with a bit index, such as "Y0.1", is refused.
                            return Err_Type.Arg1_Err;

                        }

                        break;

                    // LBL and JMP take only a P operand; its range of 0 to 255 is checked in the
                    // address-range loop.
                    case "LBL":

                        mode = clsItemList.Func.LBL;

                        if (Prefix[0] != "P")

                        {

                            return Err_Type.Arg1_Err;

                        }

                        break;

                    case "JMP":

                        mode = clsItemList.Func.JMP;

                        if (Prefix[0] != "P")

                        {

                            return Err_Type.Arg1_Err;

                        }

                        break;

                    // RST accepts Y, M, D, C, PC or T without a bit index.
                    case "RST":

                        mode = clsItemList.Func.RST;

                        if (Prefix[0] != "Y" && Prefix[0] != "M" && Prefix[0] != "D" && Prefix[0] != "C" && Prefix[0] != "PC" && Prefix[0] != "T")

                        {

                            return Err_Type.Arg1_Err;

                        }



                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }



                        // For RST a D word is limited to 0 to 94, narrower than the general D
                        // limit of 800.
                        if (Prefix[0] == "D" && Args[0] > 94)

                        {

                            return Err_Type.Arg1_Err;

                        }



                        break;

                    // SET accepts only M or Y, and without a bit index.
                    case "SET":

                        mode = clsItemList.Func.SET;

                        if (Prefix[0] != "M" && Prefix[0] != "Y")

                        {

                            return Err_Type.Arg1_Err;

                        }

                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }

                        break;

                    // LDP refuses D, K, P, H and SD operands and any bit index. Unlike LD, it
                    // refuses a D word even when a bit index is given.
                    case "LDP":

                        mode = clsItemList.Func.LDP;

                        if (Prefix[0] == "D" || Prefix[0] == "K" || Prefix[0] == "P" || Prefix[0] == "H" || Prefix[0] == "SD")

                        {

                            return Err_Type.Arg1_Err;

                        }



                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }

                        break;

                    // Same rules as LDP.
                    case "LDF":

                        mode = clsItemList.Func.LDF;

                        if (Prefix[0] == "D" || Prefix[0] == "K" || Prefix[0] == "P" || Prefix[0] == "H" || Prefix[0] == "SD")

                        {

                            return Err_Type.Arg1_Err;

                        }



                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }

                        break;

                    // INC takes a whole D word only; a bit index is refused.
                    case "INC":

                        if (Prefix[0] != "D")

                        {

                            return Err_Type.Arg1_Err;

                        }



                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }



                        mode = clsItemList.Func.INC;

                        break;

                    // Same rules as INC.
                    case "DEC":

                        if (Prefix[0] != "D")

                        {

                            return Err_Type.Arg1_Err;

                        }



                        if (source[0] != -1)

                        {

                            return Err_Type.Arg1_Err;

                        }



                        mode = clsItemList.Func.DEC;

                        break;

                    // LD needs a bit index on a D operand, as in "D10.3". Other devices must have
                    // no bit index, and K, P, H and SD are refused.
                    case "LD":

                        mode = clsItemList.Func.LD;

                        if (Prefix[0] == "D")

                        {

                            if (source[0] < 0)

                            {

                                return Err_Type.Arg1_Err;

                            }

                        }

                        else

                        {

                            if (Prefix[0] == "K" || Prefix[0] == "P" || Prefix[0] == "H" || Prefix[0] == "SD")

                            {

                                return Err_Type.Arg1_Err;

                            }

                            if (source[0] != -1)

                            {

                                return Err_Type.Arg1_Err;

                            }

                        }

                        break;

                    // Any other special command, LDI included, gets the same rules as LD. Only LDI
                    // is given a mode; the rest keep Non.
                    default:

                        if (command == "LDI")

                        {

                            mode = clsItemList.Func.LDI;

                        }

                        if (Prefix[0] == "D")

                        {

                            if (source[0] < 0)

                            {

                                return Err_Type.Arg1_Err;

                            }

                        }

                        else

                        {

                            if (Prefix[0] == "K" || Prefix[0] == "P" || Prefix[0] == "H" || Prefix[0] == "SD")

                            {

                                return Err_Type.Arg1_Err;

                            }

                            if (source[0] != -1)

                            {

                                return Err_Type.Arg1_Err;

                            }

                        }

                        break;



                }

            }

            // 일반 명령 처리.

            else

            {

                // Commands with a commandlist entry get mode FB and are checked against the
                // argument description of each slot.
                mode = clsItemList.Func.FB;

                for (int n = 0; n < 3; n++)

                {

                    if (Prefix[n] != null)

                    {

                        // General commands refuse a P operand in any slot; P passes only through
                        // LBL and JMP.
                        if (Prefix[n] == "P")

                        {

                            if (n == 0)

                            {

                                return Err_Type.Arg1_Err;

                            }

                            else if (n == 1)

                            {

                                return Err_Type.Arg2_Err;

                            }

                            return Err_Type.Arg3_Err;

                        }

                    }

                }



                // Bit indexes are refused outright in slots one and two. Slot three is covered by
                // the D check further down.
                if (source[0] != -1)

                {

                    return Err_Type.Arg1_Err;

                }



                if (source[1] != -1)

                {

                    return Err_Type.Arg2_Err;

                }



                // Checks each taken slot against its argument description: a false device flag
                // refuses that prefix in that slot. Slots the command does not take leave _arg
                // null and are skipped.
                for (int n = 0; n < 3; n++)

                {

                    argument _arg = null;

                    switch (n)

                    {

                        case 0:

                            // Indexing without a lookup is sound here because this branch runs
                            // only when commandlist contains the command.
                            if (clsItemList.commandlist[command].arg1_enable)

                            {

                                _arg = clsItemList.commandlist[command].arg1;

                            }

                            break;

                        case 1:

                            if (clsItemList.commandlist[command].arg2_enable)

                            {

                                _arg = clsItemList.commandlist[command].arg2;

                            }

                            break;

                        case 2:

                            if (clsItemList.commandlist[command].arg3_enable)

                            {

                                _arg = clsItemList.commandlist[command].arg3;

                            }

                            break;

                    }



                    if (_arg != null)

                    {

                        if (!_arg.X && Prefix[n] == "X")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }

                        if (!_arg.Y && Prefix[n] == "Y")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }

                        if (!_arg.M && Prefix[n] == "M")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }

                        // Where D is allowed, only a whole word is accepted, so "D10.3" fails in
                        // any slot, including slot three, which the earlier bit-index checks do
                        // not cover.
                        if (!_arg.D)

                        {

                            if (Prefix[n] == "D")

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                        }

                        else if (Prefix[n] == "D" && source[n] >= 0)

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }



                        if (!_arg.C && Prefix[n] == "C")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                    case 1:

                                    return Err_Type.Arg2_Err;

                                    case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }



                        if (!_arg.PC && Prefix[n] == "PC")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                    case 1:

                                    return Err_Type.Arg2_Err;

                                    case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }



                        if (!_arg.T && Prefix[n] == "T")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }



                        // k인 경우는 k 또는 h만 허락.

                        if (!_arg.K)

                        {

                            if (Prefix[n] == "K" || Prefix[n] == "H")

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                        }

                        else

                        {

                            if (Prefix[n] == "K" || Prefix[n] == "H")

                            {

                                // K and H constants share one flag and one range. "H1A" is
                                // compared as 26 against min_K and max_K, so a hex literal and a
                                // decimal literal of the same value pass or fail alike.
                                if (Args[n] < _arg.min_K || _arg.max_K < Args[n])

                                {

                                    switch (n)

                                    {

                                        case 0:

                                            return Err_Type.Arg1_Err;

                                        case 1:

                                            return Err_Type.Arg2_Err;

                                        case 2:

                                            return Err_Type.Arg3_Err;

                                    }

                                }

                            }

                        }



                        if (!_arg.S && Prefix[n] == "S")

                        {

                            switch (n)

                            {

                                case 0:

                                    return Err_Type.Arg1_Err;

                                case 1:

                                    return Err_Type.Arg2_Err;

                                case 2:

                                    return Err_Type.Arg3_Err;

                            }

                        }



                        // SD is allowed only for MOV and the comparison commands, and only with a
                        // length of 0 or 1. The loop stops at the first slot that fails.
                        if(Prefix[n] == "SD")

                        {

                            if (command == "MOV" || Com_Condition_change.Contains(command))

                            {

                                // Reported as a length error, because the SD operand itself is
                                // allowed for this command.
                                if (length > 1)

                                {

                                    return Err_Type.Length_Err;

                                }

                            }

                            else

                            {

                                // Any other command with an SD operand gets the error of the slot
                                // holding it.
                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                        }



                    }

                }

                

                // Comparison lengths. With length 0 or 1, the two operands may not both be
                // constants, so "K5" against "H3" gives Arg2_Err, and a length of 0 is stored as
                // 1. Lengths 2 to 4 refuse a constant on either side, and a length above 4 is
                // Length_Err.
                if (Com_Condition_change.Contains(command))

                {

                    switch (length)

                    {

                        case 0:

                            if (Prefix[0] == "K" || Prefix[0] == "H")

                            {

                                if(Prefix[1] == "K" || Prefix[1] == "H")

                                {

                                    return Err_Type.Arg2_Err;

                                }

                            }



                            // Changes only the local length, which is the value later stored in
                            // block.length.
                            length = 1;

                            break;

                        case 1:

                            if (Prefix[0] == "K" || Prefix[0] == "H")

                            {

                                if (Prefix[1] == "K" || Prefix[1] == "H")

                                {

                                    return Err_Type.Arg2_Err;

                                }

                            }

                            break;

                        default:

                            if (length > 4)

                            {

                                return Err_Type.Length_Err;

                            }

                            else

                            {

                                // Multi-word comparisons need device operands on both sides; slot
                                // one is tested first, so it decides when both are constants.
                                if (Prefix[0] == "K" || Prefix[0] == "H")

                                {

                                    return Err_Type.Arg1_Err;

                                }

                                if (Prefix[1] == "K" || Prefix[1] == "H")

                                {

                                    return Err_Type.Arg2_Err;

                                }

                            }



                            break;

                    }

                }

                else if (command == "MOV")

                {

                    // MOV length 0 or 1 is stored as 1 and may not write to SD. Lengths 2 to 4
                    // need D on both sides, and a length above 4 is Length_Err.
                    switch (length)

                    {

                        case 0:

                        case 1:

                            length = 1;

                            // Only the destination slot is tested, so SD remains allowed as the
                            // source of a one-word MOV.
                            if (Prefix[1] == "SD")

                            {

                                return Err_Type.Arg2_Err;

                            }

                            break;

                        default:

                            if (length > 4)

                            {

                                return Err_Type.Length_Err;

                            }

                            else

                            {

                                // A multi-word move needs D on both sides; when both are wrong,
                                // slot one decides the error.
                                if (Prefix[0] != "D")

                                {

                                    return Err_Type.Arg1_Err;

                                }

                                else if (Prefix[1] != "D")

                                {

                                    return Err_Type.Arg2_Err;

                                }

                            }

                            break;

                    }



                    // Runs for every MOV length: a D destination must be below 95, tighter than
                    // the general D limit of 800.
                    if (Prefix[1] == "D" && Args[1] >= 95)

                    {

                        return Err_Type.Arg2_Err;

                    }

                }

                else if (command == "ZRST")

                {

                    // For ZRST the sum of the two operand numbers is limited. For M, M590 with 10
                    // gives 600 and passes, while 11 fails. For D the sum may not pass 95, and
                    // other prefixes get no sum check.
                    if (Prefix[0] == "M")

                    {

                        if (Args[0] + Args[1] > 600)

                        {

                            return Err_Type.Arg2_Err;

                        }

                    }

                    else if (Prefix[0] == "D")

                    {

                        if (Args[0] + Args[1] > 95)

                        {

                            return Err_Type.Arg2_Err;

                        }

                    }

                }

                else if (command == "FMOV")

                {

                    // For FMOV the second number must be below 95, and the second plus the third
                    // at most 95. For example, 90 with 5 passes, while 90 with 6 gives Arg3_Err.
                    // Prefixes are not looked at here.
                    if (Args[1] >= 95)

                    {

                        return Err_Type.Arg2_Err;

                    }



                    if (Args[1] + Args[2] > 95)

                    {

                        return Err_Type.Arg3_Err;

                    }

                }

            }



            // Device address ranges are applied after the command-specific checks, so one address
            // range holds for every command. Empty slots have a null Prefix and match no case.
            for (int n = 0; n < 3; n++)

            {

                // K and H constants have no case here; their limits come only from min_K and max_K
                // above.
                try

                {

                    switch (Prefix[n])

                    {

                        case "X":

                            if (Args[n] >= 296 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "Y":

                            if (Args[n] >= 256 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "M":

                            if (Args[n] >= 600 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "D":

                            if (Args[n] >= 800 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "T":

                            if (Args[n] >= 64 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "C":

                            if (Args[n] >= 64 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "PC":

                            if (Args[n] >= 16 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "P":

                            if (Args[n] >= 256 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "S":

                            if (Args[n] >= 32 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                        case "SD":

                            if (Args[n] >= 100 || Args[n] < 0)

                            {

                                switch (n)

                                {

                                    case 0:

                                        return Err_Type.Arg1_Err;

                                    case 1:

                                        return Err_Type.Arg2_Err;

                                    case 2:

                                        return Err_Type.Arg3_Err;

                                }

                            }

                            break;

                    }

                }

                catch

                {

                    // Any exception in the range checks is reported as the error of the slot being
                    // checked, as during parsing.
                    switch (n)

                    {

                        case 0:

                            return Err_Type.Arg1_Err;

                        case 1:

                            return Err_Type.Arg2_Err;

                        case 2:

                            return Err_Type.Arg3_Err;

                    }

                }

            }



            // Reached only when every check passed, so no error path writes to the caller's
            // block_parm.
            block = new block_parm();



            // Labels are rebuilt from the parsed parts, which normalizes them: "k007" becomes
            // "K7", "h1a" becomes "H1A", and the bit index is left out of the label.
            if (Prefix[0] != null)

            {

                if (Prefix[0] == "H")

                {

                    // A negative hex value is written as a minus sign and the magnitude, the form
                    // the parser accepts, so rechecking the label gives the same number.
                    if (Args[0] >= 0)

                    {

                        block.label = Prefix[0] + Args[0].ToString("X");

                    }

                    else

                    {

                        block.label = Prefix[0] + "-" + (-Args[0]).ToString("X");

                    }

                }

                else

                {

                    block.label = Prefix[0] + Args[0].ToString();

                }

            }

                

            if (Prefix[1] != null)

            {

                if (Prefix[1] == "H")

                {

                    if (Args[1] >= 0)

                    {

                        block.label2 = Prefix[1] + Args[1].ToString("X");

                    }

                    else

                    {

                        block.label2 = Prefix[1] + "-" + (-Args[1]).ToString("X");

                    }

                }

                else

                {

                    block.label2 = Prefix[1] + Args[1].ToString();

                }

            }

               

            if (Prefix[2] != null)

            {

                if (Prefix[2] == "H")

                {

                    if (Args[2] >= 0)

                    {

                        block.label3 = Prefix[2] + Args[2].ToString("X");

                    }

                    else

                    {

                        block.label3 = Prefix[2] + "-" + (-Args[2]).ToString("X");

                    }

                }

                else

                {

                    block.label3 = Prefix[2] + Args[2].ToString();

                }

            }



            // Bit indexes of slots one and two go to separate fields; the bit index of slot three
            // is not stored.
            block.source = source[0];

            block.source2 = source[1];



            // Holds the length after adjustment, so a 0 given for MOV or a comparison is stored as
            // 1.
            block.length = length;

            block.command_No = command;

            // mode is FB for general commands and the matching Func value for most special ones.
            // It stays Non for special commands that reach the default branch, other than LDI.
            block.mode = mode;



            return Err_Type.No_Err;

        }

    }

}
