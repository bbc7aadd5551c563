using System;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The file-open dialog: the kinds of file it asks for and the file to open, with Open and
    /// Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileOpenDialogPage : ContentPage
    {
        private readonly FileDialogViewModel _dialog;

        public FileOpenDialogPage(FileDialogViewModel dialog)
        {
            _dialog = dialog;
            InitializeComponent();
            BindingContext = dialog;
        }

        void Open_Clicked(object sender, EventArgs e) => Close(new[] { fileName.Text });

        void Cancel_Clicked(object sender, EventArgs e) => Close(null);

        private void Close(string[] fileNames)
        {
            _dialog.Close(fileNames);
            Navigation.PopModalAsync();
        }
    }
}
