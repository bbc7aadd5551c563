/*
 * Implements the recycle bin by deleting paths outright, for both files and directories.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace DrariTec.Utilities
{
    public class RecycleBinMobile : IRecycleBin
    {
        private readonly GalaSoft.MvvmLight.Ioc.SimpleIoc _container;

        public RecycleBinMobile(GalaSoft.MvvmLight.Ioc.SimpleIoc container)
        {
            _container = container;
        }

        /// <summary>
        /// A phone has no recycle bin: the file is deleted.
        /// </summary>
        public void Delete(string path)
        {
            // A file is checked first; a directory is removed with all its contents because the
            // recursive flag is true, and a path that is neither is left alone without error.
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
            else if (System.IO.Directory.Exists(path))
                System.IO.Directory.Delete(path, true);
        }
    }
}
