/*
 * An event handler shape that returns a Task, so whoever raises the event can await each handler.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public delegate Task AsyncEventHandler<ArgType>(object sender, ArgType args);
}
