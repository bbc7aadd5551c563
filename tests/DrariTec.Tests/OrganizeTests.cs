/*
 * Tests how the main page's tree of projects and meters is organized and kept on disk. Start
 * launches the app on the Phone helpers over one storage folder, and calling it again ends the
 * previous app first, so each restart reads only what was written. Most tests change the tree
 * through panel commands, pump the main thread with Idle, then call Start again and check the same
 * tree. Tab 0 is always the not-in-project group; projects follow it, and flat listings put each
 * meter after its parent.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using DrariTec.Views;
using Meter;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// Organizing the main page's tree: projects, meters, and what is kept after the app starts
    /// again.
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
                // Putting the app to sleep before the folder is deleted lets it finish with its
                // files first.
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
                // The app before ends as its process would: it no longer watches the options file,
                // where it would write its own known meters back over the new app's.
                ((IDisposable)GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IPersistenceManager>()).Dispose();
            }
            // A fresh container makes the new app build new services rather than reuse the
            // previous app's.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            _main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            // The folder is set after the services are registered and before App is built, so
            // every start reads the same storage.
            GeneralUtilities.PersistenceFolder = _folder;
            _app = new App();
            Phone.Program.Lifecycle(_app, "SendStart");
            Idle();
            return (DevicePanelViewModelMobile)_app.MainPage.BindingContext;
        }

        /// <summary>
        /// Runs main-thread work within the two limits given, here with a shorter 100 ms setting
        /// than the page tests use.
        /// </summary>
        private void Idle() => _main.RunUntilIdle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(5));

        private static string[] Projects(DevicePanelViewModel panel) =>
            panel.TabHeaderList.OfType<ProjectTabViewModel>().Select(p => p.Name).ToArray();

        /// <summary>
        /// The app started with the known meters "Meter A" and "Meter B" (at <paramref name="port"/>
        /// and the next port) and the projects named.
        /// </summary>
        private DevicePanelViewModelMobile StartWithMeters(int port = 18001, params string[] projects)
        {
            var panel = Start();
            // The meters are added as known TCP entries at two neighbouring ports. Most tests
            // start no server on either port.
            panel.ConnectTcpMeter("127.0.0.1", (ushort)port, false, false, "Meter A");
            panel.ConnectTcpMeter("127.0.0.1", (ushort)(port + 1), false, false, "Meter B");
            foreach (string name in projects)
            {
                panel.AddNewProjectDlgCommand.Execute(null);
                Idle();
                // Each new project is the last tab, so it is renamed right after it is added.
                panel.RenameCommand.Execute(panel.TabHeaderList.Last());
                panel.TextBoxLostFocusCommandMobile.Execute(name);
            }
            Idle();
            return panel;
        }

        private static MeterViewModelBase Meter(DevicePanelViewModel panel, string name) =>
            panel.FlatTabHeaderList.OfType<MeterViewModelBase>().SingleOrDefault(m => m.Name == name);

        private static string[] Meters(ICollectionViewModel collection) =>
            collection.MeterList.Select(m => m.Name).ToArray();

        private static ProjectTabViewModel Project(DevicePanelViewModel panel, string name) =>
            panel.TabHeaderList.OfType<ProjectTabViewModel>().Single(p => p.Name == name);

        [Fact]
        public void AMeterMovedIntoAProjectStaysThereAndGoesToNotInProjectWhenTheProjectIsRemoved()
        {
            var panel = StartWithMeters(18001, "Site A", "Site B");
            // Selecting the project first makes it the SelectedDevice that MoveMeter receives.
            panel.HandleSelectedDevice(Project(panel, "Site A"));
            Idle();
            panel.MoveMeter(Meter(panel, "Meter A"), panel.SelectedDevice);
            Idle();
            Assert.Equal(new[] { "Meter A" }, Meters(Project(panel, "Site A")));
            Assert.Equal(new[] { "Meter B" }, Meters(panel.TabHeaderList[0]));

            panel = Start();
            Assert.Equal(new[] { "Meter A" }, Meters(Project(panel, "Site A")));
            // After a restart the flat list puts each meter after its group: not-in-project, Meter
            // B, Site A, Meter A, Site B.
            Assert.Equal(new ITabViewModel[] { panel.TabHeaderList[0], Meter(panel, "Meter B"), Project(panel, "Site A"), Meter(panel, "Meter A"), Project(panel, "Site B") },
                panel.FlatTabHeaderList);

            panel.RemoveProjectCommand.Execute(Project(panel, "Site A"));
            Idle();
            Assert.Equal(new[] { "Site B" }, Projects(panel));
            // Removing a project returns its meters to the not-in-project group in no fixed order,
            // so the names are sorted before comparing.
            Assert.Equal(new[] { "Meter A", "Meter B" }, Meters(panel.TabHeaderList[0]).OrderBy(n => n));
            panel = Start();
            Assert.Equal(new[] { "Site B" }, Projects(panel));
            Assert.Equal(new[] { "Meter A", "Meter B" }, Meters(panel.TabHeaderList[0]).OrderBy(n => n));
        }

        [Fact]
        public void SortedMetersKeepTheirOrder()
        {
            var panel = StartWithMeters();
            panel.SortDescendingCommand.Execute(panel.TabHeaderList[0]);
            Idle();
            Assert.Equal(new[] { "Meter B", "Meter A" }, Meters(panel.TabHeaderList[0]));
            panel = Start();
            // The descending order is read back the same after a restart, and an ascending sort
            // reverses it again.
            Assert.Equal(new[] { "Meter B", "Meter A" }, Meters(panel.TabHeaderList[0]));
            panel.SortAscendingCommand.Execute(panel.TabHeaderList[0]);
            Idle();
            Assert.Equal(new[] { "Meter A", "Meter B" }, Meters(panel.TabHeaderList[0]));
        }

        [Fact]
        public void AHiddenMeterComesBackIntoItsProjectFromTheUnhideDialogAndAForgottenOneIsGone()
        {
            var panel = StartWithMeters(18001, "Site A");
            panel.HandleSelectedDevice(Project(panel, "Site A"));
            Idle();
            panel.MoveMeter(Meter(panel, "Meter B"), panel.SelectedDevice);
            Idle();
            // Meter B is moved into Site A before it is hidden, so the unhide below can be checked
            // against its project.
            panel.HideMeterCommand.Execute(Meter(panel, "Meter B"));
            Idle();
            Assert.Null(Meter(panel, "Meter B"));

            panel = Start();
            Assert.Null(Meter(panel, "Meter B"));
            var screen = new Phone.Screen(_app);
            screen.Tap("Show Hidden Meters");
            Idle();
            Assert.IsType<UnhideMeterDialogPage>(screen.Visible);
            screen.Tap("Meter B");
            screen.Tap("OK");
            Idle();
            // Pressing OK closes the dialog, leaving no modal page.
            Assert.Empty(_app.MainPage.Navigation.ModalStack);
            Assert.Equal(new[] { "Meter B" }, Meters(Project(panel, "Site A")));

            // Forgetting, unlike hiding, leaves the meter absent after a restart too. With Meter B
            // in Site A, the not-in-project group is then empty.
            panel.ForgetMeterCommand.Execute(Meter(panel, "Meter A"));
            Idle();
            Assert.Null(Meter(panel, "Meter A"));
            panel = Start();
            Assert.Null(Meter(panel, "Meter A"));
            Assert.Equal(new[] { "Meter B" }, Meters(Project(panel, "Site A")));
            Assert.Empty(Meters(panel.TabHeaderList[0]));
        }

        [Fact]
        public void AutoDownloadIsKeptInTheKnownMeter()
        {
            var panel = StartWithMeters();
            panel.ToggleAutoDownloadCommand.Execute(Meter(panel, "Meter A"));
            Idle();
            panel = Start();
            Assert.True(Meter(panel, "Meter A").AutomaticDownload);
            Assert.False(Meter(panel, "Meter B").AutomaticDownload);
            // Toggling again sets the entry to ManualOnly at once: it is checked with no Idle in
            // between.
            panel.ToggleAutoDownloadCommand.Execute(Meter(panel, "Meter A"));
            Assert.Equal(DownloadEvent.ManualOnly, Assert.Single(panel.deviceItemsInternal, r => r.Name == "Meter A").Entry.AutoDownload);
        }

        [Fact]
        public void HideInactiveLeavesOutTheMetersNoMonitorFindsAndRefreshFollowsThem()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Only Meter A has a server. Meter B's port, one higher, has none, so only A can be
            // found.
            var meter = new MeterServer(port, "10042", "M730", "Meter A", Path.Combine(_folder, "meter"));
            meter.Start();
            var panel = StartWithMeters(port);
            new Phone.Screen(_app).Tap("Settings");
            Idle();
            new Phone.Screen(_app).Pick("connectionPicker", "TCP");
            // Choosing TCP in the settings starts the search; the wait allows up to 20 seconds for
            // a row to be found.
            Assert.True(_main.RunUntil(() => panel.deviceItemsInternal.Any(r => r.Status == DeviceItemViewModel.Found), TimeSpan.FromSeconds(20)));

            panel.HideInactive.Execute(null);
            Idle();
            Assert.Equal(new[] { "Meter A" }, Meters(panel.TabHeaderList[0]));

            meter.Dispose();
            // After the server goes away, rows may take up to 30 seconds to lose their found
            // status. Refresh then applies the filter to the new statuses.
            Assert.True(_main.RunUntil(() => panel.deviceItemsInternal.All(r => r.Status != DeviceItemViewModel.Found), TimeSpan.FromSeconds(30)));
            panel.RefreshCommand.Execute(null);
            Idle();
            Assert.Empty(Meters(panel.TabHeaderList[0]));

            // ShowAll brings back every meter in the group, found or not.
            panel.ShowAll.Execute(panel.TabHeaderList[0]);
            Idle();
            Assert.Equal(new[] { "Meter A", "Meter B" }, Meters(panel.TabHeaderList[0]));
            // The connections are cleared at the end, since the server was already disposed above.
            panel.DevicesList.Clear();
        }

        [Fact]
        public void DroppingAStoredMeterOnItsOwnProjectHidesIt()
        {
            var panel = StartWithMeters();
            var manager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<KnownMeterManager>();
            var meterB = manager.Items.Single(e => e.Nickname == "Meter B");
            KnownMeterEntry hidden = null;
            manager.Hidden += (s, e) => hidden = e;
            // Moving an entry to the project it is already in hides it instead: Hidden is raised
            // with the same entry and its id joins the store's hidden ids.
            manager.MoveItem(meterB.Id, 0, meterB.ProjectId);
            Assert.Same(meterB, hidden);
            Assert.Contains(meterB.Id, panel.DataStoreProvider.DataStore.Hidden);
        }

        [Fact]
        public void NewProjectsAreNamedInTurnRenamedAndKeptAfterAStart()
        {
            var panel = Start();
            panel.AddNewProjectDlgCommand.Execute(null);
            Idle();
            panel.AddNewProjectDlgCommand.Execute(null);
            Idle();
            // New projects get the base name first and then numbered suffixes, as in "New Project"
            // and "New Project - 1".
            Assert.Equal(new[] { "New Project", "New Project - 1" }, Projects(panel));
            Assert.Equal(DevicePanelViewModel.NotInProjectName, panel.TabHeaderList[0].Name);

            var first = panel.TabHeaderList.OfType<ProjectTabViewModel>().First();
            panel.RenameCommand.Execute(first);
            // RenameCommand makes the name editable; losing focus with a name makes it read-only
            // again.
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
            // A name of only spaces leaves the old name.
            panel.TextBoxLostFocusCommandMobile.Execute("  ");
            Assert.Equal("New Project", project.Name);

            // Edited in place: kept with true, the stored name put back with false.
            panel.RenameCommand.Execute(project);
            project.Name = "Kept";
            // The in-place form takes a flag: true keeps the edited name, false puts the stored
            // name back.
            panel.TextBoxLostFocusCommand.Execute(true);
            panel.RenameCommand.Execute(project);
            project.Name = "Dropped";
            panel.TextBoxLostFocusCommand.Execute(false);
            Assert.Equal("Kept", project.Name);
            // After a restart only the kept name is read back.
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
            // With the group at tab 0 and the three projects at tabs 1 to 3, the project at tab 3,
            // "New Project - 2", lands at tab 1, and the other two shift down one.
            panel.MoveTabItemTo(1, 3);
            Assert.Equal(new[] { "New Project - 2", "New Project", "New Project - 1" }, Projects(panel));

            // A rename after the move reaches the project that was renamed.
            var moved = panel.TabHeaderList.OfType<ProjectTabViewModel>().First();
            panel.RenameCommand.Execute(moved);
            panel.TextBoxLostFocusCommandMobile.Execute("Moved");
            Idle();

            // The last project, "New Project - 1", is removed and stays gone after a restart.
            panel.RemoveProjectCommand.Execute(panel.TabHeaderList.OfType<ProjectTabViewModel>().Last());
            Idle();
            Assert.Equal(new[] { "Moved", "New Project" }, Projects(panel));
            Assert.Equal(new[] { "Moved", "New Project" }, Projects(Start()));
        }

        [Fact]
        public void ProjectEntriesKeepTheirNameParentAndStateInTheDataStore()
        {
            // This test writes its store directly, so it makes the folder itself.
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, "store.json");
            var store = new DataStore(path);
            store.WriteProjects(new[] { new ProjectEntry { Id = 1000000, Name = "Site", ParentId = 7, IsExpanded = true } });

            var read = new DataStore(path).Read<ProjectEntry>().Single();
            // Parent reads back the same value as ParentId, 7 here.
            Assert.Equal(("Site", 7, 7, true), (read.Name, read.ParentId, read.Parent, read.IsExpanded));

            // The next id steps past the ids taken.
            Assert.Equal(1000000, new ProjectEntry[0].GetNextId());
            Assert.Equal(1200000, new[] { read, new ProjectEntry { Id = 1100000 } }.GetNextId());
        }
    }
}
