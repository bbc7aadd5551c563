using System;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A message dialog: its message and a button for each answer it offers.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageDialogPage : ContentPage
    {
        private readonly MessageDialogViewModel _dialog;

        public MessageDialogPage(MessageDialogViewModel dialog)
        {
            _dialog = dialog;
            InitializeComponent();
            BindingContext = dialog;
        }

        /// <summary>
        /// The button's binding context is the answer it gives.
        /// </summary>
        void Answer_Clicked(object sender, EventArgs e)
        {
            _dialog.Close((LDMessageBoxResult)((Button)sender).BindingContext);
        }
    }
}
