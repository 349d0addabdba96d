/*
 * Wraps another HttpContent and reports upload progress. The constructor copies the inner
 * content's headers. SerializeToStreamAsync pumps the inner stream into the request stream through
 * a fixed buffer and, after every chunk, calls the callback with the bytes read so far and the
 * total. Dispose releases the inner content. Program posts such a wrapper inside a multipart form
 * and prints the percentage to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace mibetix.shared.Helpers
{
    public class ProgressableStreamContent : HttpContent
    {
        /// <summary>
        /// 20,480 bytes per read, so a 100,000-byte body goes out as four full chunks and one of
        /// 18,080.
        /// </summary>
        private const int defaultBufferSize = 4096 * 5;

        private HttpContent content;
        private int bufferSize;
        private Action<long, long> progress;

        public ProgressableStreamContent(HttpContent content, Action<long, long> progress) : this(content, defaultBufferSize, progress)
        {
        }

        public ProgressableStreamContent(HttpContent content, int bufferSize, Action<long, long> progress)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            if (bufferSize <= 0)
            {
                throw new ArgumentOutOfRangeException("bufferSize");
            }

            this.content = content;
            this.bufferSize = bufferSize;
            this.progress = progress;

            foreach (var h in content.Headers)
            {
                Headers.Add(h.Key, h.Value);
            }
        }

        protected override Task SerializeToStreamAsync(System.IO.Stream stream, TransportContext context)
        {
            return Task.Run(async () =>
            {
                var buffer = new Byte[this.bufferSize];
                long size;
                this.TryComputeLength(out size);
                var uploaded = 0;

                using (var sinput = await content.ReadAsStreamAsync())
                {
                    while (true)
                    {
                        var length = sinput.Read(buffer, 0, buffer.Length);
                        if (length <= 0) break;

                        uploaded += length;
                        // Each chunk waits 10 ms, and the callback runs before the chunk is
                        // written, so the count it reports is bytes read rather than bytes already
                        // sent.
                        await Task.Delay(10);
                        this.progress?.Invoke(uploaded, size);

                        stream.Write(buffer, 0, length);
                        stream.Flush();
                    }
                }

                stream.Flush();
            });
        }

        /// <summary>
        /// Always returns true; when the inner content has no Content-Length, the reported total is
        /// 0.
        /// </summary>
        protected override bool TryComputeLength(out long length)
        {
            length = content.Headers.ContentLength.GetValueOrDefault();
            return true;
        }

        /// <summary>
        /// The wrapper owns the inner content, so disposing it, or the multipart form holding it,
        /// also disposes the wrapped StreamContent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                content.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal class Program
    {
        private static void Main(string[] args)
        {
            // upload is async void and is not awaited; ReadKey keeps the process alive while it
            // runs.
            upload();
            Console.ReadKey();
        }

        private static async void upload()
        {
            using (var client = new HttpClient())
            using (var multiForm = new MultipartFormDataContent())
            {
                client.Timeout = TimeSpan.FromMinutes(5);

                // Column 1 of the top row is overwritten on each call; for example, 40,960 of
                // 102,400 bytes prints 40.
                var file = new ProgressableStreamContent(new StreamContent(File.OpenRead("C://t.txt")), (sent, total) =>
                {
                    Console.SetCursorPosition(1, 0);
                    Console.WriteLine("\bUploading " + (sent / (float)total * 100f).ToString());
                });

                multiForm.Add(file, "document", "1.txt");
                multiForm.Add(new StringContent("value"), "key");

                var response = await client.PostAsync("https://example.com/upload", multiForm);
                Console.WriteLine(response.StatusCode);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine(await response.Content.ReadAsStringAsync());
                }
            }
        }
    }
}
