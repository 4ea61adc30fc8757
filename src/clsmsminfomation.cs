namespace LDProgrammer
{
    /// <summary>
    /// メカニカルテスト1行分 (frmMechanicalTest): the row, the node and the result of each motor.
    /// </summary>
    public class clsmsminfomation
    {
        /// <summary>
        /// 診断結果。Normal..NA_with_Error are the grades of a reading (0 正常, 1 固着・故障,
        /// 2 劣化, 3 不明); the rest are the states of the run.
        /// </summary>
        public enum Result
        {
            Normal = 0,
            Failed = 1,
            Warning = 2,
            NA_with_Error = 3,
            Standby,
            Not_Supported,
            N_A,
            Monitoring,
            Canceled,
            Disconnected,
        }

        public int Index { get; private set; }
        public string IPAddress { get; private set; }
        public Result Result_A { get; set; }
        public Result Result_B { get; set; }

        /// <summary>
        /// 5つの測定値。null until the motor's reply arrives.
        /// </summary>
        public byte[] Result_Data_MA { get; set; }
        public byte[] Result_Data_MB { get; set; }

        public clsmsminfomation(int index, string ip)
        {
            Index = index;
            IPAddress = ip;
        }
    }
}
