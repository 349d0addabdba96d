using System.IO;
using System.IO.Compression;
using System.Text;

namespace mibetix.shared.Helpers;

public static class ZippingService
{
	/// <summary>
	/// Copies src to dest in 4096-byte chunks until Read returns 0; neither stream is rewound,
	/// flushed or closed here.
	/// </summary>
	public static void CopyTo(Stream src, Stream dest) {
		byte[] bytes = new byte[4096];

		int cnt;

		while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0) {
			dest.Write(bytes, 0, cnt);
		}
	}

	public static string ZipStringGZ(string str) {
		using MemoryStream attachmentStream = new MemoryStream(Encoding.UTF8.GetBytes(str));
		using MemoryStream output = new MemoryStream();

		// The GZipStream must be disposed before output is read, since disposal writes the final
		// block and trailer.
		using (GZipStream gZipStream = new GZipStream(output, CompressionMode.Compress)) {
			CopyTo(attachmentStream, gZipStream);
		}

		// The gzip bytes are binary, so they are returned as Base64 text.
		byte[] bytes = output.ToArray();
		return Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Returns the gzip bytes of the UTF-8 encoding of str; UnzipGZ reverses it.
	/// </summary>
	public static byte[] ZipGZ(string str) {
		using MemoryStream attachmentStream = new MemoryStream(Encoding.UTF8.GetBytes(str));
		using MemoryStream output = new MemoryStream();

		using (GZipStream gZipStream = new GZipStream(output, CompressionMode.Compress)) {
			CopyTo(attachmentStream, gZipStream);
		}

		return output.ToArray();
	}

	public static byte[] UnzipGZ(byte[] bytes) {
		using MemoryStream attachmentStream = new MemoryStream(bytes);
		using MemoryStream transmitStream = new MemoryStream();

		// Input must be a complete gzip stream, or reading it throws.
		using (GZipStream gZipStream = new GZipStream(attachmentStream, CompressionMode.Decompress)) {
			transmitStream.Seek(0, SeekOrigin.Begin);
			CopyTo(gZipStream, transmitStream);
		}

		return transmitStream.ToArray();
	}

	/// <summary>
	/// Raw deflate at the fastest level, returned as Base64 so it can travel as text; Unzip
	/// reverses it.
	/// </summary>
	public static string ZipString(string uncompressedString) {
		byte[] compressedBytes;

		using (var uncompressedStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
		{
			using (var compressedStream = new MemoryStream())
			{
				// setting the leaveOpen parameter to true to ensure that compressedStream will not be closed when compressorStream is disposed
				// this allows compressorStream to close and flush its buffers to compressedStream and guarantees that compressedStream.ToArray() can be called afterward
				using (var compressorStream = new DeflateStream(compressedStream, CompressionLevel.Fastest, true))
				{
					uncompressedStream.CopyTo(compressorStream);
				}

				// call compressedStream.ToArray() after the enclosing DeflateStream has closed and flushed its buffer to compressedStream
				compressedBytes = compressedStream.ToArray();
			}
		}

		return Convert.ToBase64String(compressedBytes);
	}

	/// <summary>
	/// Expects Base64 of a raw deflate stream as made by ZipString, not gzip; returns the bytes,
	/// which the caller decodes as UTF-8.
	/// </summary>
	public static byte[] Unzip(string compressedString) {
		byte[] result;

		byte[] fromThis = Convert.FromBase64String(compressedString);

		using (var thisStream = new MemoryStream(fromThis))
		{
			using (var decompressorStream = new DeflateStream(thisStream, CompressionMode.Decompress))
			{
				using (var decompressedStream = new MemoryStream())
				{
					decompressorStream.CopyTo(decompressedStream);
					result = decompressedStream.ToArray();
				}
			}
		}

		return result;
	}
}
