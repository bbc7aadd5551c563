using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Reading of a vibration meter file into a record named after the file and the meter.
    /// </summary>
    public partial class HvmTranslator
    {
        public HvmTranslator(IJobMapper jobMapper, ICompanyMapper companyMapper) : this()
        {
            JobMapper = jobMapper;
            CompanyMapper = companyMapper;
        }

        public override Tuple<ServiceReply, IDataFileInfo> TranslateFileComplete(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return Failure(ServiceResponse.BadFileName, $"File not found: {fileName}");
            }

            long length;
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    length = stream.Length;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return Failure(ServiceResponse.FileOpenFail, ex.Message);
            }

            var record = new HvmRecord();
            SetFileInfo(record, fileName, length);
            if (!string.IsNullOrEmpty(MachineName))
            {
                record.Model = MachineName;
            }

            var info = CreateDataFileInfo(0, 0, new[] { ((ILDRecord)record, 0L, length) });
            return Tuple.Create(new ServiceReply(ServiceResponse.Success, string.Empty), info);
        }
    }
}
