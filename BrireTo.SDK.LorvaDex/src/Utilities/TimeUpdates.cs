/*
 * Declares a handler type for time update events, taking a sender and TimeUpdateEventArgs.
 */
using System;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    #region TimeUpdateEvent-Handler
    public delegate void TimeUpdates(Object sender, TimeUpdateEventArgs e);
    #endregion
}
