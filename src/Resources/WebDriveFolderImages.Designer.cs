namespace SpExec.WebDrive.Client.Folders.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class WebDriveFolderImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WebDriveFolderImages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SpExec.WebDrive.Client.Folders.Resources.WebDriveFolderImages", typeof(WebDriveFolderImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Archive_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Archive_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Archive_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Archive_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_Finish_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Finish_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_Finish_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Finish_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_General_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_General_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_General_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_General_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_Pending_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Pending_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_Pending_Offline_Indented {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Pending_Offline_Indented", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
 
        internal static global::System.Drawing.Bitmap WebDrive_Pending_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Pending_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Pending_Online_Indented {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Pending_Online_Indented", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap WebDrive_Suspended_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Suspended_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Suspended_Offline_Indented {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Suspended_Offline_Indented", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Suspended_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Suspended_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_Suspended_Online_Indented {
            get {
                object obj = ResourceManager.GetObject("WebDrive_Suspended_Online_Indented", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WebDrive_ToDo_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDrive_ToDo_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDrive_ToDo_Online {
            get {
                object obj = ResourceManager.GetObject("WebDrive_ToDo_Online", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDriveTopNode_Default {
            get {
                object obj = ResourceManager.GetObject("WebDriveTopNode_Default", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap WebDriveTopNode_Offline {
            get {
                object obj = ResourceManager.GetObject("WebDriveTopNode_Offline", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
