using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// An entry of the device panel that holds others: the meters and projects below it.
    /// </summary>
    public class CollectionTabViewModel : TabViewModelBase, ICollectionViewModel
    {
        private ObservableCollection<ITabViewModel> _meterList = new ObservableCollection<ITabViewModel>();
        private bool _hideInactive;

        public CollectionTabViewModel(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Raised when the collection's meters were moved to "not in project".
        /// </summary>
        public event EventHandler SetNotInProject;

        public ObservableCollection<ITabViewModel> MeterList => _meterList;

        /// <summary>
        /// Whether meters that are not connected are left out of view.
        /// </summary>
        public bool HideInactive
        {
            get => _hideInactive;
            set => SetProperty(ref _hideInactive, value);
        }

        public virtual int GetIdentifier() => Id;

        public IEnumerable<IMeterViewModel> GetMeterModelCollection()
        {
            var seen = new HashSet<ITabViewModel>();
            var pending = new Stack<ICollectionViewModel>();
            pending.Push(this);
            seen.Add(this);
            while (pending.Count > 0)
            {
                foreach (ITabViewModel entry in pending.Pop().MeterList.ToList())
                {
                    if (!seen.Add(entry))
                    {
                        continue;
                    }

                    if (entry is IMeterViewModel meter)
                    {
                        yield return meter;
                    }
                    if (entry is ICollectionViewModel collection)
                    {
                        pending.Push(collection);
                    }
                }
            }
        }

        /// <summary>
        /// Puts <paramref name="meterList"/> in place of the entries below the collection, each
        /// of them now under this collection.
        /// </summary>
        public void OverwriteMeterList(ObservableCollection<ITabViewModel> meterList)
        {
            var entries = meterList ?? new ObservableCollection<ITabViewModel>();
            foreach (ITabViewModel entry in entries)
            {
                entry.Parent = this;
            }

            _meterList = entries;
            RaisePropertyChanged(nameof(MeterList));
        }

        /// <summary>
        /// Tells the collection's listeners that its meters went to "not in project".
        /// </summary>
        public void RaiseSetNotInProject()
        {
            SetNotInProject?.Invoke(this, EventArgs.Empty);
            RaisePropertyChanged(nameof(MeterList));
        }
    }

    /// <summary>
    /// A project of the device panel, made from its stored entry.
    /// </summary>
    public class ProjectTabViewModel : CollectionTabViewModel, IProjectViewModel
    {
        public ProjectTabViewModel(ProjectEntry entry)
            : base(entry?.Id ?? 0, entry?.Name)
        {
            RoleType = entry?.Role ?? EntryRole.Project;
        }

        public EntryRole RoleType { get; } = EntryRole.Project;

        /// <summary>
        /// The measurement records opened for the project's meters.
        /// </summary>
        public ObservableCollection<ILDRecord> Files { get; } = new ObservableCollection<ILDRecord>();
    }
}
