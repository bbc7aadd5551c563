using System;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Describes one change of the options store: the key that changed and whether its value
    /// changed or it was deleted. The static instances name well-known options; a change equals
    /// one of them when the last segment of its key is that option's name (case-insensitive), so
    /// handlers can write <c>if (e == OptionChangeType.MeterEntries)</c>.
    /// </summary>
    public class OptionChangeType : IEquatable<OptionChangeType>
    {
        public static readonly OptionChangeType MeterEntries = new OptionChangeType { KeyName = nameof(MeterEntries) };
        public static readonly OptionChangeType TRIGGERTIME = new OptionChangeType { KeyName = "TriggerTime" };
        public static readonly OptionChangeType TRIGGER_TIME = TRIGGERTIME;
        public static readonly OptionChangeType StatusInterval = new OptionChangeType { KeyName = nameof(StatusInterval) };

        public string KeyName { get; set; }
        public bool ValueChange { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// The option name: the part of <see cref="KeyName"/> after its last path separator.
        /// </summary>
        public string OptionName
        {
            get
            {
                if (KeyName == null)
                {
                    return null;
                }
                int i = KeyName.LastIndexOfAny(new[] { '\\', '/' });
                return i < 0 ? KeyName : KeyName.Substring(i + 1);
            }
        }

        public bool Equals(OptionChangeType other)
        {
            return other is not null && string.Equals(OptionName, other.OptionName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => Equals(obj as OptionChangeType);

        public override int GetHashCode() => OptionName == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(OptionName);

        public static bool operator ==(OptionChangeType a, OptionChangeType b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(OptionChangeType a, OptionChangeType b) => !(a == b);

        public override string ToString() => KeyName;
    }
}
