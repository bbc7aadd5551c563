/*
 * Default PDF bridge whose virtual OpenPDF does nothing with any name, whether null or not.
 */
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class PDFBridge : IPDFBridge
    {
        public virtual void OpenPDF(string name)
        {
            if (name == null) return;
        }
    }
}
