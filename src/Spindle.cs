namespace LDProgrammer
{
    /// <summary>
    /// ノードのパラメータ値。Each member's value is the byte written to the node.
    /// </summary>
    public static class Spindle
    {
        public enum SetHost { auto, host }
        public enum LED_State { dark, light }
        public enum SPMotorType { NA, FE, FS, FP, FH, KT, Other }
        public enum Motor_port_type { port, motor }
        public enum SPMDirection { CW, CCW }
        public enum BrakeType { Dynamic, Servo, Coast }
        public enum EMBrakeType { Normal, Disengage }
        public enum ReductionGearRatio { NA, one, two, three }
    }

    /// <summary>
    /// 空きブロックの判定。A cell that holds nothing (Non) or only a line (ST).
    /// </summary>
    static class CBlockMode
    {
        public const clsItemList.Func add = clsItemList.Func.Non;
        public const clsItemList.Func ln = clsItemList.Func.ST;
    }
}
