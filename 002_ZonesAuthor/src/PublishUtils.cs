/*
 * Packs the cartridge file and every media file that exists on disk into a .gwz zip archive next
 * to it. It then reads the archive back into memory and uploads it to the cartridge upload web
 * service, handing the service's answer back through the ref result. Progress goes out through the
 * static OnProgress event, and any failure is rethrown with the last progress message in front of
 * it.
 */
using System;
using ZonesFramework;
using ZonesAuthor;
using ZonesAuthor.CartridgeUploadService;
using System.Web.Services;
using System.IO;

namespace ZonesAuthor
{
	class PublishUtils
	{
		private const string SYVARCARTRIDGECOMPLETE = "CartridgeComplete";
		public delegate void ProgressUpdateHandler(string message);
		public static event ProgressUpdateHandler OnProgress;

		/// <summary>
		/// Returns true whatever cartridge is passed.
		/// </summary>
		public static bool CartridgeCompleteExists(Cartridge cartridge)
		{
			return true;
		}

		public static void CompactPublish(Cartridge cartridge, string filename, bool bLocal, bool TestMode, string uname, string pw, ref CartridgeUploadService.UploadResult result)
		{
			string message = string.Empty;
			try
			{
				message = "Publishing your Cartridge File";

				if (OnProgress != null)
					OnProgress(message);

				nsoftware.IPWorksZip.Zip compactZip = new nsoftware.IPWorksZip.Zip();
				// The publish date is set on the cartridge passed in, while the archive name and
				// upload id come from CartridgeData.Instance.Cartridge.
				cartridge.PublishDate = System.DateTime.Now;
				string directory = System.IO.Path.GetDirectoryName(filename);
				// Changes the process-wide current directory to the cartridge file's folder.
				System.IO.Directory.SetCurrentDirectory(directory);
				// Colons are removed because Windows file names cannot contain them, so a
				// cartridge named "Quest: One" becomes "Quest One.gwz" in the same folder.
				string name = ((ZObject)CartridgeData.Instance.Cartridge).Name.Replace(":", "");
				compactZip.ArchiveFile = System.IO.Path.Combine(directory, (name) + ".gwz");
				compactZip.IncludeFiles(filename);
				foreach (ZMedia cmedia in ((System.Collections.ArrayList)CartridgeData.Instance.Cartridge.Media))
				{
					foreach (ZMediaObject zmediaobj in ((System.Collections.ArrayList)cmedia.ZMediaObjects))
					{
						// Media entries whose file is missing are left out of the archive without
						// any error.
						if (System.IO.File.Exists(zmediaobj.Filename) == true)
						{
							compactZip.IncludeFiles(zmediaobj.Filename);
						}
					}
				}
				compactZip.Compress();
				System.Byte[] cart = new System.Byte[1];
				{
					{
						System.IO.Stream reader = new System.IO.FileStream(compactZip.ArchiveFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
						cart = new System.Byte[reader.Length];
						// The whole archive is read into one array sized to the stream length, and
						// that array is what the service receives.
						reader.Read(cart, 0, ((int)(reader.Length)));
						reader.Close();

						{
							CartridgeUploadService.CartridgeUpload service = new CartridgeUploadService.CartridgeUpload();
							//file upload through service
							result = service.UploadGWZFile(((ZObject)CartridgeData.Instance.Cartridge).Id.ToString(), cart, uname, pw, "");
						}
					}
				}
			}
			catch(Exception e)
			{
				// Every exception is rewrapped, so callers see the progress message, a line break
				// and the inner message, but not the original exception type.
				throw new Exception(message + "\r\n" + e.Message);
			}
		}
	}
}
