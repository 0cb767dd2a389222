/*
 * Declares a WCF upload and download contract using message contracts, with file details in
 * required headers and the content as a stream body.
 */
using System;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IFileService
    {
        [OperationContract]
        RemoteFileInfo DownloadFile(DownloadRequest request);

        [OperationContract]
        void UploadFile(RemoteFileInfo request);

    }

    [MessageContract]
    public class DownloadRequest
    {
        [MessageBodyMember]
        public string FileName;
    }

    [MessageContract]
    public class RemoteFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName;
        [MessageHeader(MustUnderstand = true)]
        public long Length;
        [MessageHeader(MustUnderstand = true)]
        public string Path;
        /// <summary>
        /// WCF streaming allows only the Stream as a body member, so the other fields are sent as
        /// headers.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public System.IO.Stream FileByteStream;

        /// <summary>
        /// Closes the stream and clears the field, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }
}
