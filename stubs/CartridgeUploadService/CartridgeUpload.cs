// Stand-in for the cartridge upload web service, whose server can't be had: no address is called. It stores the
// uploaded .gwz bytes as <cartridge id>.gwz in the folder the environment variable CARTRIDGE_UPLOAD_FOLDER names
// (unset: CartridgeUpload in the temporary folder) and answers what it stored.
using System;
using System.IO;

namespace ZonesAuthor.CartridgeUploadService
{
    public class UploadResult
    {
        public string FileName;
        public string Message;
    }

    public class CartridgeUpload
    {
        public UploadResult UploadGWZFile(string cartridgeId, byte[] gwz, string user, string password, string unknown)
        {
            string folder = Environment.GetEnvironmentVariable("CARTRIDGE_UPLOAD_FOLDER") ?? Path.Combine(Path.GetTempPath(), "CartridgeUpload");
            UploadResult result = new UploadResult();
            result.FileName = Path.Combine(Directory.CreateDirectory(folder).FullName, cartridgeId + ".gwz");
            File.WriteAllBytes(result.FileName, gwz);
            result.Message = "Stored " + gwz.Length + " bytes as " + result.FileName;
            return result;
        }
    }
}
