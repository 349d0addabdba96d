/*
 * Two plain payloads keyed by file name and compID. The first carries the file bytes with version,
 * approval and signature details. The second carries only file name, compID, version and the isInv
 * flag.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;


namespace mibetix.shared.ModelsEx
{
    public class uploadWebFileAzureDB12Anon
    {
        /// <summary>
        /// Raw file content, held by reference and not copied by this class.
        /// </summary>
        public byte[]? fileB
        {
            get;
            set;
        }

        public string? fileName
        {
            get;
            set;
        }

        public string? compID
        {
            get;
            set;
        }

        /// <summary>
        /// A string, not a number, so any version comparison depends on how callers parse it.
        /// </summary>
        public string maxVersion
        {
            get;
            set;
        }

        public int approvedStatus
        {
            get;
            set;
        }

        public string sigName
        {
            get;
            set;
        }

        public int sigID
        {
            get;
            set;
        }

        public bool isInv
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Same key fields as above, but without bytes, approval or signature data.
    /// </summary>
    public class uploadWebFileAzureDB12AnonViewed
    {
        public string? fileName
        {
            get;
            set;
        }

        public string? compID
        {
            get;
            set;
        }

        public string maxVersion
        {
            get;
            set;
        }


        public bool isInv
        {
            get;
            set;
        }

    }
}
