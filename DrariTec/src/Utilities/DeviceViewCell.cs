using System.IO;
using System.Linq;
using System.Windows.Input;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Properties;
using DrariTec.ViewModels;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    // This class was introduced to get around Xamarin.Forms lack of
    // support for event handling on BindingContextChanged for a
    // ViewCell
    public class DeviceViewCell : ViewCell
    {
        /// <summary>
        /// Gives the cell a bindable ParentContext, so it can be bound and a change callback gets
        /// raised.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty =
            BindableProperty.Create(
                nameof(ParentContext),
                typeof(object),
                typeof(DeviceViewCell),
                propertyChanged: OnParentContextPropertyChanged);

        /// <summary>
        /// The device panel the row's list shows; the row's commands are the panel's.
        /// </summary>
        public object ParentContext
        {
            get => GetValue(ParentContextProperty);
            set => SetValue(ParentContextProperty, value);
        }

        /// <summary>
        /// Called by the binding system whenever ParentContext changes value.
        /// </summary>
        static void OnParentContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DeviceViewCell)bindable).SetContextActions();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            SetContextActions();
        }

        /// <summary>
        /// The row's context actions, by its kind: a project is renamed, removed, moved up, and
        /// like any collection sorted and its inactive meters hidden or shown; a meter is moved
        /// to the collection selected last, hidden, forgotten, and its auto-download turned on
        /// or off.
        /// </summary>
        private void SetContextActions()
        {
            ContextActions.Clear();
            if (!(ParentContext is DevicePanelViewModel panel))
            {
                return;
            }

            switch (BindingContext)
            {
                case CollectionTabViewModel collection:
                    if (collection is ProjectTabViewModel project)
                    {
                        Add(Resources.Rename, panel.RenameCommand, project);
                        Add(Resources.RemoveProject, panel.RemoveProjectCommand, project);
                        Add(Resources.MoveUp, new Command(() =>
                        {
                            int index = panel.TabHeaderList.IndexOf(project);
                            panel.MoveTabItemTo(index - 1, index);
                        }), null);
                    }
                    Add(Resources.SortAscending, panel.SortAscendingCommand, collection);
                    Add(Resources.SortDescending, panel.SortDescendingCommand, collection);
                    if (collection.HideInactive)
                    {
                        Add(Resources.ShowAll, panel.ShowAll, collection);
                    }
                    else
                    {
                        Add(Resources.HideInactive, panel.HideInactive, collection);
                    }
                    break;
                case DeviceItemViewModel row when MeterOf(panel, row) != null:
                case MeterViewModelBase _:
                    var meter = BindingContext as MeterViewModelBase ?? MeterOf(panel, (DeviceItemViewModel)BindingContext);
                    Add(Resources.MoveToProject, new Command(() =>
                    {
                        if (panel.SelectedDevice is ICollectionViewModel target)
                        {
                            panel.MoveMeter(meter, target);
                        }
                    }), null);
                    Add(Resources.Hide, panel.HideMeterCommand, meter);
                    Add(Resources.Forget, panel.ForgetMeterCommand, meter);
                    Add($"{Resources.AutoDownload}: {(meter.AutomaticDownload ? "on" : "off")}", new Command(() =>
                    {
                        panel.ToggleAutoDownloadCommand.Execute(meter);
                        SetContextActions();
                    }), null);
                    break;
            }
        }

        /// <summary>
        /// The meter shown in the tree that the row of a known meter stands for.
        /// </summary>
        private static MeterViewModelBase MeterOf(DevicePanelViewModel panel, DeviceItemViewModel row) =>
            panel.FlatTabHeaderList.OfType<MeterViewModelBase>().FirstOrDefault(m => m.Id == row.Entry?.Id);

        private void Add(string text, ICommand command, object parameter)
        {
            ContextActions.Add(new MenuItem { Text = text, Command = command, CommandParameter = parameter });
        }
    }
}
