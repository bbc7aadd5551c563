namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// A DisplayStringAttribute of type ShortDisplayString: the short form of a member's display
    /// text, for narrow displays. The text is usually given with the Name named argument.
    /// </summary>
    public class ShortDisplayStringAttribute : DisplayStringAttribute
    {
        public ShortDisplayStringAttribute(string name = "")
            : base(name, DisplayStringType.ShortDisplayString)
        {
            Name = name;
            Type = DisplayStringType.ShortDisplayString;
        }
    }
}
