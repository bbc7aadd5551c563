/*
 * Prepares lists of known meters and projects and writes them through the store provider, logging
 * to a log file fetched by class name. The list-processing methods set each meter's type and
 * project version, add meters through AddMeterIfNotAlreadyPresent, and reset TCP settings through
 * ApplyTcpConnectionSettings. Callers here pass that method no JSON node, so its defaults branch
 * applies. The two catalog scans turn each .json file name into a serial and write a download
 * entry for it, building one when the meter index has none. The Trim methods drop blank records,
 * and MigrateAutoDownloadConfigs copies download policies onto matching entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using BrireTo.SDK.BraviRa.Net;
using System.Net;
using System.Text.RegularExpressions;

namespace BrireTo.SDK.BraviRa.Utilities
{
    public partial class MeterListConverter
    {
        private IDataStoreProvider _storeProvider;
        private ILogFile _log;

        public MeterListConverter(IDataStoreProvider dataStoreProvider, ILogProvider logProvider)
        {
            _storeProvider = dataStoreProvider;
            // The log file is fetched once, and the Process methods write their summaries and
            // errors to it.
            _log = logProvider.GetLogFile("MeterListConverter");
        }

        public void TrimMeterNames(List<KnownMeterEntry> meterEntries)
        {
            // Drops null entries and entries whose serial number is null, empty or whitespace; the
            // list is changed in place.
            meterEntries.RemoveAll(_ => _ == null || string.IsNullOrWhiteSpace(_.SerialNumber));
        }

        public void TrimProjectNames(List<ProjectEntry> projectEntries)
        {
            // Drops null projects and projects whose Name is null, empty or whitespace, in place.
            projectEntries.RemoveAll(_ => _ == null || string.IsNullOrWhiteSpace(_.Name));
        }

        public void WriteCurrentProjects(List<ProjectEntry> projects)
        {
            //Reset the project identifier for all items.
            projects.ForEach(project =>
            {
                // Every project is marked Contemporary before the whole list goes to the project
                // store in a single write.
                project.ProjectVersion = ProjectVersion.Contemporary;
            });

            //Write to the downloaded projects config.
            _storeProvider.ProjectStore.WriteProjects(projects);
        }

        public void ProcessTabHeaderList(IList<IPAddress> networks, List<KnownMeterEntry> meters, List<ProjectEntry> projects)
        {
            // Iterates over a snapshot because AddMeterIfNotAlreadyPresent can append to meters.
            // Items appended during the loop are not visited again by it.
            foreach (var item in meters.ToList())
            {
                item.MeterType = EnumHelpers.CoerceToEnum<MeterType>(item.MeterOption);
                item.ProjectVersion = ProjectVersion.Legacy;
                AddMeterIfNotAlreadyPresent(meters, item);
                ApplyTcpConnectionSettings(networks, null, item);
            }
            // Runs after the loop, so it reaches every entry, including entries appended above.
            meters.ForEach(m => m.UpdateParent());
            // Projects with a ParentUpdateKey are rebuilt through MergeFromJson from their JSON
            // text. Results that are null, or whose Id is already in the list, are dropped, and
            // the rest are appended.
            projects.AddRange(projects.Where(_ => _.ParentUpdateKey.HasValue).ToList()
                                      .Select(project => Config.Project.MergeFromJson(true, project.ToJsonString())).ToArray()
                                      .Where(_ => _ != null && !projects.Any(__ => _.Id == __.Id)));
            // This loop runs after the merge, so the appended projects are marked Legacy as well.
            foreach (var item in projects)
            {
                item.ProjectVersion = ProjectVersion.Legacy;
            }

            // The summary is logged only when either list is empty. For example, 0 meters and 1
            // project logs "Processed 0 meters, 1 project."
            if (meters.Count == 0 || projects.Count == 0)
            {
                _log.WriteLine(string.Format("Processed {0} meter{1}, {2} project{3}.", meters.Count, meters.Count == 1 ? "" : "s",
                                                                                        projects.Count, projects.Count == 1 ? "" : "s"));
            }
        }

        public void ProcessHiddenMeterList(IList<IPAddress> networks, List<KnownMeterEntry> meters, List<ProjectEntry> projects)
        {
            foreach (var item in meters)
            {
                //Important to not write changes, as we're just getting this to write out old data.
                _storeProvider.DataStore.WriteDataFile(false);
            }
        }

        public void ProcessIpList(IList<IPAddress> networks, List<KnownMeterEntry> meters)
        {
            foreach (var item in meters.ToList())
            {
                // Every entry from this list is typed SPYDER before deduplication, so
                // AddMeterIfNotAlreadyPresent compares SPYDER against the type of any entry with
                // the same serial.
                item.MeterType = MeterType.SPYDER;
                AddMeterIfNotAlreadyPresent(meters, item);
                ApplyTcpConnectionSettings(networks, null, item);
            }

            // Logs only for an empty list, and then the text is always "Processed 0 Spyder
            // meters."
            if (meters.Count == 0)
            {
                _log.WriteLine(string.Format("Processed {0} Spyder meter{1}.", meters.Count, meters.Count == 1 ? "" : "s"));
            }
        }

        public void ProcessDownloadedFiles()
        {
            // Looks for *.json entries in the top level of the catalog directory only.
            var files = new DirectoryInfo(PathHelpers.CatalogDir).GetFileSystemInfos("*.json");
            foreach (var file in files)
            {
                try
                {
                    // Strips the extension to get the serial, so A123.json gives A123. Replace
                    // removes every occurrence of the extension text, not only the last one.
                    var serial = file.Name.Replace(file.Extension, "");
                    var entry = _storeProvider.DataStore.SearchMeterIndex(serial);
                    // A serial missing from the index gets a minimal LTC entry whose MeterOption
                    // is the serial's first character in upper case, so a123 gives A. An empty
                    // serial throws here and is handled by the catch below.
                    if (entry == null)
                    {
                        _log.WriteLine(string.Format("Meter {0} did not exist, creating entry.", serial));
                        //Use the meter index to create a partial entry
                        entry = new DownloadListItem()
                        {
                            SerialNumber = serial,
                            Id = new MeterUniqueId(serial).ToInt(),
                            MeterType = MeterType.LTC,
                            MeterOption = serial[0].ToString().ToUpper(),
                            AutoDownload = DownloadEvent.None,
                            AutoDelete = false
                        };
                    }
                    // Each file is written and flushed on its own, so a failure on a later file
                    // leaves the earlier ones saved.
                    _storeProvider.DataStore.WriteDownloadEntry(entry);
                    _storeProvider.DataStore.WriteDataFile();
                }
                catch (Exception ex)
                {
                    // The error is logged with a compact UTC timestamp, and the loop goes on to
                    // the next file.
                    _log.WriteLine(string.Format("{0}: Error importing downloaded meter entry: {1}",
                                                            DateTime.UtcNow.ToString("yyyyMMddTHHmmssZ"),
                                                            ex.Message));
                }
            }
        }

        /// <summary>
        /// Works like ProcessDownloadedFiles, except that a meter missing from the index takes its
        /// type and option from the remote server instead of defaulting to LTC. The new entry is
        /// also appended to meters.
        /// </summary>
        public void ProcessMeterCatalog(List<KnownMeterEntry> meters)
        {
            //Go through each json file and write a download data store entry for it.
            var files = new DirectoryInfo(PathHelpers.CatalogDir).GetFileSystemInfos("*.json");
            foreach (var file in files)
            {
                try
                {
                    var serial = file.Name.Replace(file.Extension, "");
                    var entry = _storeProvider.DataStore.SearchMeterIndex(serial);
                    if (entry == null)
                    {
                        _log.WriteLine(string.Format("Meter {0} did not exist, creating entry.", serial));

                        //Get some missing material from the remote server.
                        HttpResponse response = null;
                        using (response = Start<Base>(_startProcess, null).GetMeterTypeResponse(serial)) { }

                        // A missing response, or any status other than OK, skips this file and
                        // nothing is written for it.
                        if (response == null || response.Status != HttpResponseStatus.OK)
                        {
                            continue;
                        }

                        var remoteInfo = new JsonAccess(JsonAccess.Store.Response, response.AcceptData).Get<RemoteMeterInfo>(); ;
                        // A response body that yields no RemoteMeterInfo also skips the file.
                        if (remoteInfo == null)
                        {
                            continue;
                        }

                        //Use the meter index to create a partial entry
                        entry = new DownloadListItem()
                        {
                            SerialNumber = serial,
                            Id = new MeterUniqueId(serial).ToInt(),
                            MeterType = remoteInfo.Type,
                            MeterOption = remoteInfo.Option,
                            AutoDownload = DownloadEvent.None,
                            AutoDelete = false
                        };

                        //Also add the entry to the known meters list.
                        meters.Add(entry);
                    }
                    // Reached both for entries found in the index and for newly built ones; found
                    // entries are written back unchanged.
                    _storeProvider.DataStore.WriteDownloadEntry(entry);
                    _storeProvider.DataStore.WriteDataFile();
                }
                catch (Exception ex)
                {
                    _log.WriteLine(string.Format("{0}: Error importing downloaded meter entry: {1}",
                                                            DateTime.UtcNow.ToString("yyyyMMddTHHmmssZ"),
                                                            ex.Message));
                }
            }
        }

        public void MigrateAutoDownloadConfigs(IList<KnownMeterEntry> items)
        {
            //Iterate through all downloaded meters
            foreach (var meter in DownloadListItem.ReadDownloadedFiles())
            {
                //Check to see if there's an entry in the known meters list for this entry.
                var item = items.FirstOrDefault(_ => _.SerialNumber == meter.SerialNumber);
                // Only the first item with a matching serial receives the policies. Downloaded
                // meters with no matching item are ignored.
                if (item != null)
                {
                    //Migrate the AutoDownload and AutoDelete policies to that entry.
                    item.AutoDownload = meter.AutoDownload;
                    item.AutoDelete = meter.AutoDelete;
                }
            }
        }

        /// <summary>
        /// Only serials whose MeterUniqueId gives a negative int go on; a zero or positive result
        /// returns without adding anything.
        /// </summary>
        static void AddMeterIfNotAlreadyPresent(List<KnownMeterEntry> meters, KnownMeterEntry item)
        {
            //Ensure that each item has a valid serial number
            var uniqueId = new MeterUniqueId(item.SerialNumber);

            //Check if not a valid serial number
            if (uniqueId.ToInt() >= 0)
            {
                return;
            }

            // When an entry already has this serial, the item takes the larger MeterType of the
            // two and is appended anyway. Otherwise it is appended only if no entry has the item's
            // own serial.
            var meter = meters.FirstOrDefault(m => m.SerialNumber == uniqueId.SerialNumber);
            if (meter != null)
            {
                if (meter.MeterType > item.MeterType)
                {
                    //If the meters have same serial numbers, use the higher meter type
                    item.MeterType = meter.MeterType;
                }

                //Always add the meter
                meters.Add(item);
            }
            else if (!meters.Any(_ => _.SerialNumber == item.SerialNumber))
            {
                meters.Add(item);
            }
        }

        static void ApplyTcpConnectionSettings(IList<IPAddress> networks, JObject meter, KnownMeterEntry item)
        {
            // This branch reads host, port and isSecured from connection-options.remote. With a
            // null node, which every caller here passes, the settings reset to no host, the
            // default port and unknown security.
            if (meter != null && meter["connection-options"] != null && meter["connection-options"]["remote"] != null)
            {
                var host = meter["connection-options"]["remote"]["host"].Value<string>() + ":" + meter["connection-options"]["remote"]["port"].Value<string>();
                // An empty host and an empty port join to ":", which is turned into null.
                host = host == ":" ? null : host;
                var port = meter["connection-options"]["remote"]["port"].Value<int>();

                item.TcpSecure = meter["connection-options"]["remote"]["isSecured"].Value<bool>();
                // A port of zero or less falls back to the secure default when isSecured is true,
                // and to the plain default otherwise.
                item.TcpPort = (ushort)(port <= 0 ? (item.TcpSecure.HasValue && item.TcpSecure.Value ? KnownMeterEntry.DefaultSecureTcpPort : KnownMeterEntry.DefaultTcpPort) : port);
                item.TcpHostName = host;
            }
            else
            {
                item.TcpSecure = null;
                item.TcpPort = KnownMeterEntry.DefaultTcpPort;
                item.TcpHostName = null;
            }

            // TcpFixedSite is set only when a host name exists, so after a reset it keeps whatever
            // value it had before.
            if (!string.IsNullOrWhiteSpace(item.TcpHostName))
            {
                var ipv4RegEx = @"^(?:(?:25[0-5]|2[0-4]\d|[01]?\d\d?)\.){3}(?:25[0-5]|2[0-4]\d|[01]?\d\d?)";
                var hostNameParts = Regex.Split(Regex.Escape(item.TcpHostName), @"\.with-its\.");
                //If a [name].with-its.[version number] pattern was not present, use the supplied hostname
                if (hostNameParts.Length <= 1)
                {
                    IPAddress ip;
                    // A host that parses as an IP equal to one of networks is treated as a fixed
                    // site, and the method returns early.
                    if (IPAddress.TryParse(item.TcpHostName, out ip) && networks.Any(_ => _.Equals(ip)) == true)
                    {
                        item.TcpFixedSite = true;
                        return;
                    }
                    if (Regex.IsMatch(item.TcpHostName, ipv4RegEx) == true)
                    {
                        item.TcpFixedSite = true;
                    }
                    else
                    {
                        item.TcpFixedSite = false;
                    }
                }
                else
                {
                    item.TcpFixedSite = false;
                }
            }
        }
    }
}
