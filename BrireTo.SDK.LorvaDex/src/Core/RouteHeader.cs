namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// What the last parse of a meter list found before its rows: the number of fixed rows (the
    /// header lines) and the column names they gave.
    /// </summary>
    public class RouteHeader
    {
        /// <summary>
        /// Rows at the start of the list that are fixed; a bad row at an index below this count
        /// is not a failure of the list.
        /// </summary>
        public int cntFixedRoutes { get; set; }

        public string[] Columns { get; set; } = new string[0];
    }
}
