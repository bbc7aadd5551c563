using System.Runtime.CompilerServices;

using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec.Helper;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Uses the HvmTranslator file layout unchanged and adds only its own limits on block and
    /// text-line sizes.
    /// </summary>
    public class Hvm200Translator : HvmTranslator
    {
        const int TH_BLOCK_SIZE = 1000; // Max 1000 through HVM2002_R52. Larger if Vibration-related measurements

        //Minimum line length to be considered a valid line.  If the line does not meet the minimum requirement it will 
        //ignored, even if it contains a valid ASCII chararcter.
        const int MIN_VALID_LINE_LENGTH = 30;

    }
}
