/*
 * Changes the in-memory list of known meter entries, writes some of those changes through the
 * store provider, and raises notifications about them. Each public edit holds _mutex while it
 * finds the entry, changes fields, writes the affected store and calls a notification helper. An
 * entry is usually found by Id; MoveItem and UpdateTcpItem also accept a negative id, which they
 * turn into a MeterUniqueId. Hidden ids and nicknames are written to the data store. Exclusions go
 * into the in-memory _tempExcluded set, and this class never writes that set out. A disposed flag
 * makes the base cleanup run only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Legacy;
using NeoSmart.AsyncLock;

namespace BrireTo.SDK.BraviRa.Utilities
{
    public partial class KnownMeterManager : KnownMeterReader
    {
        /// <summary>
        /// Set by the first Dispose call, so later calls return without disposing the base class
        /// again.
        /// </summary>
        bool _isDisposed;
        /// <summary>
        /// Ids excluded for the current session only. The set is created by the first Exclude or
        /// ExcludeAllForAutoDownload call, and unlike the hidden set it is never written to a store
        /// here.
        /// </summary>
        HashSet<int> _tempExcluded;

        #region events
        public event EventHandler<KnownMeterEntry> Hidden;
        public event EventHandler<KnownMeterEntry> Unhidden;
        public event EventHandler<KnownMeterEntry> Forgotten;
        public event EventHandler<KnownMeterEntry> Added;
        public event EventHandler<KnownMeterEntry> Changed;
        public event EventHandler<KnownMeterEntry> NicknameChanged;
        public event EventHandler<KnownMeterEntry> NeedUserFieldChecked;
        public event EventHandler<KnownMeterEntry> Discovered;
        public event EventHandler<KnownMeterEntry> Resolved;
        public event EventHandler<DuplicateResolutionEventArgs> DuplicateFound;
        #endregion

        /// <summary>
        /// Runs the base initialization first, then calls UpdateParent on every entry that Items
        /// holds afterwards.
        /// </summary>
        protected override void InitializeItems()
        {
            base.InitializeItems();
            foreach(var item in Items)
            {
                item.UpdateParent();
            }
        }

        public void Convert()
        {
            // Candidates are picked before the lock is taken. Each one is checked again inside the
            // lock, so an entry already reset to the default port by then is not reported as
            // changed twice.
            var entriesToConvert = Items.Where(_ => _.TcpPort != KnownMeterEntry.DefaultTcpPort).ToList();

            using (_mutex.Lock())
            {
                foreach (var toConvert in entriesToConvert)
                {
                    if (toConvert.TcpPort != KnownMeterEntry.DefaultTcpPort)
                    {
                        toConvert.TcpPort = KnownMeterEntry.DefaultTcpPort;
                        ItemChanged(this, toConvert);
                    }
                }
            }
        }

        /// <summary>
        /// The sign of an id chooses the lookup. A positive id matches Id, and a negative id
        /// becomes a MeterUniqueId that is matched on UniqueId. A targetId of 0 means the root of
        /// project projId. If the item or the target is missing, the call ends with no change.
        /// </summary>
        public void MoveItem(int id, int targetId, int projId)
        {
            using (_mutex.Lock())
            {
                //We do not want to move the item if targetId is part of the item's branch
                if (HasParent(targetId, id))
                {
                    return;
                }

                KnownMeterEntry item = null, target = null;

                if (id > 0)
                {
                    item = Items.FirstOrDefault(x => x.Id == id);
                }
                else
                {
                    var uniqueId = new MeterUniqueId(id);
                    item = Items.FirstOrDefault(x => x.UniqueId == uniqueId);
                }
                if (targetId == 0)
                {
                    target = new KnownMeterEntry() { ProjectId = projId };
                }
                else if (targetId > 0)
                {
                    target = Items.FirstOrDefault(_ => _.Id == targetId);
                }
                else
                {
                    MeterUniqueId targetUniqueId = new MeterUniqueId(targetId);
                    target = Items.FirstOrDefault(_ => _.UniqueId == targetUniqueId);
                }

                if (item == null || target == null)
                    return;

                // The branches are tried in order, so a project change wins. For example, dropping
                // item 5 from project 1 onto an entry in project 2 sets its ProjectId to 2 and
                // leaves its ParentId untouched.
                if (item.ProjectId != target.ProjectId)
                {
                    item.ProjectId = target.ProjectId;
                    ItemMoved(this, item);
                }
                else if (targetId <= 0 && id > 0)
                {
                    // Dropping a stored item onto the root of its own project hides it.
                    HideItem(id);
                }
                else if (targetId <= 0)
                {
                    // Here the id is zero or negative, so the entry is only excluded for this
                    // session; it is not added to the stored hidden set.
                    Exclude(id);
                }
                else if (item.ParentId != target.ParentId)
                {
                    // In the same project with a real target, the item takes the target's ParentId
                    // and becomes its sibling. For example, target 7 under parent 3 moves item 5
                    // from parent 2 to parent 3.
                    item.ParentId = target.ParentId;
                    ItemMoved(this, item);
                }
                else if (target.Id == 0)
                {
                    item.ParentId = 0;
                    item.ProjectId = target.ProjectId;
                    ItemMoved(this, item);
                }
            }
        }

        public void UpdateTcpItem(int id, string host, ushort port, bool? secure, bool fixedSite)
        {
            using (_mutex.Lock())
            {
                var item = Items.FirstOrDefault(_ => _.Id == id || (id < 0 && _.UniqueId == new MeterUniqueId(id)));
                if (item == null)
                    return;

                item.TcpSecure = secure;
                item.TcpPort = port;
                item.TcpHostName = host;
                item.TcpFixedSite = fixedSite;

                ItemChanged(this, item);
            }
        }

        public void ForgetItem(int id)
        {
            lock (_mutex)
            {
                var entry = Items.FirstOrDefault(_ => _.Id == id);
                var info = Infos.FirstOrDefault(_ => _.Id == id);

                // The selection and the hidden mark for the id are cleared before the existence
                // check, so they are cleared even for an unknown id. The two store files are
                // written only when an entry or an info record exists.
                bool updateSelected = _storeProvider.SelectedStore.Selected.Any(_ => id == _);
                if (updateSelected)
                    _storeProvider.SelectedStore.Selected.Remove(id);
                _storeProvider.DataStore.Hidden.Remove(id);

                if (entry == null && info == null)
                    return;

                if (updateSelected)
                    _storeProvider.SelectedStore.WriteDataFile();
                _storeProvider.DataStore.WriteDataFile();

                if (entry != null)
                    Items.Remove(entry);
                if (info != null)
                    Infos.Remove(info);
                // The entry is null when only the info record existed, and that null is what the
                // notification receives.
                ItemForgotten(this, entry);
            }
        }

        public void Exclude(int id)
        {
            lock (_mutex)
            {
                // The exclusion raises the discovered notification. The entry passed is null when
                // no item has this Id.
                if (_tempExcluded == null)
                    _tempExcluded = new HashSet<int>();

                var entry = Items.FirstOrDefault(_ => _.Id == id);
                _tempExcluded.Add(id);
                ItemDiscovered(this, entry);
            }
        }

        public void HideItem(int id)
        {
            lock (_mutex)
            {
                // Unlike Exclude, this persists the hidden id at once. The notification is raised
                // even when no entry has this id.
                _storeProvider.DataStore.Hidden.Add(id);
                _storeProvider.DataStore.WriteDataFile();

                var entry = Items.FirstOrDefault(_ => _.Id == id);
                ItemHidden(this, entry);
            }
        }

        public void ExcludeAllForAutoDownload()
        {
            lock (_mutex)
            {
                if (_tempExcluded == null)
                    _tempExcluded = new HashSet<int>();

                // Takes every download-list id whose AutoDownload is anything other than None. The
                // notification then covers every item in the set, including items excluded
                // earlier.
                var toExclude = DownloadList.Where(_ => _.AutoDownload != DownloadEvent.None).Select(_ => _.Id).ToList();
                _tempExcluded.UnionWith(toExclude);
                ItemsDiscovered(this, Items.Where(_ => _tempExcluded.Contains(_.Id)));
            }
        }

        public void NicknameItem(int id, string nickname)
        {
            lock (_mutex)
            {
                var entry = Items.FirstOrDefault(_ => _.Id == id);
                if (entry == null)
                    return;

                // The in-memory nickname, the stored nickname and the data file are all updated
                // before listeners are notified.
                entry.Nickname = nickname;

                _storeProvider.DataStore.WriteNickname(entry.Id, nickname);
                _storeProvider.DataStore.WriteDataFile();

                ItemNicknameChanged(this, entry);
            }
        }

        /// <summary>
        /// Sets the known meter's download policy and writes it to the download store. An unknown
        /// id is ignored. The store is written only when the entry exists.
        /// </summary>
        public void SetAutoDownload(int id, DownloadEvent autoDownload, bool autoDelete)
        {
            lock (_mutex)
            {
                var entry = Items.FirstOrDefault(_ => _.Id == id);
                if (entry == null)
                    return;

                entry.AutoDownload = autoDownload;
                entry.AutoDelete = autoDelete;

                _storeProvider.DownloadStore.WriteAutoDownload(entry);

                _storeProvider.DownloadStore.WriteDataFile();
            }
        }

        //A little extra protection from crashing
        public void ResolveDuplicate(KnownMeterEntry original, KnownMeterEntry unresolved)
        {
            // The entry is looked up again by UniqueId because the unresolved instance passed in
            // may have left Items. An entry that is gone or already resolved is left alone, but
            // the resolved notification is still raised with the original.
            using (_mutex.Lock())
            {
                //Check to make sure the item is still in the items
                var toResolve = Items.FirstOrDefault(_ => _.UniqueId == unresolved.UniqueId);
                //If it is present and has not been resolved
                if (toResolve != null && toResolve.IsUnresolved)
                {
                    //Mark it as resolved and update the ParentId
                    toResolve.IsUnresolved = false;
                    // The duplicate ends up as a child of the original entry.
                    toResolve.ParentId = original.Id;
                }

                ItemResolved(this, original);
            }
        }

        public void UpdateMeterType(int id, MeterType newMeterType)
        {
            //Update the item.
            lock (_mutex)
            {
                // Writes the data store but calls no notification helper. An unknown id changes
                // nothing.
                var item = Items.FirstOrDefault(_ => _.Id == id);
                if(item != null)
                {
                    item.MeterType = newMeterType;
                    _storeProvider.DataStore.WriteDataFile();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This guard turns repeated Dispose calls into no-ops, so base.Dispose runs only once.
            if (_isDisposed)
                return;

            _isDisposed = true;

            base.Dispose(disposing);
        }
    }
}
