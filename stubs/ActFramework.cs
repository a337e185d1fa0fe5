// Stand-in for the host program Act! (its framework): plain in-memory managers with only the members
// this project calls. Nothing here talks to a database; each manager keeps what it is handed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Framework.Roles;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;

namespace Act.Framework
{
    // Every CRecordType name is here too, since the code converts that enum by name.
    public enum RecordType
    {
        Contact,
        Account,
        Opportunity,
        Group,
        Company,
        CustomTable
    }

    public class ActFramework
    {
        public ActFramework()
        {
            Contacts = new ContactManager();
            Companies = new MutableEntityManager();
            Groups = new MutableEntityManager();
            Opportunities = new MutableEntityManager();
            Histories = new HistoryManager();
            Activities = new ActivityManager(Histories);
            Users = new UserManager();
            Roles = new RoleManager();
            PickLists = new PickListManager();
            Fields = new FieldManager();
            Database = new DatabaseManager();
            SupplementalFileManager = new SupplementalFileManager();
            PhoneTemplates = new List<PhoneTemplate>();
        }

        public ContactManager Contacts { get; private set; }
        public MutableEntityManager Companies { get; private set; }
        public MutableEntityManager Groups { get; private set; }
        public MutableEntityManager Opportunities { get; private set; }
        public HistoryManager Histories { get; private set; }
        public ActivityManager Activities { get; private set; }
        public UserManager Users { get; private set; }
        public RoleManager Roles { get; private set; }
        public PickListManager PickLists { get; private set; }
        public FieldManager Fields { get; private set; }
        public DatabaseManager Database { get; private set; }
        public SupplementalFileManager SupplementalFileManager { get; private set; }
        public List<PhoneTemplate> PhoneTemplates { get; private set; }
        public User CurrentUser { get; set; }
        public string CurrentDatabase { get; set; }
    }
}

namespace Act.Framework.MutableEntities
{
    public class MutableEntityFieldDescriptor
    {
        public MutableEntityFieldDescriptor(string displayName, string tableName, string columnName)
        {
            DisplayName = displayName;
            TableName = tableName;
            ColumnName = columnName;
        }

        public string DisplayName { get; private set; }
        public string TableName { get; private set; }
        public string ColumnName { get; private set; }
    }

    public class MutableEntityManager
    {
        public MutableEntityManager()
        {
            FieldDescriptors = new List<MutableEntityFieldDescriptor>();
        }

        public List<MutableEntityFieldDescriptor> FieldDescriptors { get; private set; }

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return FieldDescriptors.ToArray();
        }
    }
}

namespace Act.Framework.Contacts
{
    public class Contact
    {
        private readonly ContactManager manager;

        public Contact(ContactManager manager)
        {
            this.manager = manager;
            Values = new Dictionary<string, object>();
            StoredValues = new Dictionary<string, object>();
        }

        public string FullName { get; set; }
        // Values as edited; StoredValues as the last Update kept them.
        public Dictionary<string, object> Values { get; private set; }
        public Dictionary<string, object> StoredValues { get; private set; }

        public void Update()
        {
            StoredValues = new Dictionary<string, object>(Values);
            if (!manager.Contacts.Contains(this)) manager.Contacts.Add(this);
        }
    }

    public class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        public ContactFieldDescriptor(string displayName, string columnName)
            : base(displayName, "TBL_CONTACT", columnName)
        {
        }

        public object GetValue(Contact contact)
        {
            object value;
            return contact.Values.TryGetValue(ColumnName, out value) ? value : null;
        }

        public void SetValue(Contact contact, object value)
        {
            contact.Values[ColumnName] = value;
        }
    }

    public class ContactManager : MutableEntityManager
    {
        public ContactManager()
        {
            Contacts = new List<Contact>();
        }

        public List<Contact> Contacts { get; private set; }

        public ContactFieldDescriptor[] GetContactFieldDescriptors()
        {
            return FieldDescriptors.OfType<ContactFieldDescriptor>().ToArray();
        }

        public Contact CreateContact()
        {
            return new Contact(this);
        }
    }
}

