/*
 * Reaches the running host through ActApplication.Instance to get the framework, the workgroup
 * layouts folder, and field descriptors found by display name for contacts, opportunities,
 * companies and groups. Every lookup goes back to that instance, so the host application must
 * exist before any of these methods is called. The four field lookups share one private search. A
 * separate helper strips the phone-extension suffix from a display name.
 */
using System.Linq;
using Act.Framework;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;
using Act.UI;

namespace Tables4Act.Shared
{
    public static class ActHelper
    {
        public static ActFramework GetActFwk()
        {
            return ActApplication.Instance.ActFramework;
        }

        public static string GetLayoutsFolder()
        {
            // The true argument asks for the layouts folder to be created where it is missing, so
            // callers can write into the returned path straight away.
            return GetActFwk().SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Layouts, true);
        }

        public static MutableEntityFieldDescriptor GetContactFieldByDisplayName(string displayName)
        {
            return GetFieldByDisplayName(GetActFwk().Contacts, displayName);
        }

        public static MutableEntityFieldDescriptor GetOpportunityFieldByDisplayName(string displayName)
        {
            return GetFieldByDisplayName(GetActFwk().Opportunities, displayName);
        }

        public static MutableEntityFieldDescriptor GetCompanyFieldByDisplayName(string displayName)
        {
            return GetFieldByDisplayName(GetActFwk().Companies, displayName);
        }

        public static MutableEntityFieldDescriptor GetGroupFieldByDisplayName(string displayName)
        {
            return GetFieldByDisplayName(GetActFwk().Groups, displayName);
        }

        /// <summary>
        /// A phone field is exported with its extension part as a text field ("Phone Ext."); the
        /// real field is the name without that suffix.
        /// </summary>
        public static string GetRealPhoneFieldName(string displayName)
        {
            string suffix = " Ext.";
            // "Phone Ext." gives "Phone", while "Phone" and "Phone Ext" (no dot) come back
            // unchanged. The match is case-sensitive, so "Phone ext." is also left as is.
            return displayName.EndsWith(suffix) ? displayName.Substring(0, displayName.Length - suffix.Length) : displayName;
        }

        // The first descriptor whose display name matches, ignoring case, else null.
        private static MutableEntityFieldDescriptor GetFieldByDisplayName(MutableEntityManager manager, string displayName)
        {
            // Both sides are lower-cased, so "first name" finds "First Name". The first match wins
            // and no match gives null. A null displayName throws as soon as one descriptor is
            // compared, but not when the manager has no descriptors.
            return manager.GetMutableEntityFieldDescriptors().FirstOrDefault(x => x.DisplayName.ToLower() == displayName.ToLower());
        }
    }
}
