using JALNETRA.Common;
using JALNETRA.DataTransfer;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{

    public class FileService : IFileService
    {
    
        /// <summary>
        /// The returned stream is not closed here. The transport reads it to send the body, and the
        /// stream is released afterwards.
        /// </summary>
        public RemoteFileInfo DownloadFile(DownloadRequest request)
        {
            //Variable a retornar
            RemoteFileInfo result = new RemoteFileInfo();
            try
            {
                //Con la variable filePath se indica como acceder al archivo en nuestro servicio web
                string filePath = GetPathInFolder(ConfigSettings.ReadConfigValue("FileDownloadFolder", "c:\\Uploadfiles"), request.FileName);
          
                //Se crea el objeto del archivo, donde se guarda información del archivo como el tamaño para poder retornarlo en las propiedades del result
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

                //Esto es por si el archivo no existe y nos de un error
                if (!fileInfo.Exists)
                    throw new System.IO.FileNotFoundException("File not found", request.FileName);



                //Se abre un stream en modo lectura y en el documento filePath
                System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                //Devuelve el nombre del archivo que recibió y devuelve el tamaño del arhcivo con el objeto fileInfo que se creó anteriormente
                result.FileName = request.FileName;
                // The length is taken from FileInfo before the stream is read, so the client knows
                // the size in advance.
                result.Length = fileInfo.Length;

                //El result se retorna
                result.FileByteStream = stream;

            }
            catch (Exception)
            {
                throw;
            }


            return result;
        }

        public void UploadFile(RemoteFileInfo request)
        {
            FileStream targetStream = null;
            Stream sourceStream = request.FileByteStream;

            string uploadFilePath = ConfigSettings.ReadConfigValue("FileUploadFolder", "C:\\upload\\");

            // FileMode.Create overwrites an existing file of the same name. FileShare.None blocks
            // other readers until the copy is finished.
            using (targetStream = new FileStream(GetPathInFolder(uploadFilePath, request.FileName),
                      FileMode.Create, FileAccess.Write, FileShare.None))
            {
                //read from the input stream in 65000 byte chunks

                const int bufferSize = 65000;
                byte[] buffer = new byte[bufferSize];
                int bytesRead;
                // Read returns 0 only at the end of the incoming stream. A shorter read is normal,
                // which is why only bytesRead bytes are written.
                while ((bytesRead = sourceStream.Read(buffer, 0, bufferSize)) > 0)
                {
                    // write to the output stream
                    targetStream.Write(buffer, 0, bytesRead);
                }
                // close streams
                targetStream.Close();
                sourceStream.Close();

            }
        }

        /// <summary>
        /// Resolves fileName under baseFolder and rejects any name that would leave the folder,
        /// such as one with "..\" or an absolute path.
        /// </summary>
        private static string GetPathInFolder(string baseFolder, string fileName)
        {
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The comparison ignores case because Windows paths are case-insensitive.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("File name must refer to a location inside the folder.");
            return fullPath;
        }

    }
}
