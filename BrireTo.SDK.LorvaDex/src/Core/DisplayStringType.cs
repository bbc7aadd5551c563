/*
 * Selects which kind of text a DisplayString attribute supplies, such as full, short, tooltip or
 * units.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum DisplayStringType
    {
        DisplayString = 0,
        ShortDisplayString = 1,
        Default = 2,
        Tooltip = 3,
        ConnectionString = 4,
        ScientificUnits = 5,
        /// <summary>
        /// The member's own name.
        /// </summary>
        Name = 6
    }
}
