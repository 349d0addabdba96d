/*
 * Captures a photo or video with the MAUI media picker, copies the captured file's bytes into a
 * memory stream the caller supplies, and returns the file's name. Both methods return an empty
 * string when capture is unsupported, when no file comes back, or when any exception is thrown, so
 * callers must treat an empty result as "nothing captured".
 */
using Microsoft.Maui.Media;
using mibetix.shared;

namespace mibetix.NorsaVan;

public class CameraService : ICameraServiceInterface
{
    public async Task<string> startCamera(System.IO.MemoryStream localMemoryStream)
    {
        try
        {

            if (MediaPicker.Default.IsCaptureSupported)
            {
                var photo = await MediaPicker.Default.CapturePhotoAsync();

                if (photo != null)
                {
                    // copy the file into the memory stream
                    using var sourceStream = await photo.OpenReadAsync();
                    // Bytes are written from the stream's current position and it is not rewound,
                    // so the caller must reset Position before reading.
                    await sourceStream.CopyToAsync(localMemoryStream);
                    return photo.FileName;
                }
            }
        }

        catch (Exception e)
        {
            return "";
        }

        return "";
    }

    public async Task<string> startCameraVideo(System.IO.MemoryStream localMemoryStream)
    {
        try
        {

            if (MediaPicker.Default.IsCaptureSupported)
            {
                // This follows the same flow as startCamera but records video. If copying throws
                // midway, bytes already written stay in the stream while the result is empty.
                var photo = await MediaPicker.Default.CaptureVideoAsync();

                if (photo != null)
                {
                    // copy the file into the memory stream
                    using var sourceStream = await photo.OpenReadAsync();
                    await sourceStream.CopyToAsync(localMemoryStream);
                    return photo.FileName;
                }
            }
        }

        catch (Exception e)
        {
            return "";
        }

        return "";

    }
}
