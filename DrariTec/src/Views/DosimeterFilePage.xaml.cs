/*
 * Lists a meter's files from the file manager view model and downloads or deletes them from
 * buttons. While the page shows, it follows the view model's FileList changes and the messenger's
 * download-progress messages. Both subscriptions are made on appearing and removed on
 * disappearing, so a page shown again does not handle each event twice. The file list is refreshed
 * on each appearance, and every refresh rebuilds the shown list from FileListCache.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A meter's files: each with whether it was downloaded, the progress of a download, and
    /// download and delete of the file picked or of all of them.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DosimeterFilePage : ContentPage
    {
        private readonly FileManagerViewModel _fileManager;

        public DosimeterFilePage(FileManagerViewModel fileManager)
        {
            _fileManager = fileManager;
            BindingContext = fileManager;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            _fileManager.PropertyChanged += FileManager_PropertyChanged;
            Messenger.Default.Register<MessagePayload>(this, OnMessage);
            await _fileManager.UpdateFileListAsync();
            ShowFiles();
        }

        protected override void OnDisappearing()
        {
            _fileManager.PropertyChanged -= FileManager_PropertyChanged;
            Messenger.Default.Unregister<MessagePayload>(this);
            base.OnDisappearing();
        }

        private void FileManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only FileList changes rebuild the list. The rebuild is queued on the main thread
            // because it sets a control's ItemsSource.
            if (e.PropertyName == nameof(FileManagerViewModel.FileList))
                Device.BeginInvokeOnMainThread(ShowFiles);
        }

        /// <summary>
        /// Shows each file the meter lists, newest first.
        /// </summary>
        private void ShowFiles()
        {
            // A new sorted list is built each time, so the view gets a fresh items source. For
            // example, files dated 9:00 and 10:00 show the 10:00 one first.
            files.ItemsSource = _fileManager.FileListCache.Values.OrderByDescending(f => f.DateTime).ToList();
        }

        /// <summary>
        /// A download's progress: the bytes written of the file's size.
        /// </summary>
        private void OnMessage(MessagePayload message)
        {
            // Progress from any other file manager, and any other message, is ignored.
            if (!ReferenceEquals(message.Sender, _fileManager) || message.MessageName != "FileMgrDownloadProgress")
                return;

            var report = JObject.FromObject(message.Target);
            var name = (string)report["fileName"];
            // A name missing from the cache shows a size of 0, for example "a.dat: 2048 of 0
            // bytes".
            var size = _fileManager.FileListCache.TryGetValue(name, out var node) ? node.Size : 0;
            progress.Text = $"{name}: {(long)report["targetFileBytes"]} of {size} bytes";
        }

        private async void Download_Clicked(object sender, EventArgs e)
        {
            if (files.SelectedItem is FileNode node)
                await _fileManager.DownloadAsync(new[] { node.FileName });
        }

        private async void DownloadAll_Clicked(object sender, EventArgs e)
        {
            // Files already downloaded are skipped. If every file is downloaded, an empty list is
            // passed.
            await _fileManager.DownloadAsync(_fileManager.FileListCache.Values.Where(f => !f.Downloaded).Select(f => f.FileName).ToList());
        }

        private async void Delete_Clicked(object sender, EventArgs e)
        {
            if (files.SelectedItem is FileNode node)
                await _fileManager.DeleteAsync(new[] { node });
        }

        private async void DeleteAll_Clicked(object sender, EventArgs e)
        {
            await _fileManager.DeleteAsync(null);
        }
    }
}