namespace Act.Framework.Histories
{
    public enum HistoryClearType
    {
        AfterRead,
        AfterHistoryTypeCompleted
    }

    public class HistoryType
    {
        public HistoryType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class History
    {
        private readonly HistoryManager manager;

        public History(HistoryManager manager, Contact contact, HistoryType type, string regarding, string details)
        {
            this.manager = manager;
            Contact = contact;
            HistoryType = type;
            Details = details;
        }

        public Contact Contact { get; private set; }
        public HistoryType HistoryType { get; private set; }
        public string Details { get; private set; }

        public void Update()
        {
            if (!manager.Histories.Contains(this)) manager.Histories.Add(this);
        }
    }

    public class HistoryManager
    {
        public HistoryManager()
        {
            HistoryTypes = new List<HistoryType>();
            Histories = new List<History>();
        }

        public List<HistoryType> HistoryTypes { get; private set; }
        public List<History> Histories { get; private set; }

        public HistoryType GetHistoryType(string name)
        {
            return HistoryTypes.FirstOrDefault(x => x.Name == name);
        }

        public History CreateHistory(Contact contact, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details)
        {
            // This stub drops activityId, isPrivate, start and end, and History drops regarding;
            // the host's history keeps these values.
            return new History(this, contact, type, regarding, details);
        }
    }
}

namespace Act.Framework.Activities
{
    public class BareCustomHistoryType
    {
        /// <summary>
        /// Only the name is kept in this stub; description, clearType and isDefault are ignored,
        /// while the host keeps them on the history type.
        /// </summary>
        public BareCustomHistoryType(string name, string description, HistoryClearType clearType, bool isDefault)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ActivityManager
    {
        private readonly HistoryManager histories;

        public ActivityManager(HistoryManager histories)
        {
            this.histories = histories;
            CustomActivityTypes = new Dictionary<string, Icon>();
        }

        public Dictionary<string, Icon> CustomActivityTypes { get; private set; }

        public void InsertCustomActivityType(string name, string description, Icon icon, bool isVisible, BareCustomHistoryType[] historyTypes)
        {
            CustomActivityTypes.Add(name, icon);
            foreach (BareCustomHistoryType historyType in historyTypes)
            {
                histories.HistoryTypes.Add(new HistoryType(historyType.Name));
            }
        }
    }
}

namespace Act.Framework.Roles
{
    public class Role
    {
        public Role(string name)
        {
            Name = name;
            RoleID = Guid.NewGuid();
        }

        public string Name { get; private set; }
        public Guid RoleID { get; private set; }
    }

    public class RoleManager
    {
        public RoleManager()
        {
            Role_Administrator = new Role("Administrator");
            Roles = new List<Role> { Role_Administrator };
        }

        public Role Role_Administrator { get; private set; }
        public List<Role> Roles { get; private set; }

        public Role GetRole(Guid roleId)
        {
            return Roles.FirstOrDefault(x => x.RoleID == roleId);
        }
    }
}

namespace Act.Framework.Users
{
    public enum Status
    {
        Active,
        Inactive
    }

    public class User
    {
        public User(string userLogOn, Role role, Contact contact, Status status)
        {
            UserLogOn = userLogOn;
            Role = role;
            Contact = contact;
            Status = status;
            Permissions = new HashSet<string>();
        }

        public string UserLogOn { get; private set; }
        public Role Role { get; private set; }
        public Contact Contact { get; private set; }
        public Status Status { get; private set; }
        public bool AllowHandheldDeviceSync { get; set; }
        public bool UseAccountingLink { get; set; }
        public bool AllowDelete { get; set; }
        public bool CanChangePassword { get; set; }
        public string DisplayName { get; set; }
        public bool ManageSyncSubscriptionList { get; set; }
        public bool MustChangePassword { get; set; }
        public bool PasswordExpires { get; set; }
        public HashSet<string> Permissions { get; private set; }

