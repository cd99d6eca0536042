/*
 * Behaviors that set a tree node's image when its online state changes. The base behavior always
 * uses the top-node default images. The folder-typed subclass passes its folder type, with
 * IsTodoVisible as the indentation flag, to a converter taken from ObjectFactory. The image is set
 * only from the IsOnline setter, so a node shows no state image until IsOnline is first assigned.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.Resources;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public interface IGroupViewModeAdjustable
    {
        bool IsTodoVisible { get; set; }
    }


    public class OnlineOfflineTreenodeBehavior : TreenodeBehaviorBase, IOnlineOfflineBehaviour 
    {
        /// <summary>
        /// Null until IsOnline is first assigned. The getter reports false while it is null.
        /// </summary>
        bool? _IsOnline;

        public OnlineOfflineTreenodeBehavior(TreeNodeBase treeNode) 
            : base(treeNode)
        {
            Trace.LogEnter("OnlineOfflineTreenodeBehavior", "OnlineOfflineTreenodeBehavior");
            treeNode.UseCustomImageSetter = true;
        }

        #region IGroupViewModeAdjustable
        /// <summary>
        /// Read only by the folder-typed subclass when the image is chosen. Changing it does not
        /// redraw the node until IsOnline next changes value.
        /// </summary>
        public bool IsTodoVisible { get; set; }
        #endregion
        #region IOnlineOfflineBehaviour
        public bool IsOnline
        {
            get
            {
                if (!_IsOnline.HasValue)
                    return false;

                return _IsOnline.Value;
            }
            set
            {
                // The first assignment always applies an image, even false. Then _IsOnline is
                // null, so false is stored and drawn, and a second false returns here without
                // redrawing.
                if (_IsOnline.HasValue && _IsOnline.Value == value)
                    return;

                _IsOnline = value;
                SetOnlineStateImage(value);
            }
        }
        #endregion
        /// <summary>
        /// Overridden by subclasses to choose a type-specific image. The base version shows the
        /// top-node default or offline image.
        /// </summary>
        protected virtual void SetOnlineStateImage(bool isOnline)
        {
            Trace.LogEnter("OnlineOfflineTreenodeBehavior", "SetOnlineStateImage", "{0}", isOnline);
            AttachedTreeNode.SetImage(ObjectFactory.GetInstance<FolderTypeOnlineStateToImageConverter>(true).GetDefaultImage(isOnline));
        }
    }



    public class FolderTypedOnlineOfflineTreenodeBehavior : OnlineOfflineTreenodeBehavior
    {
        FolderType _folderType;

        /// <summary>
        /// Sets the folder type once at construction. Later IsOnline changes always use this type.
        /// </summary>
        public FolderTypedOnlineOfflineTreenodeBehavior(TreeNodeBase treeNode, FolderType folderType) 
            : base(treeNode)
        {
            Trace.LogEnter("FolderTypedOnlineOfflineTreenodeBehavior", "FolderTypedOnlineOfflineTreenodeBehavior");
            treeNode.UseCustomImageSetter = true;
            _folderType = folderType;
        }

        protected override void SetOnlineStateImage(bool isOnline)
        {
            Trace.LogEnter("FolderTypedOnlineOfflineTreenodeBehavior", "SetOnlineStateImage", "{0}", isOnline);
            // IsTodoVisible is passed as isIndented, so it affects only pending and suspended
            // folders.
            AttachedTreeNode.SetImage(ObjectFactory.GetInstance<FolderTypeOnlineStateToImageConverter>(true).GetImage(_folderType, isOnline, IsTodoVisible));
        }
    }
}
