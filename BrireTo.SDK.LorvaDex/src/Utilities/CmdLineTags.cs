/*
 * Lists command-line tag names as enum members numbered 0 to 16 in order.
 */
namespace BrireTo.SDK.LorvaDex.Utilities {
    public enum CmdLineTags {
        debug, easyDevTools, showKitCfg, dbconsole,
        r, hld, m, verbose, v,
        exportAudio, ea, exportXlsx, ex, exportXml, el, exportUsb, eu
    }
}
