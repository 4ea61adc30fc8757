/*
 * Converts between mnemonic lines (clsNemoniccs) and a flat program image of 6-byte records, and
 * builds and reads the 32-byte header kept with that image. Convert_to_binary encodes each line as
 * an opcode byte from clsItemList.Comand, a flags/type byte and four operand bytes. The operand
 * layout follows the command's binary_mode from clsItemList.commandlist, and END_LINE and END
 * become 0xFE and 0xFF marker records. CreateHeaderBlock needs the finished body, because its
 * checksum byte and record count are computed from it. BinaryHeaderToNemonics and BinaryToNemonics
 * go the other way, using the same tables to restore names and K offsets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using LDProgrammer;
using System.Linq;

namespace LDProgrammer
{
    static class CConvertBinary
    {
        /// <summary>
        /// ラダーテキストをコンピュータが理解できるバイナリデータに変換します
        /// </summary>
        /// <param name="nemoniclist">ラダーテキスト</param>
        /// <param name="binary">バイナリデータ</param>
        /// <returns>true:成功, false:失敗</returns>
        public static bool Convert_to_binary(List<clsNemoniccs> nemoniclist, out byte[] binary)
        {
            // Holds the records in input order. Each line adds six bytes, except a command whose
            // binary_mode is outside 0–4, which adds none, so the total length stays a multiple of
            // 6.
            List<byte> binarylist = new List<byte>();
            // Records whether the first and second argument were constants (K, or H converted to
            // K); the mode 2 encoding reads these to choose its operand-combination code.
            bool[] is_K = new bool[2];
            string[] arg_type = new string[2];
            // One 6-byte buffer reused for every line: opcode, flags/type, two target bytes, two
            // source bytes.
            byte[] temp = new byte[6];

            foreach (clsNemoniccs line in nemoniclist)
            {
                // The two terminator functions carry no operands and are written as fixed marker
                // records in the else branch.
                if (line.Function != "END" && line.Function != "END_LINE")
                {
                    // The arrays live outside the loop and byte 1 is built with |=, so without
                    // this reset a type code, flag or K mark from the previous line would carry
                    // into this one.
                    is_K[0] = false;
                    is_K[1] = false;
                    arg_type[0] = "";
                    arg_type[1] = "";
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    temp[4] = 0;
                    temp[5] = 0;
                    int target = 0;
                    int source = 0;

                    //引数取得
                    // 引数1
                    try
                    {
                        // The two-letter prefixes must be tested first; otherwise "PC12" would
                        // fall to the one-letter branch as type P, and parsing "C12" would fail.
                        if (line.Argument1.StartsWith("PC"))
                        {
                            target = Convert.ToInt32(line.Argument1.Remove(0, 2));
                            arg_type[0] = "PC";
                        }
                        else if (line.Argument1.StartsWith("SD"))
                        {
                            target = Convert.ToInt32(line.Argument1.Remove(0, 2));
                            arg_type[0] = "SD";
                        }
                        else
                        {
                            // Any other prefix is one character, so "D100" gives type D and 100.
                            // An empty argument throws in Substring and a bad number throws in the
                            // parse; the empty catch then leaves target at 0 and arg_type at its
                            // last assignment ("" or, for "Dxyz", "D").
                            arg_type[0] = line.Argument1.Substring(0, 1);
                            // Hex constants accept an optional minus after the H: "H1F" gives 31
                            // and "H-1F" gives -31. The type is then relabelled K so every later
                            // step treats the value as a decimal constant would be treated.
                            if (arg_type[0] == "H")
                            {
                                string text = line.Argument1.Remove(0, 1);
                                if (text.StartsWith("-"))
                                    target = -Convert.ToInt32(text.Remove(0, 1), 16);
                                else
                                    target = Convert.ToInt32(text, 16);
                                arg_type[0] = "K";
                            }
                            else
                            {
                                // Decimal parse of everything after the letter, so "K-5" gives -5
                                // and "X7" gives 7.
                                target = Convert.ToInt32(line.Argument1.Remove(0, 1));
                            }



                        }
                    }
                    catch { }

                    //引数2
                    try
                    {
                        // Same parsing rules as the first argument, filling source and
                        // arg_type[1]; failures here leave source at 0.
                        if (line.Argument2.StartsWith("PC"))
                        {
                            source = Convert.ToInt32(line.Argument2.Remove(0, 2));
                            arg_type[1] = "PC";
                        }
                        else if (line.Argument2.StartsWith("SD"))
                        {
                            source = Convert.ToInt32(line.Argument2.Remove(0, 2));
                            arg_type[1] = "SD";
                        }
                        else
                        {
                            arg_type[1] = line.Argument2.Substring(0, 1);
                            if (arg_type[1] == "H")
                            {
                                string text = line.Argument2.Remove(0, 1);
                                if (text.StartsWith("-"))
                                    source = -Convert.ToInt32(text.Remove(0, 1), 16);
                                else
                                    source = Convert.ToInt32(text, 16);
                                arg_type[1] = "K";
                            }
                            else
                            {
                                source = Convert.ToInt32(line.Argument2.Remove(0, 1));
                            }
                        }
                    }
                    catch { }


                    //ファンクション
                    if (clsItemList.Comand.ContainsKey(line.Function))
                    {
                        // A function missing from the opcode table leaves byte 0 at 0.
                        temp[0] = clsItemList.Comand[line.Function];
                    }

                    // ANDとORフラグ
                    if (line.AND_Flag)
                    {
                        // The high nibble of byte 1 holds the contact flags: 0x10 for AND, 0x20
                        // for OR. When both flags are set, AND wins.
                        temp[1] |= 0x10;
                    }
                    else if (line.OR_Flag)
                    {
                        temp[1] |= 0x20;
                    }
                    
                        

                    //レジスタタイプ
                    switch (arg_type[0])
                    {
                        // The low nibble of byte 1 holds the first argument's register type: X 0,
                        // Y 1, M 2, D 3, C 4, PC 5, T 6, K 7, P 8, SD 9. An unrecognised or empty
                        // type adds nothing and so reads back as X.
                        case ("X"):
                            temp[1] |= 0;
                            break;
                        case ("Y"):
                            temp[1] |= 1;
                            break;
                        case ("M"):
                            temp[1] |= 2;
                            break;
                        case ("D"):
                            temp[1] |= 3;
                            break;
                        case ("C"):
                            temp[1] |= 4;
                            break;
                        case ("PC"):
                            temp[1] |= 5;
                            break;
                        case ("T"):
                            temp[1] |= 6;
                            break;
                        case ("K"):
                            // Constants are stored as offsets from the command's minimum. With
                            // arg1.min_K of -100, K-5 becomes -5 - (-100) = 95, which fits the
                            // unsigned 16-bit field; BinaryToNemonics adds min_K back.
                            is_K[0] = true;
                            temp[1] |= 7;
                            if (clsItemList.commandlist.ContainsKey(line.Function))
                                target = target - clsItemList.commandlist[line.Function].arg1.min_K;
                            break;
                        case ("P"):
                            temp[1] |= 8;
                            break;
                        case ("SD"):
                            {
                                temp[1] |= 9;
                            }
                            break;
                    }

                    //ソース
                    if (arg_type[1] == "K")
                    {
                        // Same offset rule for a constant second argument, with ZRST excluded, so
                        // its source constant is stored unchanged.
                        is_K[1] = true;
                        if (clsItemList.commandlist.ContainsKey(line.Function) && line.Function != "ZRST")
                            source = source - clsItemList.commandlist[line.Function].arg2.min_K;
                    }

                    //モード変換
                    ld_command command = null;
                    // A function without a commandlist entry gets the plain bit-contact layout
                    // below; otherwise binary_mode selects the layout.
                    if (clsItemList.commandlist.ContainsKey(line.Function))
                        command = clsItemList.commandlist[line.Function];



                    //モードに合わせてバイナリ連結
                    if (command == null)
                    {
                        // Only the low 16 bits of target are kept, big-endian: 300 gives 0x01
                        // 0x2C, and -1 gives 0xFF 0xFF.
                        temp[2] = (byte)((target >> 8) & 0xFF);
                        temp[3] = (byte)(target & 0xFF);
                        temp[4] = 0;
                        // Byte 5 holds the bit index as a one-hot mask, so Source_bit 3 gives
                        // 0x08. In this layout byte 4 is 0 and the source argument is not stored.
                        if (line.Source_bit[0] >= 0)
                        {
                            temp[5] = (byte)(1 << line.Source_bit[0]);
                        }
                        else
                        {
                            temp[5] = 0;
                        }
                        // AddRange copies the six bytes into the list, so refilling temp for the
                        // next line leaves records already added unchanged.
                        binarylist.AddRange(temp);
                    }
                    else
                        switch (command.binary_mode)
                        {
                            // Both operands are written as 16-bit big-endian values, and byte 1
                            // keeps the flags and type built above.
                            case (0):
                                temp[2] = (byte)((target >> 8) & 0xFF);
                                temp[3] = (byte)(target & 0xFF);
                                temp[4] = (byte)((source >> 8) & 0xFF);
                                temp[5] = (byte)(source & 0xFF);
                                binarylist.AddRange(temp);
                                break;
                            case (1):
                                // 1つのみのタイプ(EI, DI, IRET)
                                temp[1] = 0;
                                // Byte 2 is zero and byte 3 takes only the low byte of target, so
                                // a target above 255 loses its high bits (300 is stored as 0x2C).
                                temp[2] = 0;
                                temp[3] = (byte)target;
                                temp[4] = (byte)((source >> 8) & 0xFF);
                                temp[5] = (byte)(source & 0xFF);
                                // Byte 1 was cleared, dropping flags and type; it is 1 only when
                                // the second argument was a D register and 0 otherwise.
                                if (arg_type[1] == "D")
                                {
                                    temp[1] = 1;
                                }
                                binarylist.AddRange(temp);
                                
                                break;
                            case (2):
                                // 上位バイトにタイプを入れるコマンドはそれを解除
                                temp[1] &= 0xF0;
                                // The low nibble now encodes which operand combination is used,
                                // not a register type. The checks run in priority order: SD first
                                // argument, SD second argument, any constant, a C in the first
                                // argument, then the data length.
                                if (line.Argument1.StartsWith("SD"))
                                {
                                    // With SD as the first argument, MOV gives 3, an SD second
                                    // argument gives 13, a constant source gives 11, and anything
                                    // else gives 15.
                                    if (line.Function == "MOV")
                                    {
                                        temp[1] |= 3;
                                    }
                                    else if (line.Argument2.StartsWith("SD"))
                                        temp[1] |= 13;
                                    else if (is_K[1])
                                        temp[1] |= 11;
                                    else
                                        temp[1] |= 15;
                                }
                                else if (line.Argument2.StartsWith("SD"))
                                {
                                    // When only the second argument is SD, a constant first
                                    // argument gives 10 and anything else gives 14.
                                    if (is_K[0])
                                        temp[1] |= 10;
                                    else
                                        temp[1] |= 14;
                                }
                                else if (is_K[0] || is_K[1])
                                {
                                    // A constant first argument gives 1 even when the source is
                                    // also constant; a constant source alone gives 2.
                                    if (is_K[0])
                                        temp[1] |= 1;
                                    else if (is_K[1])
                                        temp[1] |= 2;
                                }
                                else if (line.Argument1.Contains("C"))
                                {
                                    // This assigns instead of ORing, so the AND/OR flags are
                                    // dropped too. Contains matches a C anywhere in the text,
                                    // which includes the PC prefix.
                                    temp[1] = 2;
                                }
                                else
                                {
                                    // Lengths 1–4 map to (length-1)*4, that is 0, 4, 8 and 12,
                                    // which BinaryToNemonics maps back to length1 values 1–4 with
                                    // D operands. Any other length adds nothing.
                                    switch (line.Length[0])
                                    {
                                        case (1):
                                            temp[1] |= 0;
                                            break;
                                        case (2):
                                            temp[1] |= 4;
                                            break;
                                        case (3):
                                            temp[1] |= 8;
                                            break;
                                        case (4):
                                            temp[1] |= 12;
                                            break;
                                    }
                                }
                                temp[2] = (byte)((target >> 8) & 0xFF);
                                temp[3] = (byte)(target & 0xFF);
                                temp[4] = (byte)((source >> 8) & 0xFF);
                                temp[5] = (byte)(source & 0xFF);
                                binarylist.AddRange(temp);
                                break;
                            case (3):
                                // Length minus one goes into the high nibble and replaces the
                                // whole byte, flags and type included; Length 3 gives 0x20. A
                                // Length of 0 gives -1, so byte 1 keeps the flags and type built
                                // earlier.
                                int length_code = line.Length[0] - 1;
                                if (length_code >= 0)
                                    temp[1] = (byte)(length_code << 4);
                                temp[2] = (byte)((target >> 8) & 0xFF);
                                temp[3] = (byte)(target & 0xFF);
                                temp[4] = (byte)((source >> 8) & 0xFF);
                                temp[5] = (byte)(source & 0xFF);
                                binarylist.AddRange(temp);
                                break;
                            case (4):
                                // The opcode from the table is overridden by the first argument's
                                // kind: K gives 0x8A and D gives 0x89. Any other prefix keeps the
                                // table opcode.
                                if (line.Argument1.StartsWith("K"))
                                    temp[0] = 0x8A;
                                else if(line.Argument1.StartsWith("D"))
                                    temp[0] = 0x89;
                                temp[2] = (byte)((target >> 8) & 0xFF);
                                temp[3] = (byte)(target & 0xFF);
                                temp[4] = (byte)((source >> 8) & 0xFF);
                                temp[5] = (byte)(source & 0xFF);
                                // Byte 1 becomes the third argument's value: "H1F" gives 0x1F and
                                // "K200" gives 200. Replace removes every H or K, not just the
                                // leading one. A value above 255 or a non-number throws out of the
                                // method, because this step is outside the argument try blocks.
                                if (line.Argument3.StartsWith("H"))
                                    temp[1] = Convert.ToByte(line.Argument3.Replace("H", ""), 16);
                                else
                                    temp[1] =Convert.ToByte(line.Argument3.Replace("K", ""));
                                binarylist.AddRange(temp);
                                break;
                        }
                }
                else
                {
                    // Only END and END_LINE reach this branch, so anything other than END_LINE
                    // here is END.
                    if (line.Function == "END_LINE")
                    {
                        byte[] temp2 = new byte[6];
                        temp2[0] = 0xFE;
                        temp2[1] = 0x00;
                        temp2[2] = 0x00;
                        temp2[3] = 0x00;
                        temp2[4] = 0x00;
                        temp2[5] = 0x00;
                        binarylist.AddRange(temp2);
                    }
                    else
                    {
                        byte[] temp2 = new byte[6];
                        temp2[0] = 0xFF;
                        temp2[1] = 0x00;
                        temp2[2] = 0x00;
                        temp2[3] = 0x00;
                        temp2[4] = 0x00;
                        temp2[5] = 0x00;
                        binarylist.AddRange(temp2);
                    }
                }
            }
            // The method returns true on every path that completes; an exception thrown outside
            // the argument try blocks leaves the method instead of returning false.
            binary = binarylist.ToArray();
            return true;
        }


        /// <summary>
        /// 32byteのヘッダブロックを作成します
        /// </summary>
        /// <param name="ver">バージョン</param>
        /// <param name="name">プロジェクト名</param>
        /// <param name="binarybody">ヘッダブロック計算のためのブロディブロック</param>
        /// <returns>ヘッダブロック</returns>
        public static byte[] CreateHeaderBlock(int ver, string name, byte[] binarybody)
        {
            // Layout: bytes 0–1 date, 2–3 time, 4 version, 5 checksum, 6–7 record count, 8–31
            // project name.
            byte[] header = new byte[32];
            // The name field is pre-filled with ASCII spaces, so a short name is space-padded;
            // BinaryHeaderToNemonics trims them off.
            for (int i = 8; i < 32; i++)
                header[i] = 0x20;

            DateTime d = DateTime.Now;


            // The date is packed as year-2000 in bits 15–9, month in bits 8–5 and day in bits 4–0;
            // month 6 and day 9 contribute (6<<5)+9 = 201.
            short tmp = (short)(((d.Year - 2000) << 9) + (d.Month << 5) + (d.Day));
            header[0] = (byte)((tmp >> 8) & 0xFF);
            header[1] = (byte)((tmp) & 0xFF);
            // The time is packed as hour, minute and half-seconds. 13:45:30 gives
            // (13<<11)+(45<<5)+15 = 28079 = 0x6DAF. From hour 16 on the short cast turns negative,
            // but masking each byte with 0xFF still yields the same two bytes.
            tmp = (short)((d.Hour << 11) + (d.Minute << 5) + (d.Second / 2));
            header[2] = (byte)((tmp >> 8) & 0xFF);
            header[3] = (byte)((tmp) & 0xFF);

            // Only the low 8 bits of ver are stored.
            header[4] = (byte)ver;


            // The checksum is the low byte of the plain sum of all body bytes: a sum of 0x1234
            // stores 0x34. An empty body gives 0.
            ulong checksum = 0;
            foreach (byte b in binarybody)
            {
                checksum += b;
            }
            header[5] = (byte)((checksum) & 0xFF);
            // The count is of whole 6-byte records, big-endian: a 60-byte body gives 10, stored as
            // 0x00 0x0A.
            int length = binarybody.Count() / 6;
            header[6] = (byte)((length >> 8) & 0xFF);
            header[7] = (byte)((length) & 0xFF);


            System.Text.Encoding ascii = System.Text.Encoding.ASCII;
            byte[] myByteArray;
            // Encoding.ASCII replaces characters outside ASCII with '?', one byte per character.
            myByteArray = ascii.GetBytes(name);
            // Names of up to 24 bytes are copied and the rest of the field stays spaces; longer
            // names are cut to their first 24 bytes.
            if (myByteArray.Length <= 24)
            {
                for (int i = 0; i < myByteArray.Length; i++)
                {
                    header[8 + i] = myByteArray[i];
                }
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    header[8 + i] = myByteArray[i];
                }
            }

            return header;
        }


        /// <summary>
        /// ヘッダーブロックの2バイトずつをラダーテキストに変換する
        /// </summary>
        /// <param name="header">ヘッダブロック</param>
        /// <param name="createdata">プロジェクト作成時間</param>
        /// <returns>成功:プロジェクト名　失敗:空文字列</returns>
        public static string BinaryHeaderToNemonics(byte[] header, out DateTime createdata)
        {
            //日付取得
            int date = (header[0] << 8) + header[1];
            // Reverses the date packing of CreateHeaderBlock: 7 bits of year offset from 2000, 4
            // bits of month, 5 bits of day.
            int y = ((date >> 9) & 0x7F) + 2000;
            int m = (date >> 5) & 0xF;
            int d = date & 0x1F;

            // Hour comes from bits 15–11, the minute from bits 10–5, and the seconds from bits
            // 4–0 doubled, so only even seconds come back.
            int time = (header[2] << 8) + header[3];
            int h = (time >> 11) & 0x1F;
            int minute = (time >> 5) & 0x3F;
            int second = (time & 0x1F) * 2;

            // Impossible fields, such as month 0 or day 31 in a 30-day month, make the DateTime
            // constructor throw; nothing here catches that.
            createdata = new DateTime(y, m, d, h, minute, second);


            System.Text.Encoding ascii = System.Text.Encoding.ASCII;

            //プロジェクト名
            string name = ascii.GetString(header, 8, 24).Trim();

            return name;
        }


        /// <summary>
        /// バイナリデータをラダーテキストに変換します
        /// </summary>
        /// <param name="body">バイナリデータ</param>
        /// <param name="nemolist">ラダーテキスト</param>
        public static void BinaryToNemonics(byte[] body, ref List<clsNemoniccs> nemolist)
        {
            // Walks the body one 6-byte record at a time.
            for (int line = 0; line < body.Length; line += 6)
            {
                // Each record is decoded on its own. A trailing partial record throws on indexing,
                // and any record whose decoding throws is skipped without adding an entry to
                // nemolist.
                try
                {
                    byte[] bin = new byte[] { body[line], body[line + 1], body[line + 2], body[line + 3], body[line + 4], body[line + 5] };

                    // Opcodes 0xFE and 0xFF are the line and program terminators written by
                    // Convert_to_binary; everything below them is an instruction.
                    if (bin[0] < 254)
                    {
                        // Reverse lookup of the opcode: the first name that Comand enumerates with
                        // this value is used, and fun stays "" when none matches.
                        var names = clsItemList.Comand.Where(com => com.Value == bin[0]).Select(com => com.Key);
                        string fun = "";
                        foreach (var name in names)
                        {
                            fun = name;
                            break;
                        }

                        bool A_flag = false;
                        bool O_flag = false;
                        // High nibble 1 means AND and 2 means OR; any other value sets neither
                        // flag.
                        switch (bin[1] >> 4)
                        {
                            case (1):
                                A_flag = true;
                                break;
                            case (2):
                                O_flag = true;
                                break;

                        }

                        string arg1 = "";
                        string arg2 = "";
                        int operand_value = 0;

                        sbyte source_bit1 = -1;
                        sbyte source_bit2 = -1;
                        byte length1 = 0;
                        byte length2 = 0;

                        int len = -1;


                        // Opcodes 6 and 128 decode as a P label from bytes 2–3 and skip the type
                        // and command decoding; arg2 stays empty.
                        if (bin[0] == 6 || bin[0] == 128)
                        {
                            arg1 = "P" + Convert.ToString((bin[2] << 8) | bin[3]);
                        }
                        else
                        {
                            //引数取得
                            switch (bin[1] & 0xF)
                            {
                                // Reverses the low-nibble type codes 0–7 from Convert_to_binary.
                                // Codes 8 (P) and 9 (SD) have no case here, so arg1 stays "" and
                                // operand_value stays 0.
                                case (0):
                                    arg1 = "X";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (1):
                                    arg1 = "Y";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (2):
                                    arg1 = "M";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (3):
                                    arg1 = "D";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (4):
                                    arg1 = "C";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (5):
                                    arg1 = "PC";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    break;
                                case (6):
                                    arg1 = "T";
                                    // T takes its number from byte 3 alone, so byte 2 is ignored.
                                    operand_value = bin[3];
                                    break;
                                case (7):
                                    arg1 = "K";
                                    operand_value = (bin[2] << 8) | bin[3];
                                    // Undoes the encoder's offset: a stored 95 with min_K -100
                                    // reads back as K-5.
                                    if (clsItemList.commandlist.ContainsKey(fun))
                                        operand_value += clsItemList.commandlist[fun].arg1.min_K;
                                    break;
                            }



                            // A function found in commandlist selects its binary_mode layout;
                            // otherwise the plain bit-contact layout is used.
                            ld_command command = null;
                            if (clsItemList.commandlist.ContainsKey(fun))
                                command = clsItemList.commandlist[fun];

                            if (command == null)
                            {
                                // Byte 4 is read as the first argument's length and byte 5 as a
                                // one-hot bit mask.
                                arg1 += operand_value.ToString();
                                length1 = bin[4];
                                // source_bit1 is the index of the highest set bit of byte 5, so the
                                // one-hot 0x08 gives 3. A zero byte means no bit and also clears
                                // length1.
                                if (bin[5] == 0)
                                {
                                    source_bit1 = -1;
                                    length1 = 0;
                                }
                                else
                                    for (int i = 0; i <= 7; i++)
                                        if (bin[5] >> i == 0x01)
                                        {
                                            source_bit1 = (sbyte)i;
                                            break;
                                        }

                            }
                            else
                            {
                                // For commands whose mode is true, the flags read from the high
                                // nibble are discarded.
                                if (command.mode == true)
                                {
                                    A_flag = false;
                                    O_flag = false;
                                }
                                //リード条件
                                switch (command.binary_mode)
                                {
                                    // Same reading as the plain layout above.
                                    case (0):
                                        arg1 += operand_value.ToString();
                                        length1 = bin[4];
                                        if (bin[5] == 0)
                                        {
                                            source_bit1 = -1;
                                            length1 = 0;
                                        }
                                        else
                                            for (int i = 0; i <= 7; i++)
                                                if (bin[5] >> i == 0x01)
                                                {
                                                    source_bit1 = (sbyte)i;
                                                    break;
                                                }
                                        break;
                                    case (1):
                                        // TON, CTU and PCT get the prefixes T, C and PC. Other
                                        // functions keep the letter chosen from the low nibble,
                                        // with operand_value discarded in favour of byte 3. The
                                        // second argument is written as K with no min_K added
                                        // back.
                                        if (fun == "TON")
                                            arg1 = "T";
                                        else if (fun == "CTU")
                                            arg1 = "C";
                                        else if (fun == "PCT")
                                            arg1 = "PC";


                                        arg1 += bin[3].ToString();
                                        arg2 = "K" + ((bin[4] << 8) | bin[5]).ToString();
                                        source_bit1 = -1;
                                        source_bit2 = -1;
                                        length1 = 0;
                                        length2 = 0;
                                        break;
                                    case (2):
                                        // Reads the operand-combination nibble written by mode 2
                                        // encoding. For example, byte 1 = 0x04 with bytes 00 0A 00
                                        // 14 gives D10, D20 and length1 2.
                                        switch (bin[1] & 0xF)
                                        {
                                            case (0):
                                                length1 = 1;
                                                arg1 = "D";
                                                arg2 = "D";
                                                break;
                                            case (1):
                                                length1 = 1;
                                                arg1 = "K";
                                                arg2 = "D";
                                                break;
                                            case (2):
                                                length1 = 1;
                                                arg1 = "D";
                                                arg2 = "K";
                                                break;
                                            case (3):
                                                break;
                                            case (4):
                                                length1 = 2;
                                                arg1 = "D";
                                                arg2 = "D";
                                                break;
                                            case (5):
                                                break;
                                            case (6):
                                                break;
                                            case (7):
                                                break;
                                            case (8):
                                                length1 = 3;
                                                arg1 = "D";
                                                arg2 = "D";
                                                break;
                                            case (9):
                                                break;
                                            case (10):
                                                break;
                                            case (11):
                                                break;
                                            case (12):
                                                length1 = 4;
                                                arg1 = "D";
                                                arg2 = "D";
                                                break;
                                            case (13):
                                                break;
                                            case (14):
                                                break;
                                            case (15):
                                                break;
                                        }
                                        // Both numbers are raw 16-bit values with no min_K added
                                        // back. For unlisted codes, arg1 keeps the letter the type
                                        // switch chose from the same nibble (3 gives D, 5 gives
                                        // PC, 9 and above give none), and arg2 has no letter.
                                        arg1 += ((bin[2] << 8) | bin[3]).ToString();
                                        arg2 += ((bin[4] << 8) | bin[5]).ToString();
                                        source_bit1 = -1;
                                        source_bit2 = -1;
                                        break;
                                    case (3):
                                        // Each argument is shown only if the command enables it; a
                                        // disabled argument becomes empty.
                                        if (command.arg1_enable)
                                        {
                                            arg1 += operand_value.ToString();
                                        }
                                        else
                                        {
                                            arg1 = "";
                                        }
                                        if (command.arg2_enable)
                                        {
                                            // The second constant is rebuilt from bytes 4–5 plus
                                            // arg2.min_K, reversing the encoder's offset.
                                            arg2 = "K" + (((bin[4] << 8) | bin[5]) + command.arg2.min_K);
                                        }
                                        else
                                        {
                                            arg2 = "";
                                        }
                                        source_bit1 = -1;
                                        source_bit2 = -1;
                                        length1 = 0;
                                        length2 = 0;
                                        // len is the high nibble of byte 1, which mode 3 encoding
                                        // fills with length minus one; 0x20 gives 2.
                                        len = ((bin[1] >> 4) & 0xF);
                                        break;
                                }
                            }


                           

                        }
                        // Length and Source_bit hold the first-argument values decoded above, with
                        // the second left at 0 and -1. Out_flag is looked up from the opcode byte.
                        nemolist.Add(new clsNemoniccs(A_flag, O_flag, fun, arg1, arg2, len) { Length = new byte[2] { length1, length2 }, Source_bit = new int[2] { source_bit1, source_bit2 }, Out_flag = clsItemList.Check_Function_Out(bin[0]) });
                    }
                    else if (bin[0] == 0xFE)
                    {
                        // Restores the line terminator that Convert_to_binary writes as 0xFE.
                        nemolist.Add(new clsNemoniccs("END_LINE"));
                    }
                    else if (bin[0] == 0xFF)
                    {
                        // Restores the program end marker written as 0xFF.
                        nemolist.Add(new clsNemoniccs("END"));
                    }
                }
                catch
                {
                }
            }
        }
    }
}
