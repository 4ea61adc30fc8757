/*
 * Holds static message strings for the user-interface text.
 */
using System;

namespace LDProgrammer
{
    static class clsMessageText
    {
        private static readonly String New_Project = "新規プロジェクトの作成を行います。";
        public static readonly String 未選択エラー = "IPアドレスを選択して下さい";
    }
}
