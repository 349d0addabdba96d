// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Tewr.Blazor.FileReader
{
    public static class FileReaderServiceCollectionExtensions
    {
        /// <summary>Registers IFileReaderService, one per scope (the browser connection), with the given settings.</summary>
        public static IServiceCollection AddFileReaderService(this IServiceCollection services, Action<FileReaderServiceOptions> setOptions = null)
        {
            var options = new FileReaderServiceOptions();
            setOptions?.Invoke(options);
            services.AddSingleton(options);
            services.AddScoped<IFileReaderService, FileReaderService>();
            return services;
        }
    }
}
