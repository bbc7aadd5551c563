using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.ObviRa.Utilities
{
    /// <summary>
    /// A request for <see cref="NetComm"/>: a query path, and a body when it is posted. A plain
    /// string converts to a query command.
    /// </summary>
    public abstract class NetCommand : IDisposable
    {
        private bool _isDisposed;

        protected NetCommand(string query, HttpContent content = null)
        {
            if (string.IsNullOrWhiteSpace(query))
                throw new ArgumentException("A command needs a query.", nameof(query));

            Query = query;
            Content = content;
        }

        public string Query { get; }

        /// <summary>
        /// The body to post; null sends the query as a GET.
        /// </summary>
        public HttpContent Content { get; }

        /// <summary>
        /// True when the query names a file on the meter.
        /// </summary>
        public virtual bool IsDeviceFile => false;

        /// <summary>
        /// True when the reply is wanted as it came, not parsed as JSON.
        /// </summary>
        public virtual bool ReturnsRaw => false;

        public static implicit operator NetCommand(string query) => new QueryCommand(query);

        public override string ToString() => Query;

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            if (disposing)
                Content?.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A command that is only its query.
    /// </summary>
    public sealed class QueryCommand : NetCommand
    {
        public QueryCommand(string query)
            : base(query)
        {
        }
    }

    /// <summary>
    /// Reads <see cref="BlockSize"/> bytes of a file on the meter from <see cref="Offset"/>.
    /// </summary>
    public sealed class GetFileCommand : NetCommand
    {
        public GetFileCommand(string fileName, int offset, int blockSize)
            : base(CommConstants.GET_FILE + "/" + Uri.EscapeDataString(fileName ?? throw new ArgumentNullException(nameof(fileName)))
                   + "?offset=" + offset.ToString(CultureInfo.InvariantCulture)
                   + "&size=" + blockSize.ToString(CultureInfo.InvariantCulture))
        {
            if (offset < 0)
                throw new ArgumentOutOfRangeException(nameof(offset));
            if (blockSize <= 0)
                throw new ArgumentOutOfRangeException(nameof(blockSize));

            FileName = fileName;
            Offset = offset;
            BlockSize = blockSize;
        }

        public string FileName { get; }

        public int Offset { get; }

        public int BlockSize { get; }

        public override bool IsDeviceFile => true;

        public override bool ReturnsRaw => true;
    }

    /// <summary>
    /// Posts settings to the meter as a JSON object of name and value.
    /// </summary>
    public sealed class SetSettingsCommand : NetCommand
    {
        public SetSettingsCommand(JObject settings)
            : base(CommConstants.SET_SETTINGS,
                   new StringContent((settings ?? throw new ArgumentNullException(nameof(settings))).ToString(Newtonsoft.Json.Formatting.None), Encoding.UTF8, "application/json"))
        {
            Settings = settings;
        }

        public JObject Settings { get; }
    }
}
