/*
 * Publishes a sample cartridge, then checks the archive it produces and the upload; it also checks
 * that sign-in fails. Each test gets a temporary folder. The working directory is put back
 * afterwards, so a change made during publishing cannot leak into other tests.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.CartridgeUploadService;
using ZonesFramework;

/// <summary>Publishing through PublishUtils and signing in through UserInfo, as the main window calls them.</summary>
public class PublishTests : IDisposable
{
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    readonly string workingDirectory = Environment.CurrentDirectory;
    public void Dispose() { Environment.CurrentDirectory = workingDirectory; Directory.Delete(dir, true); }

    [Fact]
    public void PublishZipsTheCartridgeWithItsMediaAndUploadsThoseBytes()
    {
        string file = Path.Combine(dir, "walk.lua");
        Cartridge cart = RoundTripTests.Sample(file);
        new LuaOutput(cart).WriteData();
        // Three arbitrary bytes; only the file's presence matters, since it must end up in the
        // archive.
        File.WriteAllBytes(Path.Combine(dir, "square.jpg"), new byte[] { 1, 2, 3 });
        // Points the upload folder inside the temporary folder, so whatever lands there is removed
        // along with it.
        Environment.SetEnvironmentVariable("CARTRIDGE_UPLOAD_FOLDER", Path.Combine(dir, "uploads"));
        UploadResult result = null;

        // result is filled through the ref parameter.
        PublishUtils.CompactPublish(cart, file, false, false, "ann", "secret", ref result);

        // The archive is expected beside the Lua file, named after the cartridge and ending in
        // .gwz.
        string gwz = Path.Combine(dir, "Town Walk.gwz");
        using (ZipArchive zip = new ZipArchive(File.OpenRead(gwz)))
            Assert.Equal(new[] { "walk.lua", "square.jpg" }, zip.Entries.Select(entry => entry.FullName));
        // The uploaded file must match the archive byte for byte.
        Assert.Equal(File.ReadAllBytes(gwz), File.ReadAllBytes(result.FileName));
    }

    [Fact]
    public void SignInIsRefused()
    {
        Assert.False(UserInfo.Instance.Login(UserInfo.Instance, "ann", "secret"));
        Assert.False(UserInfo.Instance.IsLoggedIn);
        Assert.Equal(Guid.Empty, UserInfo.Instance.SessionKey);
    }
}