        public void AddPermission(string feature)
        {
            Permissions.Add(feature);
        }

        public void RemovePermission(string feature)
        {
            Permissions.Remove(feature);
        }
    }

    public class UserManager
    {
        public UserManager()
        {
            Users = new List<User>();
        }

        public List<User> Users { get; private set; }

        public User CreateUser(string userLogOn, string password, Role role, Contact contact, Status status, bool allowHandheldDeviceSync, bool useAccountingLink)
        {
            User user = new User(userLogOn, role, contact, status);
            user.AllowHandheldDeviceSync = allowHandheldDeviceSync;
            user.UseAccountingLink = useAccountingLink;
            Users.Add(user);
            return user;
        }
    }
}

namespace Act.Framework.Features
{
    public static class FeatureManager
    {
        public const string DataExchange_ExportData = "DataExchange_ExportData";
        public const string Database_ManageRemoteDatabases = "Database_ManageRemoteDatabases";
    }
}

namespace Act.Framework.PickLists
{
    public enum PickListType
    {
        AllowNewItems
    }

    public class PickListItem
    {
        public PickListItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; private set; }
        public string Description { get; private set; }
    }

    public class PickList
    {
        public PickList(PickListType type, string name)
        {
            Name = name;
            Items = new List<PickListItem>();
        }

        public string Name { get; private set; }
        public bool IsAutoInsert { get; set; }
        public bool IsEditable { get; set; }
        public List<PickListItem> Items { get; private set; }
    }

    public class PickListManager
    {
        public PickListManager()
        {
            PickLists = new List<PickList>();
        }

        public List<PickList> PickLists { get; private set; }

        public PickList GetPickListByName(string name)
        {
            return PickLists.FirstOrDefault(x => x.Name == name);
        }

        public PickList CreatePickList(PickListType type, string name)
        {
            // The type argument is ignored in this stub, while the host's pick list records its
            // type.
            return new PickList(type, name);
        }

        public void UpdatePickList(PickList pickList)
        {
            if (!PickLists.Contains(pickList)) PickLists.Add(pickList);
        }
    }
}

namespace Act.Framework.Database
{
    public enum DatabaseLockReason
    {
        UserMaintenance
    }

    public class DatabaseManager
    {
        public bool IsLocked { get; private set; }
        public DatabaseLockReason? LastLockReason { get; private set; }

        public void LockDatabase(DatabaseLockReason reason)
        {
            IsLocked = true;
            LastLockReason = reason;
        }

        public void UnlockDatabase()
        {
            IsLocked = false;
        }
    }

    // Every CustomFieldType name is here too, since the code converts that enum by name.
    public enum FieldDataType
    {
        Activity, Character, Uppercase, Lowercase, Memo, Picture, Url, Email, YesNo, Date, DateTime, Time,
        Decimal, Number, Currency, Phone, Calculated, InitialCaps, AnnualEvent, TinyInt, Progress, Link,
        Text, Integer, Boolean, Identity, Bubble
    }

    public enum FieldProperty
    {
        DefaultValue,
        DecimalPrecision,
        Length,
        PickList
    }

    public class DefaultValueAttribute
    {
        public DefaultValueAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class DecimalPrecisionAttribute
    {
        public DecimalPrecisionAttribute(int left, int right)
        {
            Left = left;
            Right = right;
        }

        public int Left { get; private set; }
        public int Right { get; private set; }
    }

    public class LengthAttribute
    {
        public LengthAttribute(int length)
        {
            Length = length;
        }

        public int Length { get; private set; }
    }

    public class PickListAttribute
    {
        public PickListAttribute(PickList pickList, bool limitToList, bool allowMultiSelect, bool typeAhead, bool descriptionVisible)
        {
            PickList = pickList;
            LimitToList = limitToList;
            AllowMultiSelect = allowMultiSelect;
            TypeAhead = typeAhead;
            DescriptionVisible = descriptionVisible;
        }

