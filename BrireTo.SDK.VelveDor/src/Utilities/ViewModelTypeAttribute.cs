/*
 * Attribute holding one view model Type, passed to its constructor, in a public field.
 */
using System;

namespace BrireTo.SDK.VelveDor.Utilities {
    public class ViewModelTypeAttribute : Attribute {
        public Type ViewModelType;
        public ViewModelTypeAttribute(Type viewModelType) {
            ViewModelType = viewModelType;
        }
    }
}
