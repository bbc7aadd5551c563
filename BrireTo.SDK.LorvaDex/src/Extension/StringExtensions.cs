namespace BrireTo.SDK.LorvaDex.Extensions {
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text.RegularExpressions;


    public static class StringExtensions {
        /// <summary>
        /// Both dot and underscore split version parts, e.g. "1.2_3.4".
        /// </summary>
        private static readonly char[] VersionNumberSeparators = {'.', '_'};

        /// <summary>
        /// Matches backslash, comma, dot and the symbols ! @ # $ % ? * in a name.
        /// </summary>
        public static readonly Regex InvalidNamePattern = new Regex(@"\\|\,|\!|\@|\#|\$|\%|\?|\*|\.");

        /// <summary>
        /// Marks text cut short.
        /// </summary>
        private const string Ellipsis = "...";

        /// <summary>
        /// The text itself when it has at most maxLength characters; otherwise its start followed by
        /// "...", maxLength characters in all (only the start when maxLength leaves no room for the
        /// dots).
        /// </summary>
        public static string TruncateWithEllipsis(this string text, int maxLength) {
            if (text == null || maxLength < 0 || text.Length <= maxLength) {
                return text;
            }
            return maxLength <= Ellipsis.Length
                ? text.Substring(0, maxLength)
                : text.Substring(0, maxLength - Ellipsis.Length) + Ellipsis;
        }

        /// <summary>
        /// A part of 9000 or more reads 0, in its own place.
        /// </summary>
        public static void SplitVersionString(
            this string version,
            out uint major,
            out uint minor,
            out uint revision,
            out uint build) {
            (major, minor, revision, build) = version.Split(VersionNumberSeparators).ToArray()
                                                      .Select(str => str.Where(char.IsNumber).ToArray())
                                                      .Select(charArray => string.Join(string.Empty, charArray))
                                                      .Where(numStr => numStr.Length > 0)
                                                      .Select(numStr => uint.Parse(numStr))
                                                      .Select(num => num < 9000 ? num : 0).ToList().ToValueTuple4();
        }

        /// <summary>
        /// Adds an ACL entry on the specified file for the specified account.
        /// </summary>
        public static void GrantAccessToFile(this string fileName) {
            // Get a FileSecurity object that represents the
            // current security settings
            var fSecurity = new FileSecurity(fileName, AccessControlSections.Access);

            // Add the FileSystemAccessRule to the security settings
            fSecurity.AddAccessRule(
                new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                    FileSystemRights.Modify,
                    AccessControlType.Allow));

            // Set the new access settings.
            new FileInfo(fileName).SetAccessControl(fSecurity);

            // A second pass runs only for read-only files, adding data-write rights for the
            // current Windows user.
            var fileInfo = new FileInfo(fileName);

            FileSecurity accessControl;
            accessControl = null;
            if (fileInfo.IsReadOnly) {
                accessControl = fileInfo.GetAccessControl(AccessControlSections.Access);
                // These flags share values with the file-side rights, so the grant includes
                // WriteData and ExecuteFile.
                var fileAccessFlags = (((FileSystemRights.ListDirectory |
                                         FileSystemRights.CreateFiles) |
                                        FileSystemRights.CreateDirectories) |
                                       FileSystemRights.WriteData) |
                                      FileSystemRights.ExecuteFile;
                var access =
                    new FileSystemAccessRule(
                        WindowsIdentity.GetCurrent().Name,
                        fileAccessFlags,
                        AccessControlType.Allow);
                // Windows-only API; it throws on other platforms.
                accessControl.ModifyAccessRule(AccessControlModification.Add, access, out var modified);
                fileInfo.SetAccessControl(accessControl);
            }
        }
    }
}
