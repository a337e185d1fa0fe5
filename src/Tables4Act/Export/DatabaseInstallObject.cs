/*
 * Holds the data gathered for a database export: table schemas, picklists, users and layouts, each
 * kept in its own list on one container object.
 */
using System;
using System.Collections.Generic;

namespace Tables4Act.Export
{
    public class DatabaseSchemaObject
    {
        public List<TableSchemaForExport> TableSchemas { get; set; }
        public List<ActPickList> Picklists { get; set; }
        public List<DatabaseUser> Users { get; set; }
        public List<ActLayout> ActLayouts { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, so callers can add items straight away, and an
        /// export with nothing of a kind yields an empty list.
        /// </summary>
        public DatabaseSchemaObject() 
        {
            TableSchemas = new List<TableSchemaForExport>();
            Picklists = new List<ActPickList>();
            Users = new List<DatabaseUser>();
            ActLayouts = new List<ActLayout>();
        }

    }

    /// <summary>
    /// A plain property bag for one user; unset flags stay false and RoleID stays Guid.Empty.
    /// </summary>
    public class DatabaseUser
    {
        public string ContactName { get; set; }
        public string UserName { get; set; }
        public Guid RoleID { get; set; }
        public bool AllowDelete { get; set; }
        public bool CanChangePassword { get; set; }
        public bool ManageSyncSubscriptionList { get; set; }
        public string DisplayName { get; set; }
        public bool MustChangePassword { get; set; }
        public bool PasswordExpires { get; set; }
        public bool UseAccountingLink { get; set; }
        public bool UsePersonalFiles { get; set; }
        public string UserLogOn { get; set; }
        public string Status { get; set; }
        public bool AllowExport { get; set; }
        public bool AllowRemoteAdmin { get; set; }
        public bool AllowHandheldDeviceSync { get; set; }


    }
}
