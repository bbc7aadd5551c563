/*
 * Describes one option item by index, option id, option type, unit type, display label and sort
 * order.
 */
using System.Runtime;
using BrireTo.SDK.MimeMex;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    public struct stTHItemInfo_t
    {
        public int ndx;
        public THOptionId id;
        public THOptionType type;
        public UnitType unitType;

        public string label;
        public int order;
    }
}
