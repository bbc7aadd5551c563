/*
 * Registers OpenPDFiOS with the Xamarin.Forms DependencyService as the iOS IOpenPDF
 * implementation. Also defines a UIDocumentInteractionController delegate that is built with a
 * UIViewController, which is held in ownerVC.
 */
using System.Net.Http;
using Xamarin.Forms;
using DrariTec.Utilities;
using Foundation;
using UIKit;
using DrariTec.iOS;
using DrariTec.ViewModels;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Interface;
using LDCore;
using System.Runtime.CompilerServices;
using QuickLook;

[assembly: Xamarin.Forms.Dependency(typeof(OpenPDFiOS))]
namespace DrariTec.iOS
{
    public class OpenPDFiOS : IOpenPDF
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenPDF(string filePath)
        {
        }
    }

	public class UIDocumentInteractionControllerDelegateClass : UIDocumentInteractionControllerDelegate
	{

		private UIViewController ownerVC;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIDocumentInteractionControllerDelegateClass(UIViewController vc)
		{
		}
	}
}
