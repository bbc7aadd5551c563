/*
 * Holds one entry in a meter-type picker: the type, a checked flag and a display name that
 * defaults to the type.
 */
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.VelveDor.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// One checkable meter type entry. Each setter raises change notification only when the value
    /// actually differs.
    /// </summary>
    public class SelectableMeterType : ReactiveObservableBase
    {
        private bool _selected;
        private string? _name;
        private MeterType _type;

        public bool Selected
        {
            get => _selected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _selected, value);
        }

        public string? Name
        {
            // A name that is unset or null falls back to the enum member's name. With Type set to
            // Spartan3 and no Name, this returns "Spartan3". Setting Name back to null later
            // restores that fallback.
            get => _name ?? _type.ToString();
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _name, value);
        }

        public MeterType Type
        {
            get => _type;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _type, value);
        }
    }
}
