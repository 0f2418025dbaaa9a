/*
 * Builds a temporary folder of version subfolders plus an edition-class subfolder, hosts
 * FileListAndDownloadService on a free localhost port, and queries it through a basicHttpBinding
 * client. It checks the latest version, the file list since a version, chunked reading of a file
 * and the edition-class calls. The host is closed and the folder deleted even when an assertion
 * fails.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using UpdateServer;
using WindowsFormUpdate.FileService;
using Xunit;
using FileInfo = WindowsFormUpdate.FileService.FileInfo;

public class FileServiceTests
{
    [Fact]
    public void ClientGetsLatestVersionFileListAndFileDataOverBasicHttp()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(folder, "1.0.0.0"));
        Directory.CreateDirectory(Path.Combine(folder, "1.2.0.0"));
        Directory.CreateDirectory(Path.Combine(folder, "1.10.0.0"));
        Directory.CreateDirectory(Path.Combine(folder, "3", "2.0.0.0"));
        File.WriteAllText(Path.Combine(folder, "1.0.0.0", "app.txt"), "first");
        File.WriteAllText(Path.Combine(folder, "1.2.0.0", "app.txt"), "second");
        File.WriteAllText(Path.Combine(folder, "1.2.0.0", "notes.txt"), "notes of 1.2");
        File.WriteAllText(Path.Combine(folder, "1.10.0.0", "app.txt"), "the newest app, read in chunks");
        File.WriteAllText(Path.Combine(folder, "3", "2.0.0.0", "edition.txt"), "edition 3");
        // Binding port 0 lets the system pick a free port. The listener is stopped again so that
        // the service host can take that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string address = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/FileService";
        listener.Stop();
        ServiceHost host = FileListAndDownloadService.Start(address, folder);
        try
        {
            IFileListAndDownloadService service = new ChannelFactory<IFileListAndDownloadService>(new BasicHttpBinding(), address).CreateChannel();
            Assert.Equal("1.10.0.0", service.GetLatestFileVersion());
            Assert.Empty(service.GetUpdateFileListByVersion("1.10.0.0"));
            FileInfo[] files = service.GetUpdateFileListByVersion("1.0.0.0").OrderBy(f => f.FileName).ToArray();
            Assert.Equal(new[] { "1.10.0.0/app.txt", "1.2.0.0/notes.txt" }, files.Select(f => f.FileName));
            MemoryStream data = new MemoryStream();
            // The 30-byte file arrives in 8-byte chunks at the running length, 8, 8, 8 and then 6
            // bytes, and an empty chunk ends the loop.
            for (byte[] chunk; (chunk = service.GetFileData(data.Length, files[0].FileName, 8)).Length > 0;)
            {
                data.Write(chunk, 0, chunk.Length);
            }
            Assert.Equal(files[0].Length, data.Length);
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "1.10.0.0", "app.txt")), data.ToArray());
            Assert.Equal("2.0.0.0", service.GetLatestFileVersionEx("3"));
            Assert.Equal("3/2.0.0.0/edition.txt", service.GetUpdateFileListByVersionAndEditionClass("1.0.0.0", 3).Single().FileName);
        }
        finally
        {
            host.Close();
            Directory.Delete(folder, true);
        }
    }
}
