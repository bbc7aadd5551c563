/*
 * Moves files between the host and a device over an ILDConnection. A stream is uploaded as a
 * two-part multipart post. Downloads arrive as JSON replies whose numeric-named properties are
 * blocks of BlockSize bytes, turned into bytes by MapToBytes. RequestFileAsync copies one reply
 * into a caller's buffer, while GetToStreamAsync keeps requesting and writing blocks to a stream
 * until a count, a position marker or a failure ends it.
 */
namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;

    public static class ConnectionExtensions {
        public static async Task<bool> PutFileAsync(
            this Stream source,
            string remoteName,
            VerbatimTransferFileType type,
            ILDConnection conn) {
            // The first part is empty text whose field name is the lowercased type and whose
            // filename is remoteName; the second part carries the stream.
            var fileTypeContent = new StringContent(string.Empty);
            var fileContent = new StreamContent(source);

            fileTypeContent.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
            fileTypeContent.Headers.Add(
                "Content-Disposition",
                $"form-data; name=\"{type.ToString().ToLower()}\"; filename=\"{remoteName}\"");

            // Reading source.Length needs a seekable stream.
            fileContent.Headers.ContentLength = source.Length;
            fileContent.Headers.Add("Content-Type", "application/octet-stream");
            fileContent.Headers.Add("Content-Disposition", $"form-data; name=\"{remoteName}\"; filename=\"{remoteName}\"");

            // The lowercased type and remoteName are repeated in the URL path, after
            // device_file_upload/.
            var query = $"device_file_upload/{type.ToString().ToLower()}/{remoteName}";

            var content = new MultipartFormDataContent("NextPartOrBust") {
                                                                             fileTypeContent,
                                                                             fileContent
                                                                         };
            var jsonResponse = await conn.PostExAsync(content, query).ConfigureAwait(false);

            return jsonResponse?.Success ?? false;
        }

        /// <summary>
        /// Requests the file via a web call.
        /// </summary>
        /// <param name="conn">
        /// The connection interface to use for the call.
        /// </param>
        /// <param name="path">
        /// The file path to be downloaded.
        /// </param>
        /// <param name="buffer">
        /// The buffer for the file data.
        /// </param>
        public static async Task<JObject> RequestFileAsync(this ILDConnection conn, string path, byte[] buffer) {
            var response = await conn.GetExAsync(path, 3000, 0, deviceFile:true, returnRawResults:true);

            // A missing reply or a body that is not JSON returns null and leaves buffer untouched.
            if (response == default || !response.Content().TryParseAsJson(out var json)) {
                return default;
            }

            // The numbered entries are the blocks; each goes to its place in the buffer.
            foreach (var block in json.Properties().Where(p => int.TryParse(p.Name, out _))) {
                var bytes = block.Value.MapToBytes();
                // Block 2 starts at byte 1024. Blocks that start past the buffer's end are skipped
                // and the last one is cut to fit, and a null buffer still gets the parsed JSON
                // returned.
                var at = int.Parse(block.Name) * BlockSize;
                if (buffer != null && at < buffer.Length) {
                    Array.Copy(bytes, 0, buffer, at, Math.Min(bytes.Length, buffer.Length - at));
                }
            }

            return json;
        }

        private const int BlockSize = 512;

        /// <summary>
        /// The reply's body as text: its content, else its bytes read as UTF-8.
        /// </summary>
        private static string Content(this IRawResponse response) =>
            response.ResponseContent as string
            ?? (response.Data == null ? null : System.Text.Encoding.UTF8.GetString(response.Data));

        public static async Task<bool> GetToStreamAsync(
            this ILDConnection conn,
            string file,
            Stream destination,
            long? size = null,
            long? offset = null,
            CancellationToken ct = default) {
            // Integer division gives the number of blocks to fetch, so a size of 5000 (also the
            // default) gives 9, and 512 gives 1.
            var width = (size ?? 5000L) / BlockSize;
            var pos = offset ?? 0L;

            var query = $"device_file_request/{file}";

            var buffers = new ConcurrentQueue<byte[]>();
            var key = 0;
            // tcs holds the final result. One retry path below schedules itself after a delay
            // without being awaited, so the caller waits on tcs rather than on the recursion. Each
            // branch that ends the chain sets it.
            var tcs = new TaskCompletionSource<bool>();
            var buffer = new byte[BlockSize];

            // blockCount is the number of blocks still expected. It drops by one for each
            // ready-state or empty reply and by the number of blocks in each data reply.
            async Task processItAsync(long blockCount) {
                if (blockCount == 0) {
                    tcs.SetResult(true);
                    return;
                }

                if (ct.IsCancellationRequested) {
                    tcs.SetResult(false);
                    return;
                }

                var response = await conn.GetExAsync(query, 3000, 0, deviceFile: true, returnRawResults: true)
                                         .ConfigureAwait(false);

                if (response == default) {
                    tcs.SetResult(false);
                    return;
                }

                var content = response.Content();

                if (!content.TryParseAsJson(out var responseJson)) {
                    tcs.SetResult(false);
                    return;
                }

                // The marker is read before RemovePosition runs below, because the later checks
                // and debug text still need it.
                var positionMarker = responseJson.Position();

                if (content.Length == 1) // response is a ready-state response
                {
                    await processItAsync(blockCount - 1).ConfigureAwait(false);
                    return;
                }

                var result = false;

                // A position value of zero or less ends with success, even when blocks are still
                // expected.
                if (positionMarker is JProperty jpm && (long)jpm.Value <= 0) {
                    tcs.SetResult(true);
                    return;
                }

                responseJson = responseJson.RemovePosition();

                if (responseJson.Count == 0) {
                    // The debug text includes the marker without its leading brace, unless
                    // TryMatchStatus matches the reply against the query.
                    var markerText = responseJson.TryMatchStatus(query, out _)
                                         ? string.Empty
                                         : $"{positionMarker.ToString().TrimStart('{')}";

                    Debug.WriteLine($"Returned no data{markerText}");

                    // With width 9 and blockCount 7 this gives 3, so the first 512 bytes of buffer
                    // are written 3 times before moving on with one fewer block expected.
                    var actualBlockCount = width - blockCount + 1;

                    // If the device has made forward progress since this function started,
                    if (actualBlockCount > 0) {
                        for (; actualBlockCount-- > 0;) {
                            destination.Write(buffer, 0, BlockSize);
                        }

                        await processItAsync(blockCount - 1).ConfigureAwait(false);
                        return;
                    }

                    if (ct.IsCancellationRequested) {
                        tcs.SetResult(false);
                        return;
                    }

                    // Otherwise, unless cancelled, the same count is retried after 100 ms. The
                    // retry is not awaited, so this call returns at once and the retry later
                    // completes tcs.
                    await Task.Delay(100).ContinueWith(
                        async _ => { await processItAsync(blockCount).ConfigureAwait(false); });

                    return;
                }

                // Only numeric keys are kept, ordered as text, so "10" comes before "2".
                var positions = from System.Collections.Generic.KeyValuePair<string, JToken> entry in responseJson
                                where int.TryParse(entry.Key, out _)
                                orderby entry.Key ascending
                                select entry;

                // The buffer grows to hold every block of the reply, 512 bytes each.
                if (buffer.Length < positions.Count() * BlockSize) {
                    buffer = new byte[positions.Count() * BlockSize];
                }

                foreach (var position in positions) {
                    var buffTemp = position.Value.MapToBytes();
                    // Each block lands at its Index() times 512 and is cut to 512 bytes.
                    Array.Copy(buffTemp, 0, buffer, position.Index() * BlockSize, Math.Min(buffTemp.Length, BlockSize));
                }

                // A failed check logs the marker's description when there is one and ends with
                // false before any of this reply is written.
                if (!responseJson.CheckPositionMarker(width, out var marker)) {
                    var markerText = marker != null ? $": {marker.DescribePositionMarker()}" : string.Empty;
                    Debug.WriteLine($"Failed to find marker{markerText}");
                    tcs.SetResult(false);
                    return;
                }

                for (var i = 0; i < positions.Count(); i++) {
                    // Writes one full 512-byte slot per block from the start of buffer, in order,
                    // however short a block's data was.
                    destination.Write(buffer, i * BlockSize, BlockSize);
                }

                await processItAsync(blockCount - positions.Count()).ConfigureAwait(false);
            }

            // Starts with all width blocks expected. This await returns once the chain stops
            // recursing, and the result is then read from tcs.
            await processItAsync(width).ConfigureAwait(false);

            return await tcs.Task.ConfigureAwait(false);
        }
    }
}
