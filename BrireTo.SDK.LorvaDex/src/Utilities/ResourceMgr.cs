/*
 * Holds a package byte array and a resource dictionary in static fields behind write-only
 * properties. Each setter assigns the field on a task and waits for that task, so the field is set
 * once the setter returns.
 */
using System.Collections;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class ResourceMgr
    {
        private static byte[] _package;
        public static byte[] Package
        {
            set
            {
                var lockTask = System.Threading.Tasks.Task.Factory.StartNew(() => _package = value);
                lockTask.Wait();
            }
        }

        private static IDictionary _resources;
        public static IDictionary Resources
        {
            set
            {
                var lockTask = System.Threading.Tasks.Task.Factory.StartNew(() => _resources = value);
                lockTask.Wait();
            }
        }
        public static void MobileInitResource()
        {

        }
    }
}