        public PickList PickList { get; private set; }
        public bool LimitToList { get; private set; }
        public bool AllowMultiSelect { get; private set; }
        public bool TypeAhead { get; private set; }
        public bool DescriptionVisible { get; private set; }
    }

    public class FieldDescriptor
    {
        public FieldDescriptor(string displayName, RecordType recordType, FieldDataType type)
            : this(displayName, displayName, recordType, type)
        {
        }

        // A new descriptor of a sized type carries a default value and a length, as the host's do.
        public FieldDescriptor(string displayName, string columnName, RecordType recordType, FieldDataType type)
        {
            DisplayName = displayName;
            ColumnName = columnName;
            RecordType = recordType;
            FieldDataType = type;
            Attributes = new FieldAttributeCollection();
            switch (type)
            {
                case FieldDataType.Number:
                case FieldDataType.Bubble:
                case FieldDataType.Integer:
                case FieldDataType.Currency:
                case FieldDataType.Date:
                case FieldDataType.Time:
                case FieldDataType.Boolean:
                case FieldDataType.Identity:
                case FieldDataType.Memo:
                    break;
                default:
                    Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(null);
                    Attributes[FieldProperty.Length] = new LengthAttribute(50);
                    break;
            }
        }

        public string DisplayName { get; private set; }
        public string ColumnName { get; private set; }
        public RecordType RecordType { get; private set; }
        public FieldDataType FieldDataType { get; private set; }
        public bool AllowEmpty { get; set; }
        public bool IsTracked { get; set; }
        public FieldAttributeCollection Attributes { get; private set; }
    }

    public class FieldAttributeCollection : Dictionary<FieldProperty, object>
    {
        public bool Contains(FieldProperty property)
        {
            return ContainsKey(property);
        }
    }

    public class FieldManager
    {
        public FieldManager()
        {
            SavedFields = new List<FieldDescriptor>();
        }

        public List<FieldDescriptor> SavedFields { get; private set; }
        public bool IsNotificationSuspended { get; private set; }

        public void Save(FieldDescriptor field)
        {
            SavedFields.Add(field);
        }

        public void SuspendSchemaChangeNotification()
        {
            IsNotificationSuspended = true;
        }

        public void ResumeSchemaChangeNotification()
        {
            IsNotificationSuspended = false;
        }

        /// <summary>
        /// Empty in this stub, so calling it changes nothing, whereas the host's call refreshes its
        /// field schema.
        /// </summary>
        public void RefreshSchema(bool force)
        {
        }
    }

    public class PhoneTemplate
    {
        public PhoneTemplate(string name, RecordType recordType)
        {
            Name = name;
            RecordType = recordType;
        }

        public string Name { get; private set; }
        public RecordType RecordType { get; private set; }
    }

    public class TemplateManager
    {
        private readonly ActFramework framework;

        public TemplateManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public PhoneTemplate[] GetPhoneTemplates(RecordType recordType)
        {
            return framework.PhoneTemplates.Where(x => x.RecordType == recordType).ToArray();
        }

        public void Save(PhoneTemplate template)
        {
            framework.PhoneTemplates.Add(template);
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    public enum SupplementalType
    {
        Layouts = 1,
        Forms = 4
    }

    public class SupplementalFileManager
    {
        public SupplementalFileManager()
        {
            Workgroup = new WorkgroupFiles();
        }

        public WorkgroupFiles Workgroup { get; private set; }
    }

    public class WorkgroupFiles
    {
        // The setting ACT_WORKGROUP_FOLDER names the root folder; the temp folder by default.
        public WorkgroupFiles()
        {
            RootFolder = Environment.GetEnvironmentVariable("ACT_WORKGROUP_FOLDER") ?? Path.GetTempPath();
        }

        public string RootFolder { get; set; }

        // One folder a type under the root, given with a closing separator.
        public string GetTypePath(SupplementalType type, bool create)
        {
            string path = Path.Combine(RootFolder, type.ToString());
            if (create) Directory.CreateDirectory(path);
            return path + Path.DirectorySeparatorChar;
        }
    }
}
