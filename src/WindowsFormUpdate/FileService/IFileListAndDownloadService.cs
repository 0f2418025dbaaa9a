namespace WindowsFormUpdate.FileService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FileService.IFileListAndDownloadService")]
    public interface IFileListAndDownloadService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileListAndDownloadService/GetLatestFileVersion", ReplyAction="http://tempuri.org/IFileListAndDownloadService/GetLatestFileVersionResponse" +
            "")]
        string GetLatestFileVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileListAndDownloadService/GetLatestFileVersionEx", ReplyAction="http://tempuri.org/IFileListAndDownloadService/GetLatestFileVersionExResponse" +
            "")]
        string GetLatestFileVersionEx(string editionClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileListAndDownloadService/GetUpdateFileListByVersion", ReplyAction="http://tempuri.org/IFileListAndDownloadService/GetUpdateFileListByVersionRespon" +
            "se")]
        WindowsFormUpdate.FileService.FileInfo[] GetUpdateFileListByVersion(string oldVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileListAndDownloadService/GetUpdateFileListByVersionAndEditio" +
            "nClass", ReplyAction="http://tempuri.org/IFileListAndDownloadService/GetUpdateFileListByVersionAndEditio" +
            "nClassResponse")]
        WindowsFormUpdate.FileService.FileInfo[] GetUpdateFileListByVersionAndEditionClass(string oldVersion, int editionClass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileListAndDownloadService/GetFileData", ReplyAction="http://tempuri.org/IFileListAndDownloadService/GetFileDataResponse")]
        byte[] GetFileData(long offSet, string fileName, int bufferLength);
    }
}
