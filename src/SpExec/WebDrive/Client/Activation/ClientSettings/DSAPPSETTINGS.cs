using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// These are the numbers stored in a live folder's FolderTypeForCurrentUser; any other number,
    /// such as 9, fails IsValidFolderTypeForProduct.
    /// </summary>
    public enum WebDriveFolderTypes
    {
        General = 1,
        Archive = 2,
        Pending = 3,
        Suspended = 4,
        VerificationCompleted = 5
    }

    /// <summary>
    /// The WebDrive client's settings: named values, the live folders of the subscription and the
    /// ToDo folders. Read with ReadXml.
    /// </summary>
    public class DSAPPSETTINGS : DataSet
    {
        public DSAPPSETTINGS()
        {
            Trace.LogEnter("DSAPPSETTINGS", "DSAPPSETTINGS");
            DataSetName = "DSAPPSETTINGS";
            APPSETTINGS = new APPSETTINGSDataTable();
            LIVEFOLDERS = new LIVEFOLDERSDataTable();
            FOLDERS = new FOLDERSDataTable();
            // Adding the tables to Tables is what lets ReadXml fill them and ties them to this
            // set; the properties only keep typed references.
            Tables.Add(APPSETTINGS);
            Tables.Add(LIVEFOLDERS);
            Tables.Add(FOLDERS);
        }

        public APPSETTINGSDataTable APPSETTINGS { get; private set; }

        public LIVEFOLDERSDataTable LIVEFOLDERS { get; private set; }

        public FOLDERSDataTable FOLDERS { get; private set; }

        public class APPSETTINGSDataTable : TypedTableBase<APPSETTINGSRow>
        {
            public APPSETTINGSDataTable()
            {
                Trace.LogEnter("APPSETTINGSDataTable", "APPSETTINGSDataTable");
                TableName = "APPSETTINGS";
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(string));
            }

            /// <summary>
            /// The Value of the setting with that name, else defaultValue.
            /// </summary>
            public string GetSettingValue(string name, string defaultValue)
            {
                Trace.LogEnter("APPSETTINGSDataTable", "GetSettingValue", "{0}", name);
                // Names are matched case-sensitively and the first row is taken, so of two rows
                // with the same name the earlier one wins.
                APPSETTINGSRow row = this.FirstOrDefault(r => r.Name == name);
                // A row whose Value is missing gives null, not defaultValue, because DBNull read
                // with "as string" is null.
                return row == null ? defaultValue : row.Value;
            }

            /// <summary>
            /// Reads a setting made of "subscriptionID=folderGuid" entries separated by ';'. Null when
            /// there is no such setting; a malformed entry throws.
            /// </summary>
            public Dictionary<int, Guid> GetSettingDictionary(string name)
            {
                Trace.LogEnter("APPSETTINGSDataTable", "GetSettingDictionary", "{0}", name);
                // A null default lets an absent setting be told apart from a present one.
                string value = GetSettingValue(name, null);
                if (value == null)
                    return null;

                var dictionary = new Dictionary<int, Guid>();
                // Empty entries are dropped, so "7=a;8=b;" gives two pairs, and an empty value
                // gives an empty dictionary rather than null.
                foreach (string entry in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = entry.Split('=');
                    // "7:guid" has no '=' and splits into one part, and "7=a=b" splits into three;
                    // both throw.
                    if (parts.Length != 2)
                        throw new FormatException("Malformed entry '" + entry + "' in setting " + name);
                    // int.Parse and Guid.Parse throw FormatException for bad text, and a
                    // subscription ID given twice makes Add throw ArgumentException.
                    dictionary.Add(int.Parse(parts[0]), Guid.Parse(parts[1]));
                }
                return dictionary;
            }

            /// <summary>
            /// Together with NewRowFromBuilder this makes the table create APPSETTINGSRow
            /// instances, which the typed enumeration and FirstOrDefault above rely on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(APPSETTINGSRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new APPSETTINGSRow(builder);
            }
        }

        public class APPSETTINGSRow : DataRow
        {
            internal APPSETTINGSRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name
            {
                // A missing Name reads as null rather than throwing.
                get { return this["Name"] as string; }
            }

            public string Value
            {
                get { return this["Value"] as string; }
            }
        }

        public class LIVEFOLDERSDataTable : TypedTableBase<LIVEFOLDERSRow>
        {
            public LIVEFOLDERSDataTable()
            {
                Trace.LogEnter("LIVEFOLDERSDataTable", "LIVEFOLDERSDataTable");
                TableName = "LIVEFOLDERS";
                // The column types make ReadXml convert element text to int, Guid and bool.
                Columns.Add("SubscriptionID", typeof(int));
                Columns.Add("FolderID", typeof(Guid));
                Columns.Add("FolderTypeForCurrentUser", typeof(int));
                Columns.Add("FriendlyName", typeof(string));
                Columns.Add("IsVisible", typeof(bool));
                Columns.Add("IsSubfoldersVisible", typeof(bool));
                Columns.Add("IsSubDictationsVisible", typeof(bool));
            }

            protected override Type GetRowType()
            {
                return typeof(LIVEFOLDERSRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LIVEFOLDERSRow(builder);
            }
        }

        public class LIVEFOLDERSRow : DataRow
        {
            internal LIVEFOLDERSRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// These casts throw InvalidCastException when the column is DBNull, for example when a
            /// row's element lacks that child; only FriendlyName reads as null instead.
            /// </summary>
            public int SubscriptionID { get { return (int)this["SubscriptionID"]; } }
            public Guid FolderID { get { return (Guid)this["FolderID"]; } }
            public int FolderTypeForCurrentUser { get { return (int)this["FolderTypeForCurrentUser"]; } }
            public string FriendlyName { get { return this["FriendlyName"] as string; } }
            public bool IsVisible { get { return (bool)this["IsVisible"]; } }
            public bool IsSubfoldersVisible { get { return (bool)this["IsSubfoldersVisible"]; } }
            public bool IsSubDictationsVisible { get { return (bool)this["IsSubDictationsVisible"]; } }

            public string GetFriendlyName()
            {
                Trace.LogEnter("LIVEFOLDERSRow", "GetFriendlyName");
                // An empty string stands in for a missing name.
                return FriendlyName ?? "";
            }

            /// <summary>
            /// True when the folder type is one of the WebDriveFolderTypes.
            /// </summary>
            public bool IsValidFolderTypeForProduct()
            {
                Trace.LogEnter("LIVEFOLDERSRow", "IsValidFolderTypeForProduct");
                // The stored number is checked against the enum's values, so only 1 to 5 give
                // true.
                return Enum.IsDefined(typeof(WebDriveFolderTypes), FolderTypeForCurrentUser);
            }
        }

        /// <summary>
        /// The ToDo folders.
        /// </summary>
        public class FOLDERSDataTable : TypedTableBase<FOLDERSRow>
        {
            public FOLDERSDataTable()
            {
                Trace.LogEnter("FOLDERSDataTable", "FOLDERSDataTable");
                TableName = "FOLDERS";
                Columns.Add("FriendlyName", typeof(string));
                Columns.Add("IsVisible", typeof(bool));
                Columns.Add("IsSubfoldersVisible", typeof(bool));
                Columns.Add("IsSubDictationsVisible", typeof(bool));
            }

            /// <summary>
            /// True when any ToDo folder is visible.
            /// </summary>
            public bool IsSELiveToDoVisible()
            {
                Trace.LogEnter("FOLDERSDataTable", "IsSELiveToDoVisible");
                // False for an empty table; one visible row is enough.
                return this.Any(row => row.IsVisible);
            }

            protected override Type GetRowType()
            {
                return typeof(FOLDERSRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FOLDERSRow(builder);
            }
        }

        public class FOLDERSRow : DataRow
        {
            internal FOLDERSRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string FriendlyName { get { return this["FriendlyName"] as string; } }
            public bool IsVisible { get { return (bool)this["IsVisible"]; } }
            public bool IsSubfoldersVisible { get { return (bool)this["IsSubfoldersVisible"]; } }
            public bool IsSubDictationsVisible { get { return (bool)this["IsSubDictationsVisible"]; } }
        }
    }
}
