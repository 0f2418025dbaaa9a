// The example: asks the update server for the files since a version, downloads them into
// downloads/ and tells of them in a balloon. Usage: Example.exe CULTURE VERSION [EDITIONCLASS]
namespace Example {
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;
    using WindowsFormUpdate;
    using WindowsFormUpdate.FileService;
    using FileInfo = WindowsFormUpdate.FileService.FileInfo;
    
    
    public static class Program {
        
        [STAThread]
        public static void Main(string[] args) {
            // The UI culture set here decides which language table ResourcesHelper reads below,
            // and a name that is not a known culture throws before any server call.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[0]);
            // The binding and address come from the client endpoint named "FileService" in the
            // application configuration.
            IFileListAndDownloadService service = new ChannelFactory<IFileListAndDownloadService>("FileService").CreateChannel();
            bool edition = args.Length > 2;
            string latest = edition ? service.GetLatestFileVersionEx(args[2]) : service.GetLatestFileVersion();
            // The list call needs the edition class as a number, so a non-numeric third argument
            // throws FormatException here, after the latest-version call has already run.
            FileInfo[] files = edition ? service.GetUpdateFileListByVersionAndEditionClass(args[1], int.Parse(args[2])) : service.GetUpdateFileListByVersion(args[1]);
            if (Directory.Exists("downloads")) {
                // The old folder is removed recursively so that downloads holds only this run's
                // files.
                Directory.Delete("downloads", true);
            }
            Directory.CreateDirectory("downloads");
            foreach (FileInfo file in files) {
                using (FileStream stream = File.Create(Path.Combine("downloads", Path.GetFileName(file.FileName)))) {
                    // Each request asks for up to 4096 bytes at the offset equal to the bytes
                    // already written. A 10000-byte file reads at 0, 4096 and 8192, and the last
                    // chunk is 1808 bytes long. The loop stops at the listed length or at an empty
                    // chunk.
                    for (byte[] chunk; stream.Length < file.Length && (chunk = service.GetFileData(stream.Length, file.FileName, 4096)).Length > 0;) {
                        stream.Write(chunk, 0, chunk.Length);
                    }
                }
                Console.WriteLine("Downloaded {0}", file.FileName);
            }
            string title = ResourcesHelper.GetResourceString(files.Length == 0 ? "Prompt" : "UpdateComplete");
            // With no files the balloon says the version is latest. Otherwise it gives the latest
            // version, then each file name on its own line.
            string content = files.Length == 0 ? ResourcesHelper.GetResourceString("VersionIsLatest")
                : ResourcesHelper.GetResourceString("LatestVersion") + " " + latest + "\n" + string.Join("\n", files.Select(f => Path.GetFileName(f.FileName)));
            BalloonTip balloon = new BalloonTip { TimeoutMilliseconds = 8000 };
            balloon.BalloonClick += (sender, e) => Console.WriteLine("BalloonClick");
            balloon.CloseButtonClick += (sender, e) => balloon.Disappear();
            // Hiding the balloon by timeout, close button or Disappear ends the message loop that
            // Application.Run started, and so the program.
            balloon.VisibleChanged += (sender, e) => { if (!balloon.Visible) Application.ExitThread(); };
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            balloon.ShowAt(area.Right - 40, area.Bottom - 10, title, content, BalloonTipIconType.Info);
            Application.Run();
        }
    }
}
