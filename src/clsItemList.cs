/*
 * Static lookup tables for an instruction editor. They hold display strings with numeric codes for
 * each setting kind in Type, drop-down item lists, and a command table that maps instruction
 * mnemonics to byte codes. clsItem_Init must run once before any table is read; it fills the two
 * lists and then calls Command_Init, which fills Comand and commandlist. Get_Command_Mode and
 * Check_Function_Out classify a mnemonic by looking up its byte code in Comand. ld_command and
 * argument describe each function-block entry and the value rules for its arguments.
 */
using LDProgrammer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// Every member is static, so all callers share one set of tables, and nothing here clears or
    /// rebuilds them.
    /// </summary>
    public class clsItemList
    {
       /// <summary>
       /// Instruction kinds returned by Get_Command_Mode. Null and NONE share Non's value and ORF
       /// shares LDI's, so a comparison or switch on Func cannot tell ORF from LDI, and ToString on
       /// that value may give either name.
       /// </summary>
       public enum Func
        {
            Non,
            ST,
            LD,
            LDI,
            OUT,
            FB,
            END,
            LBL,
            JMP,
            SET,
            RST,
            LDP,
            LDF,
            INV,
            MEP,
            INC,
            DEC,
            Null = Non,
            NONE = Non,
            ORF = LDI
        }

        /// <summary>
        /// Selects the table that Get_Parameter_List and Get_select_item return; textbox and
        /// checkbox have no case in either method, so both return empty collections for them.
        /// </summary>
        public enum Type
        {
            textbox,
            checkbox,
            auto_host,
            dark_light,
            MotorType,
            Direction,
            Brake,
            EMBrake,
            Gear,
            Timer,
            MotorLockTime,
            CurrentLimit,
            PCBRelease,
            PCBDetection,
            Enable_Disable,
            ServoCurrentLimit,
            Motor_port_type
        }

        /// <summary>
        /// clsItem_Init fills this with 52 strings, "0.0" to "25.5" in 0.5 steps.
        /// Get_select_item(Type.Timer) hands out this same list instance, not a copy, so a change
        /// made by one caller is seen by every later caller.
        /// </summary>
        private static List<string> timer_list=new List<string>();
        private static List<string> PCBDetection = new List<string>(); 
        /// <summary>
        /// Maps every mnemonic, including the empty string and every commandlist key, to its byte
        /// code. Check_Function_Out treats codes of 0x80 and above as outputs. Add rejects a
        /// repeated key, which makes Command_Init a once-only call.
        /// </summary>
        public static SortedDictionary<string, byte> Comand = new SortedDictionary<string, byte>();
        /// <summary>
        /// Function-block definitions keyed by display name such as "GT (&gt;)"; Command_Init also
        /// copies each Com_No into Comand under the same name, so Get_Command_Mode and
        /// Check_Function_Out accept these names too.
        /// </summary>
        public static SortedDictionary<string, ld_command> commandlist = new SortedDictionary<string, ld_command>();

        
        /// <summary>
        /// Must run exactly once before any lookup: a second call would append another 52 timer
        /// strings and make Command_Init throw on Comand's duplicate keys. The loop adds 0.5, which
        /// a double holds exactly, so 51 steps land exactly on 25.5 and the &lt;= bound includes
        /// it.
        /// </summary>
        public static void clsItem_Init()
        {
            for (double i = 0.0;i <= 25.5 ;i += 0.5)
            {
                timer_list.Add(i.ToString("0.0"));
            }


            PCBDetection.Add("0");
            PCBDetection.Add("10");
            PCBDetection.Add("20");
            PCBDetection.Add("25");
            PCBDetection.Add("30");
            PCBDetection.Add("40");
            PCBDetection.Add("45");
            PCBDetection.Add("50");
            PCBDetection.Add("55");
            PCBDetection.Add("60");
            PCBDetection.Add("65");
            PCBDetection.Add("70");
            PCBDetection.Add("75");
            PCBDetection.Add("80");
            PCBDetection.Add("85");
            PCBDetection.Add("90");

            Command_Init();

        }
        /// <summary>
        /// Builds a new display-string-to-code dictionary on every call, so callers may change it
        /// freely. Enum-backed kinds cast the Spindle member to byte, which then widens to int.
        /// Kinds without a case get an empty dictionary. Keys must be distinct within a case
        /// because Dictionary.Add throws on a repeat.
        /// </summary>
        public static Dictionary<string, int> Get_Parameter_List(Type type)
        {

            Dictionary<string, int> temp = new Dictionary<string, int>();

            switch (type)
            {

                case Type.auto_host:
                    temp.Add("auto", (byte)Spindle.SetHost.auto);
                    temp.Add("host", (byte)Spindle.SetHost.host);
                    break;
                case Type.dark_light:
                    temp.Add("dark", (byte)Spindle.LED_State.dark);
                    temp.Add("light", (byte)Spindle.LED_State.light);
                    break;
                case Type.MotorType:
                    temp.Add("NA", (byte)Spindle.SPMotorType.NA);
                    temp.Add("FE", (byte)Spindle.SPMotorType.FE);
                    temp.Add("FS", (byte)Spindle.SPMotorType.FS);
                    temp.Add("FP", (byte)Spindle.SPMotorType.FP);
                    temp.Add("FH", (byte)Spindle.SPMotorType.FH);
                    temp.Add("KT", (byte)Spindle.SPMotorType.KT);
                    temp.Add("Other", (byte)Spindle.SPMotorType.Other);
                    break;
                case Type.Motor_port_type:
                    temp.Add("Motor", (byte)Spindle.Motor_port_type.port);    //portに表記間違えあり、revで反転
                    temp.Add("Port(Nch)", (byte)Spindle.Motor_port_type.motor);
                    break;
                case Type.Direction:
                    temp.Add("CW", (byte)Spindle.SPMDirection.CW);
                    temp.Add("CCW", (byte)Spindle.SPMDirection.CCW);

                    break;
                case Type.Brake:
                    temp.Add("Dynamic", (byte)Spindle.BrakeType.Dynamic);
                    temp.Add("Servo", (byte)Spindle.BrakeType.Servo);
                    temp.Add("Coast", (byte)Spindle.BrakeType.Coast);
                    break;
                case Type.EMBrake:
                    temp.Add("Normal", (byte)Spindle.EMBrakeType.Normal);
                    temp.Add("Disengage", (byte)Spindle.EMBrakeType.Disengage);
                    break;
                case Type.Gear:
                    temp.Add("1-stage(7.5)", (byte)Spindle.ReductionGearRatio.NA);
                    temp.Add("1-stage", (byte)Spindle.ReductionGearRatio.one);
                    temp.Add("2-stage", (byte)Spindle.ReductionGearRatio.two);
                    temp.Add("3-stage", (byte)Spindle.ReductionGearRatio.three);
                    break;
                case Type.MotorLockTime:
                    // Codes run from 0 to 7 in 0.5 s steps, so code = seconds × 2 − 1; "2.0sec"
                    // gives 2.0 × 2 − 1 = 3.
                    temp.Add("0.5sec", 0);
                    temp.Add("1.0sec", 1);
                    temp.Add("1.5sec", 2);
                    temp.Add("2.0sec", 3);
                    temp.Add("2.5sec", 4);
                    temp.Add("3.0sec", 5);
                    temp.Add("3.5sec", 6);
                    temp.Add("4.0sec", 7);
                    break;
                case Type.ServoCurrentLimit:
                    // The code counts tenths of an amp: "0.3A" gives 3 and "1.0A" gives 10.
                    temp.Add("0.1A", 1);
                    temp.Add("0.2A", 2);
                    temp.Add("0.3A", 3);
                    temp.Add("0.4A", 4);
                    temp.Add("0.5A", 5);
                    temp.Add("0.6A", 6);
                    temp.Add("0.7A", 7);
                    temp.Add("0.8A", 8);
                    temp.Add("0.9A", 9);
                    temp.Add("1.0A", 10);
                    break;
                case Type.CurrentLimit:
                    // The code counts quarter-amps, code = amps × 4: "0.50A" gives 2, "1.25A"
                    // gives 5 and "7.00A" gives 28.
                    temp.Add("0.50A", 2);
                    temp.Add("0.75A", 3);
                    temp.Add("1.00A", 4);
                    temp.Add("1.25A", 5);
                    temp.Add("1.50A", 6);
                    temp.Add("1.75A", 7);
                    temp.Add("2.00A", 8);
                    temp.Add("2.25A", 9);
                    temp.Add("2.50A", 10);
                    temp.Add("2.75A", 11);
                    temp.Add("3.00A", 12);
                    temp.Add("3.25A", 13);
                    temp.Add("3.50A", 14);
                    temp.Add("3.75A", 15);
                    temp.Add("4.00A", 16);
                    temp.Add("4.25A", 17);
                    temp.Add("4.50A", 18);
                    temp.Add("4.75A", 19);
                    temp.Add("5.00A", 20);
                    temp.Add("5.25A", 21);
                    temp.Add("5.50A", 22);
                    temp.Add("5.75A", 23);
                    temp.Add("6.00A", 24);
                    temp.Add("6.25A", 25);
                    temp.Add("6.50A", 26);
                    temp.Add("6.75A", 27);
                    temp.Add("7.00A", 28);
                    break;
                case Type.PCBDetection:
                    // The code counts 5-unit steps from 45: "70" gives (70 − 45) / 5 = 5 and "110"
                    // gives 13.
                    temp.Add("45", 0);
                    temp.Add("50", 1);
                    temp.Add("55", 2);
                    temp.Add("60", 3);
                    temp.Add("65", 4);
                    temp.Add("70", 5);
                    temp.Add("75", 6);
                    temp.Add("80", 7);
                    temp.Add("85", 8);
                    temp.Add("90", 9);
                    temp.Add("95", 10);
                    temp.Add("100", 11);
                    temp.Add("105", 12);
                    temp.Add("110", 13);
                    break;
                case Type.PCBRelease:
                    // Same stepping as PCBDetection but starting from 40: "40" gives 0 and "105"
                    // gives (105 − 40) / 5 = 13.
                    temp.Add("40", 0);
                    temp.Add("45", 1);
                    temp.Add("50", 2);
                    temp.Add("55", 3);
                    temp.Add("60", 4);
                    temp.Add("65", 5);
                    temp.Add("70", 6);
                    temp.Add("75", 7);
                    temp.Add("80", 8);
                    temp.Add("85", 9);
                    temp.Add("90", 10);
                    temp.Add("95", 11);
                    temp.Add("100", 12);
                    temp.Add("105", 13);
                    break;
                case Type.Timer:
                    // Builds 26 entries for i = 0 to 25. The key is i × 0.1 formatted to one
                    // decimal and the value is i × 10, so i = 7 gives "0.7" → 70 and i = 25 gives
                    // "2.5" → 250. The "0.0" format rounds away floating error such as
                    // 0.30000000000000004 for i = 3, so the keys stay distinct.
                    for (int i = 0; i <=25 ; i++)
                    {
                        temp.Add((i * 0.1).ToString("0.0"), (i * 10));
                    }
                    break;
                case Type.Enable_Disable:
                    temp.Add("Disable", 0);
                    temp.Add("Enable", 1);
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Returns the plain item strings for a drop-down. Every kind except Timer gets a new list
        /// on each call. Timer returns the shared timer_list, which is empty until clsItem_Init has
        /// run. textbox, checkbox, Enable_Disable, ServoCurrentLimit and Motor_port_type have no
        /// case and yield an empty list.
        /// </summary>
        public static List<string> Get_select_item(Type type)
        {
            List<string> temp = new List<string>();

            switch(type)
            {

                case Type.auto_host:
                    temp.Add("auto");
                    temp.Add("host");
                    break;
                case Type.dark_light:
                    temp.Add("dark");
                    temp.Add("light");
                    break;
                case Type.MotorType:
                    temp.Add("NA");
                    temp.Add("FE");
                    temp.Add("FS");
                    temp.Add("FP");
                    temp.Add("FH");
                    temp.Add("Other");
                    break;

                case Type.Direction:
                    temp.Add("CW");
                    temp.Add("CCW");
                    break;
                case Type.Brake:
                    temp.Add("Coast");
                    temp.Add("Dynamic");
                    temp.Add("Servo");
                    break;
                case Type.EMBrake:
                    temp.Add("Normal");
                    temp.Add("Disengage");
                    break;
                case Type.Gear:
                    temp.Add("1-stage(7.5)");
                    temp.Add("1-stage");
                    temp.Add("2-stage");
                    temp.Add("3-stage");
                    break;
                case Type.Timer:
                    return timer_list;
                case Type.MotorLockTime:
                    temp.Add("1");
                    temp.Add("2");
                    temp.Add("3");
                    temp.Add("4");
                    break;
                case Type.CurrentLimit:
                    temp.Add("1.0A");
                    temp.Add("2.0A");
                    temp.Add("3.0A");
                    temp.Add("4.0A");
                    break;
                case Type.PCBDetection:
                    temp.Add("0");
                    temp.Add("10");
                    temp.Add("20");
                    temp.Add("25");
                    temp.Add("30");
                    temp.Add("40");
                    temp.Add("45");
                    temp.Add("50");
                    temp.Add("55");
                    temp.Add("60");
                    temp.Add("65");
                    temp.Add("70");
                    temp.Add("75");
                    temp.Add("80");
                    temp.Add("85");
                    temp.Add("90");
                    break;
                case Type.PCBRelease:
                    temp.Add("0");
                    temp.Add("10");
                    temp.Add("20");
                    temp.Add("25");
                    temp.Add("30");
                    temp.Add("40");
                    temp.Add("45");
                    temp.Add("50");
                    temp.Add("55");
                    temp.Add("60");
                    temp.Add("65");
                    temp.Add("70");
                    temp.Add("75");
                    temp.Add("80");
                    temp.Add("85");
                    temp.Add("90");
                    break;
            }

            return temp;
        }



        
        /// <summary>
        /// Fills Comand with fixed mnemonics in three code groups (0x01–0x07, 0x20–0x24 and 0x80
        /// upward), fills commandlist with function-block definitions, and then merges the
        /// function-block codes into Comand.
        /// </summary>
        private static void Command_Init()
        {
            Comand.Add("LD", 0x01);
            Comand.Add("LDI", 0x02);
            Comand.Add("LDP", 0x03);
            Comand.Add("LDF", 0x04);
            Comand.Add("INV", 0x05);
            Comand.Add("LBL", 0x06);
            Comand.Add("MEP", 0x07);

            Comand.Add("MPS", 0x20);
            Comand.Add("MRD", 0x21);
            Comand.Add("MPP", 0x22);
            Comand.Add("ANB", 0x23);
            Comand.Add("ORB", 0x24);

            // The empty string is a real key, so Get_Command_Mode("") returns Func.Non instead of
            // throwing.
            Comand.Add("", 0x00);

            Comand.Add("OUT", 0x81);
            Comand.Add("JMP", 0x80);
            Comand.Add("RST", 0x83);
            Comand.Add("SET", 0x87);
            Comand.Add("INC", 0x90);
            Comand.Add("DEC", 0x91);

            // Both arguments of every comparison set max_K to 255 and keep the default min_K of 0,
            // so a constant must fall in 0–255. Their codes 0x30–0x35 are below 0x80, so
            // Check_Function_Out reports them as non-output.
            commandlist.Add("EQ (=)", new ld_command(0x30, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));
            commandlist.Add("GT (>)", new ld_command(0x31, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));
            commandlist.Add("GE (>=)", new ld_command(0x32, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));
            commandlist.Add("LT (<)", new ld_command(0x33, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));
            commandlist.Add("LE (<=)", new ld_command(0x34, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));
            commandlist.Add("NE (!=)", new ld_command(0x35, false, new argument() { D = true, K = true, max_K = 255 }, new argument() { D = true, K = true, max_K = 255 }, true, 2));

            // Every code from here on is 0x80 or higher, so Check_Function_Out treats all of these
            // entries as outputs. TON, PCT, TOF and TP leave the second argument's max_K at
            // argument's default of 65535.
            commandlist.Add("TON", new ld_command(0xa0, true, new argument() { T = true }, new argument() { K = true }, false, 1));
            commandlist.Add("CTU", new ld_command(0xa1, true, new argument() { C = true }, new argument() { K = true, max_K = 255, D = true }, false, 1));
            commandlist.Add("PCT", new ld_command(0xa2, true, new argument() { PC = true }, new argument() { K = true }, false, 1));
            commandlist.Add("TOF", new ld_command(0x8c, true, new argument() { T = true }, new argument() { K = true }, false, 1));
            commandlist.Add("TP", new ld_command(0x8d, true, new argument() { T = true }, new argument() { K = true }, false, 1));
            commandlist.Add("CTD", new ld_command(0x8b, true, new argument() { C = true }, new argument() { K = true, max_K = 255, D = true }, false, 1));
            // MRA, MRI and MRIC bound the second argument to the signed 16-bit range −32768 to
            // 32767.
            commandlist.Add("MRA", new ld_command(0xb2, true, new argument() { M = true }, new argument() { K = true, min_K = -32768, max_K = 32767 }, true, 3));
            commandlist.Add("MRI", new ld_command(0xb3, true, new argument() { M = true }, new argument() { K = true, min_K = -32768, max_K = 32767 }, true, 3));
            // RZP uses the no-argument constructor, so arg1_enable and arg2_enable are false and
            // arg1 to arg3 stay default argument objects with every flag false.
            commandlist.Add("RZP", new ld_command(0xb4, true, true, 3));
            commandlist.Add("MRIC", new ld_command(0xb5, true, new argument() { M = true }, new argument() { K = true, min_K = -32768, max_K = 32767 }, true, 3));
            commandlist.Add("MOV", new ld_command(0x82, true, new argument() { D = true, K = true, C = true, max_K = 255 }, new argument() { D = true, }, true, 2));
            commandlist.Add("ZRST", new ld_command(0x88, true, new argument() { D = true, M = true }, new argument() { K = true, max_K = 255, min_K = 1 }, false, 0));
            // FMOV is the only entry that uses the three-argument constructor.
            commandlist.Add("FMOV", new ld_command(0x89, true, new argument() { D = true, K = true, max_K = 255, min_K = 0 }, new argument() { D = true }, new argument() { K = true, max_K = 255, min_K = 1 }, 4));

            // None of the function-block names matches a fixed mnemonic added above, so these Add
            // calls do not collide.
            foreach(var item in commandlist)
            {
                Comand.Add(item.Key, item.Value.Com_No);
            }
        }
            
        /// <summary>
        /// Looks the mnemonic up in Comand and switches on its byte code. The indexer throws
        /// KeyNotFoundException for an unknown name and ArgumentNullException for null, so callers
        /// must pass a known mnemonic. Every code without its own case falls to default and returns
        /// Func.FB; this includes MPS to ORB (0x20–0x24), the comparisons and every other
        /// commandlist entry. For example, "TON" gives 0xa0, which gives FB.
        /// </summary>
        public static Func Get_Command_Mode(string strcom)
        {
            Func temp = Func.Non;

            switch (Comand[strcom])
            {
                case 0x00:
                    temp = Func.Non;
                    break;
                case 0x01:                              //LD
                    temp = Func.LD;
                    break;
                case 0x02:                              //LDI
                    temp = Func.LDI;
                    break;
                case 0x03:                              //LDP
                    temp = Func.LDP;
                    break;
                case 0x04:
                    temp = Func.LDF;                    //LDF
                    break;
                case 0x07:                              //MEP
                    temp = Func.MEP;
                    break;
                case 0x05:                              //INV
                    temp = Func.INV;
                    break;
                case 0x06:                              //LBL
                    temp = Func.LBL;
                    break;

                case 0x81:                              //OUT
                    temp = Func.OUT;
                    break;
                case 0x80:                              //JMP
                    temp = Func.JMP;
                    break;
                case 0x83:                              //RST
                    temp = Func.RST;
                    break;
                case 0x87:                              //SET
                    temp = Func.SET;
                    break;

                case 0x90:                              //INC
                    temp = Func.INC;
                    break;
                case 0x91:                              //DEC
                    temp = Func.DEC;
                    break;



                default:
                    temp = Func.FB;
                    break;
            }


            return temp;
        }

        /// <summary>
        /// Unlike Get_Command_Mode, this returns false for null or an unknown name instead of
        /// throwing. Otherwise it passes the name's byte code to the byte overload: "SET" gives
        /// 0x87, which is true, and "LD" gives 0x01, which is false.
        /// </summary>
        public static bool Check_Function_Out(string ComNo)
        {
            if (ComNo == null)
                return false;

            if (!Comand.ContainsKey(ComNo))
                return false;

            return Check_Function_Out(Comand[ComNo]);
        }
        /// <summary>
        /// A code is an output exactly when it is 0x80 or higher: 0x80 ("JMP") gives true and 0x35
        /// ("NE (!=)") gives false.
        /// </summary>
        public static bool Check_Function_Out(byte ComNo)
        {
            if (ComNo >= 0x80)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }

    /// <summary>
    /// Describes one function-block instruction: its byte code, which argument slots are in use,
    /// and the value rules for each slot. One of four constructors, chosen by argument count, sets
    /// the readonly fields. arg1 to arg3 start as fresh argument objects, so a slot a constructor
    /// does not fill is still non-null after construction, with every flag false.
    /// </summary>
    public class ld_command
    {

        public readonly byte Com_No;
        public readonly bool mode;                          //true = bit command   false = word command
        public readonly bool arg1_enable;
        public readonly bool arg2_enable;
        public readonly bool arg3_enable;
        public readonly bool axis_set;                      //positioning module AX/AY/AZ command
        public readonly byte binary_mode;
        public argument arg1 = new argument();              //引数1
        public argument arg2 = new argument();              //引数2
        public argument arg3 = new argument();              //引数3

        public string cmd_comment = "";


        //2引数
        public ld_command(byte _com_no, bool _mode, argument _arg1, argument _arg2, bool _axis_set, byte _binary_mode)
        {
            this.Com_No = _com_no;
            this.mode = _mode;
            // Both slots are enabled here; arg3_enable is not assigned, so it stays false and arg3
            // keeps its default object.
            arg1_enable = true;
            this.arg1 = _arg1;
            arg2_enable = true;
            this.arg2 = _arg2;
            this.axis_set = _axis_set;
            this.binary_mode = _binary_mode;
        }

        //1引数
        public ld_command(byte _com_no, bool _mode, argument _arg1, bool _axis_set, byte _binary_mode)
        {
            this.Com_No = _com_no;
            this.mode = _mode;
            this.arg1_enable = true;
            this.arg1 = _arg1;
            // arg2 keeps its default argument object even though arg2_enable is false.
            this.arg2_enable = false;
            this.axis_set = _axis_set;
            this.binary_mode = _binary_mode;
        }
        //引数なし
        public ld_command(byte _com_no, bool _mode, bool _axis_set, byte _binary_mode)
        {
            this.Com_No = _com_no;
            this.mode = _mode;
            // No slot is filled, so all three argument fields keep their default objects.
            this.arg1_enable = false;
            this.arg2_enable = false;
            this.axis_set = _axis_set;
            this.binary_mode = _binary_mode;
        }
        //3引数
        public ld_command(byte _com_no, bool _mode, argument _arg1, argument _arg2, argument _arg3, byte _binary_mode)
        {
            // axis_set is not assigned in this overload, so it keeps the readonly default of
            // false.
            this.Com_No = _com_no;
            this.mode = _mode;
            this.arg1_enable = true;
            this.arg1 = _arg1;
            this.arg2_enable = true;
            this.arg2 = _arg2;
            this.arg3_enable = true;
            this.arg3 = _arg3;
            this.binary_mode = _binary_mode;
        }

    }

    /// <summary>
    /// Value rules for one argument slot. The boolean flags mark which operand kinds the slot
    /// accepts, and min_K with max_K bound a constant entered in it. Command_Init sets them through
    /// object initializers.
    /// </summary>
    public class argument
    {
        public bool X, Y, M, D, C,PC, T, K, SM, SD, S;
        public int min_K;
        /// <summary>
        /// (128 × 2) × 256 − 1 = 65535. min_K defaults to 0, so an argument that sets neither bound
        /// allows 0–65535.
        /// </summary>
        public int max_K = (128*2)*256-1;
        public bool D_source = false;
        public bool D_length = false;

        public argument()
        {


        }
        /// <summary>
        /// Replaces both bounds together, as an alternative to the object initializers that
        /// Command_Init uses.
        /// </summary>
        public void Value_Set(int _min, int _max)
        {
            this.min_K = _min;
            this.max_K = _max;
        }
  




    }

}
