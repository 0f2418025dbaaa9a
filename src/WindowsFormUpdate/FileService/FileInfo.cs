/*
 * Data contract for one file in an update list: its name, in the form GetFileData takes, and its
 * length in bytes.
 */
namespace WindowsFormUpdate.FileService {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfo")]
    public partial class FileInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Length { get; set; }
    }
}
