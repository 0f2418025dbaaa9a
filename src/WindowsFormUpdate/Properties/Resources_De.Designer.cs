namespace WindowsFormUpdate.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources_De {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_De() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("WindowsFormUpdate.Properties.Resources_De", typeof(Resources_De).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string ConfirmCloseToUpdateApp {
            get {
                return ResourceManager.GetString("ConfirmCloseToUpdateApp", resourceCulture);
            }
        }
        
        internal static string ConnectingToServerPleaseWait {
            get {
                return ResourceManager.GetString("ConnectingToServerPleaseWait", resourceCulture);
            }
        }
        
        internal static string ConnectionServerError {
            get {
                return ResourceManager.GetString("ConnectionServerError", resourceCulture);
            }
        }
        
        internal static string ConnectionServerError_ConfirmNetworkIsNormal {
            get {
                return ResourceManager.GetString("ConnectionServerError_ConfirmNetworkIsNormal", resourceCulture);
            }
        }
        
        internal static string CurrentVersion {
            get {
                return ResourceManager.GetString("CurrentVersion", resourceCulture);
            }
        }
        
        internal static string GetNewVersionError {
            get {
                return ResourceManager.GetString("GetNewVersionError", resourceCulture);
            }
        }
        
        internal static string LatestVersion {
            get {
                return ResourceManager.GetString("LatestVersion", resourceCulture);
            }
        }
        
        internal static string NotFindWikiBoard {
            get {
                return ResourceManager.GetString("NotFindWikiBoard", resourceCulture);
            }
        }
        
        internal static string NowUpdate {
            get {
                return ResourceManager.GetString("NowUpdate", resourceCulture);
            }
        }
        
        internal static string PercentageOfCompletion {
            get {
                return ResourceManager.GetString("PercentageOfCompletion", resourceCulture);
            }
        }
        
        internal static string PermissionsProblem {
            get {
                return ResourceManager.GetString("PermissionsProblem", resourceCulture);
            }
        }
        
        internal static string ProgramCanNotRunAlone {
            get {
                return ResourceManager.GetString("ProgramCanNotRunAlone", resourceCulture);
            }
        }
        
        internal static string Prompt {
            get {
                return ResourceManager.GetString("Prompt", resourceCulture);
            }
        }
        
        internal static string Readying {
            get {
                return ResourceManager.GetString("Readying", resourceCulture);
            }
        }
        
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        internal static string UpdateComplete {
            get {
                return ResourceManager.GetString("UpdateComplete", resourceCulture);
            }
        }
        
        internal static string UpdateCompleteThenStartupApp {
            get {
                return ResourceManager.GetString("UpdateCompleteThenStartupApp", resourceCulture);
            }
        }
        
        internal static string UpdateError {
            get {
                return ResourceManager.GetString("UpdateError", resourceCulture);
            }
        }
        
        internal static string VersionIsLatest {
            get {
                return ResourceManager.GetString("VersionIsLatest", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string WikiBoardUpdateOnline {
            get {
                return ResourceManager.GetString("WikiBoardUpdateOnline", resourceCulture);
            }
        }
        
        internal static string RALVOVIO_UpdateError {
            get {
                return ResourceManager.GetString("RALVOVIO_UpdateError", resourceCulture);
            }
        }
    }
}
