namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// General information the user keeps with a record; every field starts as an empty string.
    /// </summary>
    public interface IGeneralInfo
    {
        string User { get; set; }

        string Location { get; set; }

        string JobDescription { get; set; }

        string Note { get; set; }
    }
}
