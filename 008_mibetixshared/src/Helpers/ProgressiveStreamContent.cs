/*
 * Sends a seekable stream as an HTTP body in chunks of a caller-chosen size. After each chunk it
 * raises OnProgress with the bytes written so far and a whole-number percentage of the stream's
 * Length. The synchronous path disposes the source stream when done; the asynchronous path leaves
 * it open and pauses 250 ms after each chunk.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace mibetix.shared.Helpers
{
    public class ProgressiveStreamContent:StreamContent
    {
        public Stream _fileStream;
        private readonly int _maxBuffer = 4096;

        public ProgressiveStreamContent(Stream stream, int maxBuffer,
                                        Action<long, double> onProgress) : base(stream)
        {
            _fileStream = stream;
            _maxBuffer = maxBuffer;
            OnProgress = onProgress;
        }

        public event Action<long, double> OnProgress;

        protected override void SerializeToStream(Stream stream,
            TransportContext context, CancellationToken cancellationToken)
        {
            var buffer = new byte[_maxBuffer];
            // Reading Length requires a seekable stream; a non-seekable one throws here before
            // anything is sent.
            var total = _fileStream.Length;

            long uploaded = 0;

            // The using disposes _fileStream after the last chunk, so this content cannot be
            // serialized a second time.
            using (_fileStream)
            {
                while (true)
                {
                    var length = _fileStream.Read(buffer, 0, _maxBuffer);

                    if (length <= 0) break;

                    uploaded += length;

                    // The division is done on longs before the conversion, so the percentage is
                    // truncated: 1,500 of 4,000 bytes gives 150000 / 4000 = 37, reported as 37.0.
                    var percentage = Convert.ToDouble((uploaded * 100) / _fileStream.Length);

                    stream.Write(buffer, 0, length);

                    OnProgress?.Invoke(uploaded, percentage);
                }
            }
        }

        protected override async Task SerializeToStreamAsync(Stream streams, TransportContext context)
        {
            var buffer = new byte[_maxBuffer];
            var total = _fileStream.Length;

            long uploaded = 0;
            double percentage = 0;

            while (true)
            {

                var length = await _fileStream.ReadAsync(buffer, 0, _maxBuffer);
                if (length <= 0) break;

                uploaded += length;

                percentage = Convert.ToDouble((uploaded * 100) / _fileStream.Length);

                await streams.WriteAsync(buffer.AsMemory(0, length));

                OnProgress?.Invoke(uploaded, percentage);

                // With a 4,096-byte buffer, a 40,960-byte stream has ten chunks and so takes at
                // least 2.5 s to send.
                await Task.Delay(250);

            }
        }
    }
}
