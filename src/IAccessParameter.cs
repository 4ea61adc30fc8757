/*
 * Contract for row controls: show a value that was read, and write the edited value into a keyed
 * parameter dictionary.
 */
using System.Collections.Generic;

namespace LDProgrammer
{
    internal interface IAccessParameter
    {
        /// <summary>
        /// タグ読込
        /// </summary>
        void Read_value(ulong value);
        /// <summary>
        /// タグ書込
        /// </summary>
        void Set_value(SortedDictionary<string, clsItem> param);
    }
}
