/*
 * WCF message contract whose body carries only the requested file name.
 */
using System.ServiceModel;

namespace JALNETRA.Services
{
    [MessageContract]
    public class DownloadRequest
    {
        [MessageBodyMember]
        public string FileName;
    }
}
