namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Opens PDF documents with the platform's viewer.
    /// </summary>
    public interface IPDFBridge
    {
        void OpenPDF(string name);
    }
}
