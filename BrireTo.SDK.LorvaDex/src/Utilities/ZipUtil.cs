using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    // A helper class to support simple Zip operations. 
    // In release 1.0 only supports zip operations for root files. A root file is a file
    // that exists on the top level of the zip directory (not inside a child directory)
    // Mainly to support the operations needed for the SmartPhoneConfiguration.zip and
    // SpartanPhoneConfiguration.zip packages
    public static class ZipUtil
    {
        public static async Task<IList<string>> GetFileListAsync(string filePath)
        {
            return await ProcessEntriesAsync(filePath, null).ConfigureAwait(false);
        }

        public static async Task<IList<string>> UnZipFilesAsync(string filePath, string extractPath)
        {
            return await ProcessEntriesAsync(filePath, extractPath).ConfigureAwait(false);
        }

        // Lists the entries when no extract path is given, otherwise extracts them.
        private static async Task<IList<string>> ProcessEntriesAsync(string filePath, string extractPath)
        {
            // Filled inside Task.Run but read only after the await, so only one thread touches it
            // at a time.
            IList<string> result = new List<string>();

            // ZipFile works synchronously, so the work is moved off the caller's thread.
            await Task.Run(() => {
                using (ZipArchive archive = ZipFile.OpenRead(filePath))
                {
                    foreach (ZipArchiveEntry theEntry in archive.Entries)
                    {
                        // Only null selects listing. An empty string still extracts, and then
                        // Path.Combine leaves the bare file name, relative to the current
                        // directory.
                        if (extractPath == null)
                        {
                            // FullName keeps folder paths, so the listed names can differ from the
                            // extracted ones.
                            result.Add(theEntry.FullName);
                            continue;
                        }

                        // Folder entries have no file name and carry no data to extract.
                        if (string.IsNullOrEmpty(Path.GetFileName(theEntry.FullName)))
                        {
                            continue;
                        }

                        // exclude the path -- not really needed for Version 1.0
                        string extractFilePath = Path.Combine(extractPath, Path.GetFileName(theEntry.FullName));

                        using (Stream s = theEntry.Open())
                        using (FileStream fs = File.Create(extractFilePath))
                        {
                            int size = 2048;
                            byte[] data = new byte[size];
                            while (true)
                            {
                                // A count below the buffer size is normal; only 0 marks the end of
                                // the entry, so write just the bytes read.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    fs.Write(data, 0, size);
                                }
                                else
                                {
                                    // A file is listed only after its copy completes. If a read or
                                    // write throws, the exception surfaces from the await, no list
                                    // is returned, and files already written stay on disk.
                                    result.Add(extractFilePath);
                                    fs.Close();
                                    break;
                                }
                            }
                        }
                    }
                }
            });

            return result;
        }
    }
}
