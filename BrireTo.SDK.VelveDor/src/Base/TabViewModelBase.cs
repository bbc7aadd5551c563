/*
 * Holds the state of one tree entry as change-notifying properties and computes Path, Display and
 * the info blocks from Name and Parent on every read. Setters of the stored values raise extra
 * notices for the values computed from them, so bound views refresh. Path and GetRoot climb the
 * Parent chain and keep a set of visited entries, so a loop in the chain ends the climb instead of
 * hanging. Hiding, unhiding and view setup only flip flags here, and subclasses can override them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;

namespace BrireTo.SDK.VelveDor.Base
{
    /// <summary>
    /// An entry of the device panel's tree: its name and place in the tree, its header, and the
    /// multi-select column and info blocks the panel shows for it.
    /// </summary>
    public abstract class TabViewModelBase : ReactiveObservableBase, ITabViewModel
    {
        private int _id;
        private string _name;
        private ITabViewModel _parent;
        private bool? _headerIsSelected;
        private bool _isNameEditable;
        private bool _automaticDownload;
        private bool _isHidden;
        private bool _isDisposed;
        private bool _isMultiSelectChecked;
        /// <summary>
        /// Both multi-select visibilities start Collapsed, so the check and the warning stay hidden
        /// until a caller shows them.
        /// </summary>
        private VisibleState _multiSelectCheckVisibility = VisibleState.Collapsed;
        private ImageId _multiSelectWarningIcon;
        private VisibleState _multiSelectWarningVisibility = VisibleState.Collapsed;
        private string _multiSelectWarningTooltip;
        private bool _isViewCommunicationSetUp;

        /// <summary>
        /// Already completed by default, so awaiting it on a plain entry returns at once.
        /// </summary>
        public virtual Task Initialization => Task.CompletedTask;

        public virtual bool IsDisposed
        {
            get => _isDisposed;
            set => SetProperty(ref _isDisposed, value);
        }

        public int Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public virtual string Name
        {
            get => _name;
            set
            {
                // The extra notices are raised only when SetProperty reports a change, so setting
                // the same name again is silent.
                if (SetProperty(ref _name, value))
                {
                    // Path and Display keep no fields of their own and are recomputed from Name,
                    // so without these notices bound views would keep the old text.
                    RaisePropertyChanged(nameof(Path));
                    RaisePropertyChanged(nameof(Display));
                }
            }
        }

        /// <summary>
        /// The text the panel shows for the entry.
        /// </summary>
        public virtual string Display => Name;

        public string Path
        {
            get
            {
                // Ancestor names are inserted at the front, so the root comes first: a meter "M1"
                // under a project "P" with no parent gives "P/M1".
                var names = new List<string>();
                var seen = new HashSet<ITabViewModel>();
                // The walk stops at the first repeated entry. With A's parent B and B's parent A,
                // A's path is "B/A".
                for (ITabViewModel entry = this; entry != null && seen.Add(entry); entry = entry.Parent)
                {
                    // A null name becomes an empty segment: "P", null, "M1" give "P//M1".
                    names.Insert(0, entry.Name ?? string.Empty);
                }
                return string.Join("/", names);
            }
        }

        public ITabViewModel Parent
        {
            get => _parent;
            set
            {
                if (SetProperty(ref _parent, value))
                {
                    // Only this entry's Path notice is raised. Entries below it that compute their
                    // paths through it get no notice from here.
                    RaisePropertyChanged(nameof(Path));
                }
            }
        }

        public bool? HeaderIsSelected
        {
            get => _headerIsSelected;
            set => SetProperty(ref _headerIsSelected, value);
        }

        public bool IsNameEditable
        {
            get => _isNameEditable;
            set => SetProperty(ref _isNameEditable, value);
        }

        public bool AutomaticDownload
        {
            get => _automaticDownload;
            set => SetProperty(ref _automaticDownload, value);
        }

        /// <summary>
        /// True after <see cref="HideMeter"/> until the entry is shown again.
        /// </summary>
        public bool IsHidden
        {
            get => _isHidden;
            protected set => SetProperty(ref _isHidden, value);
        }

        /// <summary>
        /// Whether <see cref="SetupViewCommunicationTask"/> ran.
        /// </summary>
        public bool IsViewCommunicationSetUp
        {
            get => _isViewCommunicationSetUp;
            protected set => SetProperty(ref _isViewCommunicationSetUp, value);
        }

        #region Multi-select column

        public virtual bool IsMultiSelectChecked
        {
            get => _isMultiSelectChecked;
            set => SetProperty(ref _isMultiSelectChecked, value);
        }

        /// <summary>
        /// Computed from the field on each read. The MultiSelectCheckVisibility setter raises its
        /// notice.
        /// </summary>
        public virtual bool IsMultiSelectCheckVisible => _multiSelectCheckVisibility == VisibleState.Visible;

        public virtual VisibleState MultiSelectCheckVisibility
        {
            get => _multiSelectCheckVisibility;
            set
            {
                if (SetProperty(ref _multiSelectCheckVisibility, value))
                {
                    RaisePropertyChanged(nameof(IsMultiSelectCheckVisible));
                }
            }
        }

        public virtual ImageId MultiSelectWarningIcon
        {
            get => _multiSelectWarningIcon;
            set => SetProperty(ref _multiSelectWarningIcon, value);
        }

        public virtual VisibleState MultiSelectWarningVisibility
        {
            get => _multiSelectWarningVisibility;
            set => SetProperty(ref _multiSelectWarningVisibility, value);
        }

        public virtual string MultiSelectWarningTooltip
        {
            get => _multiSelectWarningTooltip;
            set => SetProperty(ref _multiSelectWarningTooltip, value);
        }

        #endregion

        #region Info blocks

        /// <summary>
        /// The four lines the panel shows about the entry: by default its name, its path, and
        /// nothing more.
        /// </summary>
        public virtual string InfoBlock1 => Name;

        /// <summary>
        /// Computed on each read, like InfoBlock1, so it follows the current name and parent.
        /// </summary>
        public virtual string InfoBlock2 => Path;

        public virtual string InfoBlock3 => null;

        public virtual string InfoBlock4 => null;

        #endregion

        public ITabViewModel GetRoot()
        {
            ITabViewModel root = this;
            // The start entry is in the set from the outset, so a parent that points back at it
            // stops the climb at once.
            var seen = new HashSet<ITabViewModel> { root };
            // On a loop this returns the last new entry before the repeat. From A, with A's parent
            // B and B's parent A, the root is B.
            while (root.Parent != null && seen.Add(root.Parent))
            {
                root = root.Parent;
            }
            return root;
        }

        public virtual void HideMeter()
        {
            // Only sets the flag. Its change notice is all that bound views receive.
            IsHidden = true;
        }

        /// <summary>
        /// Shows the entry again after <see cref="HideMeter"/>.
        /// </summary>
        public virtual void UnhideMeter()
        {
            IsHidden = false;
        }

        public void SetTabHeaderSelected(bool selected)
        {
            // Always stores true or false, so after this call HeaderIsSelected is no longer null
            // unless a setter gives it null.
            HeaderIsSelected = selected;
        }

        /// <summary>
        /// A plain entry stands for no meter.
        /// </summary>
        public virtual bool ValidViewModelForMeter() => false;

        /// <summary>
        /// Prepares the entry for talking to its view; by default only notes that this was done.
        /// </summary>
        public virtual void SetupViewCommunicationTask()
        {
            // Nothing in this class sets the flag back to false.
            IsViewCommunicationSetUp = true;
        }
    }
}
