/*
 * Defines the annotation change kinds and the handler delegate for annotation change events.
 */
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public enum AnnotChange {
        Added, Removed, Modified
    }

    public delegate void AnnotationChangedEvent(object sender, AnnotationChangedEventArgs e);
}
