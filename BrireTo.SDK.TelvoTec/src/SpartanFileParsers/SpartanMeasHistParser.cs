/*
 * Declares a parser that adds nothing to SpartanRecordParser; its constructor only calls the base
 * constructor, so all of its behaviour is inherited.
 */
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.TelvoTec.Base;
using BrireTo.SDK.TelvoTec.Interface;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec.SpartanFileParsers
{
    public class SpartanMeasHistParser : SpartanRecordParser
    {
        public SpartanMeasHistParser() : base()
        {
        }
    }
}
