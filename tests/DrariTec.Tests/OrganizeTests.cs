using System;
using System.IO;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// Organizing the main page's tree: projects, and what is kept after the app starts again.
    /// </summary>
    [Collection("Phone")]
    public class OrganizeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-organize-" + Guid.NewGuid().ToString("N"));
        private Phone.MainThread _main;
        private App _app;

        public void Dispose()
        {
            if (_app != null)
            {
                Phone.Program.Lifecycle(_app, "SendSleep");
            }
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Starts the app on the phone stand-in (again) over the same storage folder.
        /// </summary>
        private DevicePanelViewModelMobile Start()
        {
            if (_app != null)
            {
                Phone.Program.Lifecycle(_app, "SendSleep");
            }
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            _main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;
            _app = new App();
            Phone.Program.Lifecycle(_app, "SendStart");
            Idle();
            return (DevicePanelViewModelMobile)_app.MainPage.BindingContext;
        }

        private void Idle() => _main.RunUntilIdle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(5));

        private static string[] Projects(DevicePanelViewModel panel) =>
            panel.TabHeaderList.OfType<ProjectTabViewModel>().Select(p => p.Name).ToArray();

        [Fact]
        public void NewProjectsAreNamedInTurnRenamedAndKeptAfterAStart()
        {
            var panel = Start();
            panel.AddNewProjectDlgCommand.Execute(null);
            Idle();
            panel.AddNewProjectDlgCommand.Execute(null);
            Idle();
            Assert.Equal(new[] { "New Project", "New Project - 1" }, Projects(panel));
            Assert.Equal(DevicePanelViewModel.NotInProjectName, panel.TabHeaderList[0].Name);

            var first = panel.TabHeaderList.OfType<ProjectTabViewModel>().First();
            panel.RenameCommand.Execute(first);
            Assert.True(first.IsNameEditable);
            panel.TextBoxLostFocusCommandMobile.Execute("Site A");
            Idle();
            Assert.False(first.IsNameEditable);

            panel = Start();
            Assert.Equal(new[] { "Site A", "New Project - 1" }, Projects(panel));
        }

        [Fact]
        public void RenameRules()
        {
            var panel = Start();
            panel.AddNewProjectDlgCommand.Execute(null);
            Idle();
            var project = panel.TabHeaderList.OfType<ProjectTabViewModel>().Single();

            // An empty name typed on the phone leaves the name.
            panel.RenameCommand.Execute(project);
            panel.TextBoxLostFocusCommandMobile.Execute("  ");
            Assert.Equal("New Project", project.Name);

            // Edited in place: kept with true, the stored name put back with false.
            panel.RenameCommand.Execute(project);
            project.Name = "Kept";
            panel.TextBoxLostFocusCommand.Execute(true);
            panel.RenameCommand.Execute(project);
            project.Name = "Dropped";
            panel.TextBoxLostFocusCommand.Execute(false);
            Assert.Equal("Kept", project.Name);
            Assert.Equal(new[] { "Kept" }, Projects(Start()));
        }

        [Fact]
        public void ProjectsMoveInTurnAndARemovedProjectStaysGone()
        {
            var panel = Start();
            for (int i = 0; i < 3; i++)
            {
                panel.AddNewProjectDlgCommand.Execute(null);
                Idle();
            }
            panel.MoveTabItemTo(1, 3);
            Assert.Equal(new[] { "New Project - 2", "New Project", "New Project - 1" }, Projects(panel));

            // A rename after the move reaches the project that was renamed.
            var moved = panel.TabHeaderList.OfType<ProjectTabViewModel>().First();
            panel.RenameCommand.Execute(moved);
            panel.TextBoxLostFocusCommandMobile.Execute("Moved");
            Idle();

            panel.RemoveProjectCommand.Execute(panel.TabHeaderList.OfType<ProjectTabViewModel>().Last());
            Idle();
            Assert.Equal(new[] { "Moved", "New Project" }, Projects(panel));
            Assert.Equal(new[] { "Moved", "New Project" }, Projects(Start()));
        }

        [Fact]
        public void ProjectEntriesKeepTheirNameParentAndStateInTheDataStore()
        {
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, "store.json");
            var store = new DataStore(path);
            store.WriteProjects(new[] { new ProjectEntry { Id = 1000000, Name = "Site", ParentId = 7, IsExpanded = true } });

            var read = new DataStore(path).Read<ProjectEntry>().Single();
            Assert.Equal(("Site", 7, 7, true), (read.Name, read.ParentId, read.Parent, read.IsExpanded));

            // The next id steps past the ids taken.
            Assert.Equal(1000000, new ProjectEntry[0].GetNextId());
            Assert.Equal(1200000, new[] { read, new ProjectEntry { Id = 1100000 } }.GetNextId());
        }
    }
}
