/*
 * WCF message contract for streaming a file: the name and length go in headers the receiver must
 * understand, and the stream forms the body.
 */
using System;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [MessageContract]
    public class RemoteFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName;
        [MessageHeader(MustUnderstand = true)]
        public long Length;
        [MessageBodyMember(Order = 1)]
        public System.IO.Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                // Setting the stream to null makes a second Dispose call do nothing.
                FileByteStream = null;
            }
        }
    }
}
