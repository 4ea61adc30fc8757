/*
 * Holds one program's saved data: its name, author and date fields, compile status, comment text
 * arrays, and a list of lien_parmeter rows that each carry ten block_parm cells. Clone makes a
 * deep copy by serializing the object to memory with BinaryFormatter and reading it back, so every
 * type reached through a serialized field must be marked [Serializable].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace LDProgrammer
{
    [Serializable()]
    public class clsLDData
    {
        /// <summary>
        /// Not serialized, so the form link is neither saved nor carried into a Clone.
        /// </summary>
        [NonSerialized()] public frmLD frmld;

        /// <summary>
        /// Not serialized either; BinaryFormatter does not run field initializers on deserialize,
        /// so a clone's Logic is null rather than an empty list.
        /// </summary>
        [NonSerialized()]
        public List<clsLine> Logic = new List<clsLine>();
        public string Name = "";

        public string writer_name = "";
        public DateTime created_date;
        public DateTime build_date;
        public int logic_size;

        public bool compile_end_flag;
        public string compile_date_time = "";
        public byte sum_data;

        /// <summary>
        /// Every element starts null until a comment is stored at that index.
        /// </summary>
        public string[] Comment_X = new string[296];
        public string[] Comment_Y = new string[256];
        public string[] Comment_D = new string[800];
        public string[] Comment_M = new string[600];
        public string[] Comment_T = new string[64];
        public string[] Comment_C = new string[64];
        public string[] Comment_PC = new string[16];
        public string[] Comment_S = new string[32];
        public string[] Comment_SD = new string[100];

        /// <summary>
        /// Only the first two entries start as empty strings; the other nine are null.
        /// </summary>
        public string[] PG_Comment = new string[11]{"","",null,null,null,null,null,null,null,null,null};

        public List<lien_parmeter> Logic_param = new List<lien_parmeter>();
        /// <summary>
        /// Only Name is set here; the other fields keep their initializer values.
        /// </summary>
        public clsLDData(String Name)
        {
            this.Name = Name;
        }

        /// <summary>
        /// clsLDのプロパティを複製して返すメソッド
        /// </summary>
        public clsLDData Clone()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                BinaryFormatter b = new BinaryFormatter();

                // 現在のインスタンスをシリアライズ
                b.Serialize(ms, this);
                // Rewinds to the start so Deserialize reads the bytes just written instead of
                // starting at the end of the stream.
                ms.Position = 0;

                // シリアライズされたバイト配列のデシリアライズして返す
                return (clsLDData)b.Deserialize(ms);
            }
        }
    }

    [Serializable]
    public class lien_parmeter
    {
        /// <summary>
        /// The constructor fills all ten slots, so clsLine can bind a CBlock by ref to any of them.
        /// </summary>
        public block_parm[] lien_parm = new block_parm[10];
        public string comment = "";
        public string No = "";

        public lien_parmeter()
        {
            for (int i = 0; i <= 9; i++)
            {
                lien_parm[i] = new block_parm();
            }
        }
    }
    [Serializable]
    public class block_parm
    {
        public string label = "";
        /// <summary>
        /// -1 marks an unset source; menu_Click uses source as a force mode only when it is above
        /// 0.
        /// </summary>
        public int source = -1;
        public string label2 = "";
        public int source2 = -1;
        /// <summary>
        /// Lets deserialization succeed when the stream has no label3; in that case it stays null.
        /// </summary>
        [OptionalField]
        public string label3 = "";
        public int sub_cmd = -1;
        public string command_No = "";

        public byte length;
        public byte length2;
        public clsItemList.Func mode;
        public bool Up_flag;
        public bool Down_flag;
    }
}
