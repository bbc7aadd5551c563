using System.Reflection;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    public static class MeterTypeExtensions
    {
        /// <summary>
        /// The short name of the meter type: its <see cref="ShortDisplayStringAttribute"/> when it
        /// has one, else the member's name.
        /// </summary>
        public static string ShortName(this MeterType meterType)
        {
            string name = meterType.ToString();
            FieldInfo field = typeof(MeterType).GetField(name);
            ShortDisplayStringAttribute attribute = field?.GetCustomAttribute<ShortDisplayStringAttribute>();
            return string.IsNullOrEmpty(attribute?.Name) ? name : attribute.Name;
        }
    }
}
