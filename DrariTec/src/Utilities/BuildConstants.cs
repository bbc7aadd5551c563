/*
 * Supplies fixed build metadata (version, build type and year) through the build-constants
 * interface.
 */
using System;
using BrireTo.SDK.LorvaDex.Interface;

namespace DrariTec.Utilities
{
    public class BuildConstants : IBuildConstants
    {
        public string Version => "1.0";

        public string Type => "Release";

        public string Year => "2023";
    }
}
