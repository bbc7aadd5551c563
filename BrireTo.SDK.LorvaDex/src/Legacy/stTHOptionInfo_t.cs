/*
 * Describes an option by id, flag, a 32-bit option value, type and unit type, plus its display
 * label, length and sort order.
 */
using System;
using System.Runtime;
using BrireTo.SDK.MimeMex;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    public struct stTHOptionInfo_t
    {
        public THOptionId id;
        public THOptionFlag flag;
        public UInt32 option;
        public THOptionType type;
        public UnitType unitType;

        public string label;
        public int length;
        public int order;
    }
}
