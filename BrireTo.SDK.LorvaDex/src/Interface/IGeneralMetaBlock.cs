using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Meta block with the user, location, job description and note of a record.
    /// </summary>
    public interface IGeneralMetaBlock : IMetaBlock
    {
        GeneralInfo GeneralInfo { get; set; }
    }
}
