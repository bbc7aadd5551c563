using System;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One column of the reverberation results table: its header, its units and the number of
    /// decimals shown.
    /// </summary>
    [Serializable]
    public struct Rt60ColInfo_t
    {
        public string Header;
        public string Units;
        public int Decimals;
    }

    /// <summary>
    /// One entry of a column order: the index of a row of SlmConstants.Rt60Columns and whether that
    /// column is shown in the summary.
    /// </summary>
    [Serializable]
    public struct Rt60ColOrder_t
    {
        public int Column;
        public bool Visible;
    }
}
