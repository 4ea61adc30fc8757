/*
 * Holds one snapshot of monitored device values in fixed-size public arrays. X, Y, M, S and the
 * timer and counter enables are bits, D and SD are bytes, and counter values are ints.
 */
using System.Windows.Forms;
using System.Net.Sockets;

namespace LDProgrammer
{
    public class MonitorData
    {
        public bool[] X_data = new bool[500];
        public bool[] Y_data = new bool[500];
        public bool[] M_data = new bool[1000];
        public byte[] D_data = new byte[1000];
        public bool[] Timer_EN = new bool[64];
        public bool[] Timer_Q = new bool[64];
        public int[] Count_data = new int[64];
        public bool[] Count_EN = new bool[64];
        public int[] PCount_data = new int[16];
        public bool[] PCount_EN = new bool[16];
        public bool[] S_Data = new bool[32];
        public byte[] SD_Data = new byte[100];

    }

}
