/*
 * A process-wide settings object kept in the current user's application registry key. Each private
 * field tagged with RegistryKeyName maps to a registry value of that name. The private constructor
 * loads every tagged field by reflection, and Save writes them all back the same way, picking the
 * helper by field type. Lists are stored in a subkey holding a Count value and one value per
 * index, capped by the attribute's ListCount. Properties change only the in-memory fields, so
 * nothing reaches the registry until Save is called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;

namespace FetchXmlWizard
{
    public class UserSettings
    {
        #region AttributeName

        /// <summary>
        /// Marks a field for persistence. Name is the registry value or subkey name. ListCount is
        /// read only for List&lt;string&gt; fields and is the largest number of entries read or
        /// written; it defaults to 0, which stores no entries.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        public class RegistryKeyName : Attribute
        {
            private string _name;
            private int _listCount;

            public RegistryKeyName(string name)
            {
                _name = name;
            }

            public int ListCount
            {
                get { return _listCount; }
                set { _listCount = value; }
            }

            public string Name
            {
                get { return _name; }
            }
        }
        #endregion

        /// <summary>
        /// Declared before Instance so that this static initializer runs first. The constructor of
        /// Instance reads through Root.
        /// </summary>
        private static RegistryKey _root = Application.UserAppDataRegistry;

        #region Fields

        [RegistryKeyName("CRM Server")]
        private string _crmServer;

        [RegistryKeyName("User Name")]
        private string _userName;

        [RegistryKeyName("Domain")]
        private string _domain;

        [RegistryKeyName("Save Password")]
        private bool _isPasswordSaved;

        [RegistryKeyName("Use Secure Connection")]
        private bool _useSecureConnection;

        [RegistryKeyName("Password")]
        private string _password;

        [RegistryKeyName("Display Tool Tips")]
        private bool _displayToolTips;

        [RegistryKeyName("Open Query Path")]
        private string _openQueryPath;

        [RegistryKeyName("Save Query Path")]
        private string _saveQueryPath;

        [RegistryKeyName("Recent Files", ListCount = 8)]
        private List<string> _recentFiles = new List<string>();

        #endregion

        public static readonly UserSettings Instance = new UserSettings();

        private UserSettings()
        {
            // Field initializers such as the empty recent-files list have already run. Each tagged
            // string, bool or list field is then overwritten with the stored value, or with an
            // empty string, false or an empty list when nothing is stored. Fields of other types
            // are ignored.
            FieldInfo[] fiArray = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (FieldInfo fi in fiArray)
            {
                object[] oa = fi.GetCustomAttributes(typeof(RegistryKeyName), true);
                if ((oa != null) && (oa.Length > 0))
                {
                    RegistryKeyName registryKeyName = (RegistryKeyName)oa[0];

                    if (fi.FieldType == typeof(string))
                        fi.SetValue(this, GetString(registryKeyName.Name));
                    else if (fi.FieldType == typeof(bool))
                        fi.SetValue(this, GetBool(registryKeyName.Name));
                    else if (fi.FieldType == typeof(Guid))
                        fi.SetValue(this, GetGuid(registryKeyName.Name));
                    else if (fi.FieldType == typeof(List<string>))
                        fi.SetValue(this, GetStringList(registryKeyName));
                }
            }
        }

        /// <summary>
        /// Reads the raw fields rather than the properties, so the Password value is written as
        /// last assigned, whatever IsPasswordSaved says. Registry errors are not caught here.
        /// </summary>
        public void Save()
        {
            FieldInfo[] fiArray = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (FieldInfo fi in fiArray)
            {
                object[] oa = fi.GetCustomAttributes(typeof(RegistryKeyName), true);
                if ((oa != null) && (oa.Length > 0))
                {
                    RegistryKeyName registryKeyName = (RegistryKeyName)oa[0];

                    if (fi.FieldType == typeof(string))
                        SetString(registryKeyName.Name, (string)fi.GetValue(this));
                    else if (fi.FieldType == typeof(bool))
                        SetBool(registryKeyName.Name, (bool)fi.GetValue(this));
                    else if (fi.FieldType == typeof(Guid))
                        SetGuid(registryKeyName.Name, (Guid)fi.GetValue(this));
                    else if (fi.FieldType == typeof(List<string>))
                        SetStringList(registryKeyName, (List<string>)fi.GetValue(this));
                }
            }
        }

        private static RegistryKey Root
        {
            get { return _root; }
        }

        #region Registry Access

        /// <summary>
        /// Bools are stored as DWORD 1 or 0. A missing value defaults to 0, and any text other than
        /// "1" or any read error yields false.
        /// </summary>
        private static bool GetBool(string name)
        {
            try
            {
                return Root.GetValue(name, 0).ToString() == "1";
            }
            catch { }

            return false;
        }

        private static void SetBool(string name, bool value)
        {
            Root.SetValue(name, value ? 1 : 0);
        }

        private static string GetString(string name)
        {
            try
            {
                // A non-string value is returned as its ToString text. A missing value or a read
                // error gives an empty string, so loaded string settings are never null.
                return Root.GetValue(name, String.Empty).ToString();
            }
            catch
            {
            }
            return String.Empty;
        }

        private static void SetString(string name, string value)
        {
            // Null is stored as an empty string, so after a reload the field holds an empty string
            // rather than null.
            Root.SetValue(name, value == null ? String.Empty : value);
        }

        /// <summary>
        /// Returns null when the value is missing, is not a string or does not parse as a Guid.
        /// SetGuid stores null as an empty string, which fails to parse and so reads back as null.
        /// </summary>
        private static Guid? GetGuid(string name)
        {
            try
            {
                object val = Root.GetValue(name);
                if (val == null || !(val is string))
                    return null;
                else
                    return new Guid((string)val);
            }
            catch { }
            return null;
        }

        private static void SetGuid(string name, Guid? value)
        {
            Root.SetValue(name, !value.HasValue ? String.Empty : value.ToString());
        }

        private static List<string> GetStringList(RegistryKeyName registryKeyName)
        {
            List<string> list = new List<string>();
            RegistryKey key = Root.OpenSubKey(registryKeyName.Name);
            if (key != null)
            {
                // Count is read as text and clamped to 0..ListCount. Unparseable text gives 0,
                // because TryParse sets its output to 0 on failure. For example, Count 12 with
                // ListCount 8 reads the values "0" to "7". A missing indexed value is skipped, so
                // the list can be shorter than Count.
                string s = key.GetValue("Count", string.Empty).ToString();
                int count = 0;
                Int32.TryParse(s, out count);
                if (count < 0) count = 0;
                if (count > registryKeyName.ListCount) count = registryKeyName.ListCount;
                for (int i = 0; i < count; i++)
                {
                    object o = key.GetValue(i.ToString());
                    if (o != null)
                        list.Add(o.ToString());
                }
                key.Close();
            }
            return list;
        }

        private static void SetStringList(RegistryKeyName registryKeyName, List<string> value)
        {
            if (value == null)
                value = new List<string>();
            
            RegistryKey key = Root.CreateSubKey(registryKeyName.Name);
            int count = value.Count;
            if (count > registryKeyName.ListCount)
                count = registryKeyName.ListCount;
            // Values at indexes at or beyond the new Count stay in the subkey but are never read
            // back, because loading stops at Count.
            key.SetValue("Count", count);
            for (int i = 0; i < count; i++)
            {
                key.SetValue(i.ToString(), value[i]);
            }
            key.Close();
        }

        #endregion

        #region Properties

        public string CrmServer
        {
            get { return _crmServer; }
            set { _crmServer = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public bool IsPasswordSaved
        {
            get { return _isPasswordSaved; }
            set { _isPasswordSaved = value; }
        }

        public bool UseSecureConnection
        {
            get { return _useSecureConnection; }
            set { _useSecureConnection = value; }
        }

        public string Password
        {
            // Yields an empty string unless IsPasswordSaved is true, whatever the field holds.
            get { return IsPasswordSaved ? _password : string.Empty; }
            set { _password = value; }
        }
    
        public bool DisplayToolTips
        {
            get { return _displayToolTips; }
            set { _displayToolTips = value; }
        }

        public string OpenQueryPath
        {
            get { return _openQueryPath; }
            set { _openQueryPath = value; }
        }

        public string SaveQueryPath
        {
            get { return _saveQueryPath; }
            set { _saveQueryPath = value; }
        }

        public List<string> RecentFiles
        {
            get { return _recentFiles; }
        }

        public void SetLastOpenedFile(string path)
        {
            // Removes the first entry equal to path, ignoring case. The loop breaks right after
            // Remove because continuing to enumerate a modified List would throw.
            foreach (string s in _recentFiles)
            {
                if (string.Compare(s, path, true) == 0)
                {
                    _recentFiles.Remove(s);
                    break;
                }
            }

            // The path goes to the front with the caller's casing, and the list is cut to 8,
            // matching the attribute's ListCount. For example, [a, b, c] with "B" becomes [B, a,
            // c].
            _recentFiles.Insert(0, path);
            while (_recentFiles.Count > 8)
                _recentFiles.RemoveAt(8);
        }

        #endregion
    }
}
