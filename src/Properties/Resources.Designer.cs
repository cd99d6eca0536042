namespace SpExec.WebDrive.Client.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SpExec.WebDrive.Client.Folders.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string WebDriveTreeNode_Top_Default {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_Top_Default", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_Top_Online {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_Top_Online", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_Top_Offline {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_Top_Offline", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_Top_NotConfigured {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_Top_NotConfigured", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_Top_NotEnabled {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_Top_NotEnabled", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_DummyForDisabled_Text {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_DummyForDisabled_Text", resourceCulture);
            }
        }
        
        internal static string WebDriveTreeNode_DummyForUnconfigured_Text {
            get {
                return ResourceManager.GetString("WebDriveTreeNode_DummyForUnconfigured_Text", resourceCulture);
            }
        }
    }
}
