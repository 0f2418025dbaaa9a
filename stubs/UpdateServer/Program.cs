// Stand-in for the update server, which is outside code and can't be had here. It hosts
// IFileListAndDownloadService over basicHttpBinding and serves the files of a folder that holds
// one subfolder per version (1.2.0.0, ...), and one subfolder per edition class laid out the same.
// Start: mono UpdateServer.exe http://localhost:8731/FileService FOLDER
namespace UpdateServer {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using WindowsFormUpdate.FileService;
    using FileInfo = WindowsFormUpdate.FileService.FileInfo;
    
    
    [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single)]
    public class FileListAndDownloadService : IFileListAndDownloadService {
        
        private readonly string root;
        
        public FileListAndDownloadService(string root) {
            this.root = Path.GetFullPath(root);
        }
        
        public static void Main(string[] args) {
            Start(args[0], args[1]);
            Console.WriteLine("Update server at {0} over {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
        
        public static ServiceHost Start(string address, string folder) {
            ServiceHost host = new ServiceHost(new FileListAndDownloadService(folder), new Uri(address));
            host.AddServiceEndpoint(typeof(IFileListAndDownloadService), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }
        
        public string GetLatestFileVersion() {
            return LatestVersion(root);
        }
        
        public string GetLatestFileVersionEx(string editionClass) {
            return LatestVersion(Path.Combine(root, editionClass));
        }
        
        public FileInfo[] GetUpdateFileListByVersion(string oldVersion) {
            return FilesSince(root, oldVersion);
        }
        
        public FileInfo[] GetUpdateFileListByVersionAndEditionClass(string oldVersion, int editionClass) {
            return FilesSince(Path.Combine(root, editionClass.ToString()), oldVersion);
        }
        
        public byte[] GetFileData(long offSet, string fileName, int bufferLength) {
            using (FileStream stream = File.OpenRead(Path.Combine(root, fileName))) {
                stream.Position = offSet;
                byte[] buffer = new byte[bufferLength];
                Array.Resize(ref buffer, stream.Read(buffer, 0, bufferLength));
                return buffer;
            }
        }
        
        // The version folders directly under folder, oldest first.
        private static SortedList<Version, string> Versions(string folder) {
            SortedList<Version, string> versions = new SortedList<Version, string>();
            Version version;
            foreach (string directory in Directory.GetDirectories(folder)) {
                if (Version.TryParse(Path.GetFileName(directory), out version)) {
                    versions.Add(version, directory);
                }
            }
            return versions;
        }
        
        private static string LatestVersion(string folder) {
            return Versions(folder).Keys.Last().ToString();
        }
        
        // Every file of the versions above oldVersion, the newest copy of each, named from the root
        // as GetFileData takes it.
        private FileInfo[] FilesSince(string folder, string oldVersion) {
            Dictionary<string, FileInfo> newest = new Dictionary<string, FileInfo>();
            Version since = new Version(oldVersion);
            foreach (KeyValuePair<Version, string> version in Versions(folder).Where(v => v.Key > since)) {
                foreach (string path in Directory.GetFiles(version.Value, "*", SearchOption.AllDirectories)) {
                    newest[path.Substring(version.Value.Length)] = new FileInfo {
                        FileName = path.Substring(root.Length + 1).Replace('\\', '/'),
                        Length = new System.IO.FileInfo(path).Length
                    };
                }
            }
            return newest.Values.ToArray();
        }
    }
}
