/*
 * Uploads images into a template's named slots ("logo", "frontpage", "backpage",
 * "descriptionImage", "descriptionImage2"), and holds static image-resizing helpers and a few
 * style handlers for the estimates design pane. A click handler saves the page, checks that a file
 * is selected and under 30 MiB, and passes it to the matching readFileFullInputFile* method. That
 * method asks the server to delete the slot's current image, buffers the file in memory and posts
 * it as multipart form data. While it posts, a progress callback drives pointerValue and the
 * loading dialog; afterwards the method reloads the slot's preview and raises the slot's change
 * callback. The shared source field links an upload to diagClosedLoad: cancelling it ends the
 * upload, and the reader then deletes the slot again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using static System.Formats.Asn1.AsnWriter;
using System.IO;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Processing;
using Blazored.LocalStorage;
using System.Threading.Channels;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.VisualBasic;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Net.Http.Json;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
	public partial class EstimatesDesignPane : ComponentBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// Click handler for the back-page slot; being async void, nothing awaits it and its
		/// exceptions do not reach the caller. 31457280 is 30 × 1024 × 1024 bytes, the same cap the
		/// reader passes to OpenReadStream, so the two limits agree.
		/// </summary>
		public async void UploadFileBack(MouseEventArgs args)
		{
			// The page is saved before the file check, so it is saved even when no file is
			// attached or the file is rejected.
			await saveSubmit();
			if (selectedFiletoUploadBack == null)
			{
				AlertDialogs.openDialog("No File", "No file attached");
			}
			else if (selectedFiletoUploadBack.Size < 31457280)
			{
				await readFileFullInputFileBack(selectedFiletoUploadBack);

			}
			else
			{
				AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
			}
			// A new id is assigned on every path (uploaded, rejected or empty), followed by a
			// re-render.
			inputFileId3 = Guid.NewGuid();
			StateHasChanged();
		}

		/// <summary>
		/// Same flow as UploadFileBack for the "descriptionImage" slot, ending by assigning a new
		/// inputFileId4.
		/// </summary>
		public async void UploadFileDesc(MouseEventArgs args)
		{
			await saveSubmit();
			if (selectedFiletoUploadDesc == null)
			{
				AlertDialogs.openDialog("No File", "No file attached");
			}
			else if (selectedFiletoUploadDesc.Size < 31457280)
			{
				await readFileFullInputFileDesc(selectedFiletoUploadDesc);

			}
			else
			{
				AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
			}
			inputFileId4 = Guid.NewGuid();
			StateHasChanged();
		}
		/// <summary>
		/// Same flow as UploadFileBack for the "descriptionImage2" slot, ending by assigning a new
		/// inputFileId5.
		/// </summary>
		public async void UploadFileDesc2(MouseEventArgs args)
		{
			await saveSubmit();
			if (selectedFiletoUploadDesc2 == null)
			{
				AlertDialogs.openDialog("No File", "No file attached");
			}
			else if (selectedFiletoUploadDesc2.Size < 31457280)
			{
				await readFileFullInputFileDesc2(selectedFiletoUploadDesc2);

			}
			else
			{
				AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
			}
			inputFileId5 = Guid.NewGuid();
			StateHasChanged();
		}

		/// <summary>
		/// Replaces the "descriptionImage" slot image with fileB and always returns true, so the
		/// result does not report whether the delete, upload or reload worked. The steps run in a
		/// fixed order: delete the old image, upload the new one, reload the preview, then delete
		/// again only if source was cancelled.
		/// </summary>
		public async Task<bool> readFileFullInputFileDesc(IBrowserFile fileB)
		{
			var newLine = Environment.NewLine;
			// Progress is reset to 0 and rendered before the one-second pause and before the
			// loading dialog opens.
			pointerValue = 0;
			StateHasChanged();

			StateHasChanged();

			await Task.Delay(1000);
			Guid guidfile = Guid.NewGuid();
			var extension = Path.GetExtension(fileB.Name).ToString();
			// Opens the loading dialog titled with the file name; diagClosedLoad closes this
			// dialog and cancels source.
			LoadingDialogs.openDialog(fileB.Name, 1, 1);
			source = new CancellationTokenSource();
			var json = new DeleteTemplateImagesData { name = "descriptionImage", templateID = PageData.TemplateID };
			await httpService.setToken();
			var token = new CancellationToken();
			var options3 = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128,

			};
			// The slot is cleared on the server before uploading, using a default
			// CancellationToken that never cancels, so cancelling source cannot stop this call;
			// the reply is read as a bool.
			var IDres4 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json, options3, token)).Content.ReadFromJsonAsync<bool>(options3);
				using (var MS = new MemoryStream())
				{
					// The whole file is copied into memory; OpenReadStream throws if the file is
					// larger than 31457280 bytes, the same limit the click handlers check.
					await fileB.OpenReadStream(31457280).CopyToAsync(MS);
					// After CopyToAsync the stream's position is at its end; seeking to 0 lets
					// StreamContent read the file from its first byte.
					MS.Seek(0, SeekOrigin.Begin);
					using var formData = new MultipartFormDataContent();
					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};



					// The second argument is 400096 when running on Android or iOS and 40096
					// elsewhere; the callback receives bytes sent and the total and turns them
					// into the progress value.
					var progressableStream = new ProgressableStreamContent(
						new StreamContent(MS),
						((OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) ? 400096 : 40096),
						async (sent, total) =>
						{
							double percentage = Convert.ToDouble((sent * 100) / total);
							// At 100 the dialog close is queued on the renderer; because closeLoad
							// is async void, InvokeAsync returns once closeLoad reaches its
							// one-second delay, so the callback carries on without waiting for the
							// dialog to close.
							if (percentage == 100)
							{
								await InvokeAsync(closeLoad);

							}


							pointerValue = Math.Round(percentage, 0);
							// Each report waits 100 ms and then re-renders through InvokeAsync,
							// which runs StateHasChanged on the component's dispatcher even when
							// the callback runs elsewhere.
							await Task.Delay(100);
							await InvokeAsync(StateHasChanged);
							Console.WriteLine("Uploading {0}/{1}", sent, total);

						});
					// The multipart file name carries the template id and the original name joined
					// by "~", e.g. template 42 with "photo.png" becomes "42~photo.png".
					string payload = PageData.TemplateID.ToString() + "~" +
						fileB.Name;



					// The part name is the slot name, the same string sent to
					// DeleteTemplateImages, so the delete and the upload address one slot.
					formData.Add(progressableStream, "descriptionImage", payload);
					await httpService.setToken();
					options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};
					// A fresh source replaces the one created earlier, and only its token is
					// passed to the upload; diagClosedLoad cancels whichever source the field
					// holds when it runs.
					source = new CancellationTokenSource();
					// A cancelled upload throws OperationCanceledException, which is swallowed so
					// that the reload and the cleanup delete below still run.
					try
					{
						var result = await (await _httpClient.PostAsync("/UploadTemplateImageToStorageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
					}
					catch (OperationCanceledException)
					{
					}
					// The 1.5 s pause, the preview reload, changeDesc and the flag run whether the
					// upload finished or was cancelled; only the delete after the using block
					// depends on cancellation.
					await Task.Delay(1500);
					await LoadImageDesc();
					changeDesc.Invoke(PageData.TemplateID);
					isdisabDesc = true;
				}
			// If the dialog was closed during the upload, the cancelled upload call is caught above
			// and the slot is deleted again so a partly written image is not kept.
			if (source.IsCancellationRequested)
			{

				var json2 = new DeleteTemplateImagesData { name = "descriptionImage", templateID = PageData.TemplateID };
				await httpService.setToken();
				var token2 = new CancellationToken();
				var options4 = new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128,

				};
				var IDres5 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json2, options4, token2)).Content.ReadFromJsonAsync<bool>(options4);
			}

			return true;
		}

		/// <summary>
		/// Same sequence as readFileFullInputFileDesc for the "descriptionImage2" slot, reloading
		/// through LoadImageDesc2, raising changeDesc2 and setting isdisabDesc2; it also always
		/// returns true.
		/// </summary>
		public async Task<bool> readFileFullInputFileDesc2(IBrowserFile fileB)
		{
			var newLine = Environment.NewLine;
			pointerValue = 0;
			StateHasChanged();

			StateHasChanged();

			await Task.Delay(1000);
			Guid guidfile = Guid.NewGuid();
			var extension = Path.GetExtension(fileB.Name).ToString();
			LoadingDialogs.openDialog(fileB.Name, 1, 1);
			source = new CancellationTokenSource();
			var json = new DeleteTemplateImagesData { name = "descriptionImage2", templateID = PageData.TemplateID };
			await httpService.setToken();
			var token = new CancellationToken();
			var options3 = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128,

			};
			var IDres4 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json, options3, token)).Content.ReadFromJsonAsync<bool>(options3);
				using (var MS = new MemoryStream())
				{
					await fileB.OpenReadStream(31457280).CopyToAsync(MS);
					MS.Seek(0, SeekOrigin.Begin);
					using var formData = new MultipartFormDataContent();
					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};



					var progressableStream = new ProgressableStreamContent(
						new StreamContent(MS),
						((OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) ? 400096 : 40096),
						async (sent, total) =>
						{
							double percentage = Convert.ToDouble((sent * 100) / total);
							if (percentage == 100)
							{
								await InvokeAsync(closeLoad);

							}


							pointerValue = Math.Round(percentage, 0);
							await Task.Delay(100);
							await InvokeAsync(StateHasChanged);
							Console.WriteLine("Uploading {0}/{1}", sent, total);

						});
					string payload = PageData.TemplateID.ToString() + "~" +
						fileB.Name;



					formData.Add(progressableStream, "descriptionImage2", payload);
					await httpService.setToken();
					options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};
					source = new CancellationTokenSource();
					try
					{
						var result = await (await _httpClient.PostAsync("/UploadTemplateImageToStorageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
					}
					catch (OperationCanceledException)
					{
					}
					await Task.Delay(1500);
					await LoadImageDesc2();
					changeDesc2.Invoke(PageData.TemplateID);
					isdisabDesc2 = true;
				}
			if (source.IsCancellationRequested)
			{

				var json2 = new DeleteTemplateImagesData { name = "descriptionImage2", templateID = PageData.TemplateID };
				await httpService.setToken();
				var token2 = new CancellationToken();
				var options4 = new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128,

				};
				var IDres5 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json2, options4, token2)).Content.ReadFromJsonAsync<bool>(options4);
			}

			return true;
		}

		/// <summary>
		/// Same sequence for the "backpage" slot, reached from UploadFileBack; it reloads through
		/// LoadImageBack, raises changeBack and sets isdisabBack.
		/// </summary>
		public async Task<bool> readFileFullInputFileBack(IBrowserFile fileB)
		{
			var newLine = Environment.NewLine;
			pointerValue = 0;
			StateHasChanged();

			StateHasChanged();

			await Task.Delay(1000);
			Guid guidfile = Guid.NewGuid();
			var extension = Path.GetExtension(fileB.Name).ToString();
			LoadingDialogs.openDialog(fileB.Name, 1, 1);
			source = new CancellationTokenSource();
			var json = new DeleteTemplateImagesData { name = "backpage", templateID = PageData.TemplateID };
			await httpService.setToken();
			var token = new CancellationToken();
			var options3 = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128,

			};
			var IDres4 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json, options3, token)).Content.ReadFromJsonAsync<bool>(options3);
				using (var MS = new MemoryStream())
				{
					await fileB.OpenReadStream(31457280).CopyToAsync(MS);
					MS.Seek(0, SeekOrigin.Begin);
					using var formData = new MultipartFormDataContent();
					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};



					var progressableStream = new ProgressableStreamContent(
						new StreamContent(MS),
						((OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) ? 400096 : 40096),
						async (sent, total) =>
						{
							double percentage = Convert.ToDouble((sent * 100) / total);
							if (percentage == 100)
							{
								await InvokeAsync(closeLoad);

							}


							pointerValue = Math.Round(percentage, 0);
							await Task.Delay(100);
							await InvokeAsync(StateHasChanged);
							Console.WriteLine("Uploading {0}/{1}", sent, total);

						});
					string payload = PageData.TemplateID.ToString() + "~" +
						fileB.Name;



					formData.Add(progressableStream, "backpage", payload);
					await httpService.setToken();
					options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};
					source = new CancellationTokenSource();
					try
					{
						var result = await (await _httpClient.PostAsync("/UploadTemplateImageToStorageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
					}
					catch (OperationCanceledException)
					{
					}
					await Task.Delay(1500);
					await LoadImageBack();
					changeBack.Invoke(PageData.TemplateID);
					isdisabBack = true;
				}
			if (source.IsCancellationRequested)
			{

				var json2 = new DeleteTemplateImagesData { name = "backpage", templateID = PageData.TemplateID };
				await httpService.setToken();
				var token2 = new CancellationToken();
				var options4 = new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128,

				};
				var IDres5 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json2, options4, token2)).Content.ReadFromJsonAsync<bool>(options4);
			}

			return true;
		}

		/// <summary>
		/// Same sequence for the "frontpage" slot, reloading through LoadImageCover, raising
		/// changeCover and setting isdisabCov.
		/// </summary>
		public async Task<bool> readFileFullInputFileCov(IBrowserFile fileB)
		{
			var newLine = Environment.NewLine;
			pointerValue = 0;
			StateHasChanged();

			StateHasChanged();

			await Task.Delay(1000);
			Guid guidfile = Guid.NewGuid();
			var extension = Path.GetExtension(fileB.Name).ToString();
			LoadingDialogs.openDialog(fileB.Name, 1, 1);
			source = new CancellationTokenSource();
			var json = new DeleteTemplateImagesData { name = "frontpage", templateID = PageData.TemplateID };
			await httpService.setToken();
			var token = new CancellationToken();
			var options3 = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128,

			};
			var IDres4 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json, options3, token)).Content.ReadFromJsonAsync<bool>(options3);
				using (var MS = new MemoryStream())
				{
					await fileB.OpenReadStream(31457280).CopyToAsync(MS);
					MS.Seek(0, SeekOrigin.Begin);
					using var formData = new MultipartFormDataContent();
					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};



					var progressableStream = new ProgressableStreamContent(
						new StreamContent(MS),
						((OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) ? 400096 : 40096),
						async (sent, total) =>
						{
							double percentage = Convert.ToDouble((sent * 100) / total);
							if (percentage == 100)
							{
								await InvokeAsync(closeLoad);

							}


							pointerValue = Math.Round(percentage, 0);
							await Task.Delay(100);
							await InvokeAsync(StateHasChanged);
							Console.WriteLine("Uploading {0}/{1}", sent, total);

						});
					string payload = PageData.TemplateID.ToString() + "~" +
						fileB.Name;



					formData.Add(progressableStream, "frontpage", payload);
					await httpService.setToken();
					options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};
					source = new CancellationTokenSource();
					try
					{
						var result = await (await _httpClient.PostAsync("/UploadTemplateImageToStorageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
					}
					catch (OperationCanceledException)
					{
					}
					await Task.Delay(1500);
					await LoadImageCover();
					changeCover.Invoke(PageData.TemplateID);
					isdisabCov = true;
				}
			if (source.IsCancellationRequested)
			{

				var json2 = new DeleteTemplateImagesData { name = "frontpage", templateID = PageData.TemplateID };
				await httpService.setToken();
				var token2 = new CancellationToken();
				var options4 = new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128,

				};
				var IDres5 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json2, options4, token2)).Content.ReadFromJsonAsync<bool>(options4);
			}

			return true;
		}

		/// <summary>
		/// Same sequence for the "logo" slot, except that which preview is reloaded depends on
		/// PageData.useDefaultLogo.
		/// </summary>
		public async Task<bool> readFileFullInputFile(IBrowserFile fileB)
		{
			var newLine = Environment.NewLine;
			pointerValue = 0;
			StateHasChanged();

			StateHasChanged();

			await Task.Delay(1000);
			Guid guidfile = Guid.NewGuid();
			var extension = Path.GetExtension(fileB.Name).ToString();
			LoadingDialogs.openDialog(fileB.Name, 1, 1);
			source = new CancellationTokenSource();
			var json = new DeleteTemplateImagesData { name = "logo", templateID = PageData.TemplateID };
			await httpService.setToken();
			var token = new CancellationToken();
			var options3 = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128,

			};
			var IDres4 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json, options3, token)).Content.ReadFromJsonAsync<bool>(options3);
				using (var MS = new MemoryStream())
				{
					await fileB.OpenReadStream(31457280).CopyToAsync(MS);
					MS.Seek(0, SeekOrigin.Begin);
					using var formData = new MultipartFormDataContent();
					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};



					var progressableStream = new ProgressableStreamContent(
						new StreamContent(MS),
						((OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) ? 400096 : 40096),
						async (sent, total) =>
						{
							double percentage = Convert.ToDouble((sent * 100) / total);
							if (percentage == 100)
							{
								await InvokeAsync(closeLoad);

							}


							pointerValue = Math.Round(percentage, 0);
							await Task.Delay(100);
							await InvokeAsync(StateHasChanged);
							Console.WriteLine("Uploading {0}/{1}", sent, total);

						});
					string payload = PageData.TemplateID.ToString() + "~" +
						fileB.Name;



					formData.Add(progressableStream, "logo", payload);
					await httpService.setToken();
					options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128,
					};
					source = new CancellationTokenSource();
					try
					{
						var result = await (await _httpClient.PostAsync("/UploadTemplateImageToStorageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
					}
					catch (OperationCanceledException)
					{
					}
					await Task.Delay(1500);
					// Any value other than true reloads through LoadDefaultImage; only true
					// reloads through LoadImage. changeLogo is raised in both branches.
					if (PageData.useDefaultLogo != true)
					{
						await LoadDefaultImage();
						changeLogo.Invoke(PageData.TemplateID);
					}
					else
					{
						await LoadImage();
						changeLogo.Invoke(PageData.TemplateID);
					}

					isdisab = true;
				}
			if (source.IsCancellationRequested)
			{

				var json2 = new DeleteTemplateImagesData { name = "logo", templateID = PageData.TemplateID };
				await httpService.setToken();
				var token2 = new CancellationToken();
				var options4 = new JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128,

				};
				var IDres5 = await (await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", json2, options4, token2)).Content.ReadFromJsonAsync<bool>(options4);
			}

			return true;
		}



		/// <summary>
		/// Closes the loading dialog, then cancels the current source, so an upload awaiting that
		/// token ends with OperationCanceledException and its reader deletes the slot again. The
		/// null check covers a call before any reader has created a source.
		/// </summary>
		public async void diagClosedLoad(bool args)
		{
			LoadingDialogs.closeDialog();

			if (source != null)
				source.Cancel();

		}

		/// <summary>
		/// Waits one second before closing the loading dialog, so at 100% the dialog stays visible
		/// briefly after the last progress report.
		/// </summary>
		protected async void closeLoad()
		{
			await Task.Delay(1000);
			await LoadingDialogs.closeDialog();
		}



		/// <summary>
		/// Re-encodes an image as JPEG at quality 90, scaled to the given width; a height of 0
		/// makes ImageSharp keep the aspect ratio, so 2000×1000 at width 500 becomes 500×250.
		/// Image.Load throws on data it cannot decode.
		/// </summary>
		public static MemoryStream ResizeImage2(byte[] imgArray, long width = 0)
		{
			var resizedOutputStream = new MemoryStream();
			using (Image image = Image.Load(imgArray, out IImageFormat format))
			{
				var resizeOptions = new SixLabors.ImageSharp.Processing.ResizeOptions();

				double maxWidth = width;



				image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), 0));
				var jpegEncoder = new JpegEncoder();
				jpegEncoder.Quality = 90;
				// After saving, the returned stream's position is at its end, so a caller must
				// seek to 0 before reading it.
				image.SaveAsJpeg(resizedOutputStream, jpegEncoder);

			}
			return resizedOutputStream;
		}


		/// <summary>
		/// Same scaling as ResizeImage2 but saved as PNG with the encoder's default settings, e.g.
		/// 1200×800 at width 300 gives a 300×200 PNG; the stream position is again left at its end.
		/// </summary>
		public static MemoryStream ResizeImage2PNG(byte[] imgArray, long width = 0)
		{
			var resizedOutputStream = new MemoryStream();
			using (Image image = Image.Load(imgArray, out IImageFormat format))
			{
				var resizeOptions = new SixLabors.ImageSharp.Processing.ResizeOptions();

				double maxWidth = width;


				image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), 0));
				var jpegEncoder = new PngEncoder();
				image.SaveAsPng(resizedOutputStream, jpegEncoder);

			}
			return resizedOutputStream;
		}






		/// <summary>
		/// Re-encodes as JPEG quality 90 at the image's own size: the resize and the crop both use
		/// the original width and height, so an 800×600 input gives an 800×600 output.
		/// </summary>
		public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
		{
			var resizedOutputStream = new MemoryStream();
			using (Image image = Image.Load(imgArray, out IImageFormat format))
			{
				var resizeOptions = new SixLabors.ImageSharp.Processing.ResizeOptions();

				double maxWidth = image.Width;
				double maxHeight = image.Height;



				image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight)).Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))));
				var jpegEncoder = new JpegEncoder();
				jpegEncoder.Quality = 90;
				image.SaveAsJpeg(resizedOutputStream, jpegEncoder);

			}
			return resizedOutputStream;
		}

		private int fontSizeValue { get; set; }

		/// <summary>
		/// Stores the picked colour's hex value, applies it through setColor, then passes an empty
		/// string to setColorScheme.
		/// </summary>
		private async Task onChange(ColorPickerEventArgs args)
		{
			colorValue = args.CurrentValue.Hex;
			setColor.Invoke(colorValue);
			setColorScheme.Invoke("");
		}

		/// <summary>
		/// The flags are tested in the order left, centre, right by separate ifs. If several are
		/// set the last one wins (right gives 2), and if none is set TitleAlign keeps its previous
		/// value before setTitleAlign is called.
		/// </summary>
		public async void selChangeT(Microsoft.AspNetCore.Components.ChangeEventArgs args)
		{
			if (leftSelectedT)
			{
				PageData.TitleAlign = 0;
			}
			if (centerSelectedT)
			{
				PageData.TitleAlign = 1;
			}
			if (rightSelectedT)
			{
				PageData.TitleAlign = 2;
			}
			setTitleAlign.Invoke(PageData.TitleAlign);
		}
	}
}
