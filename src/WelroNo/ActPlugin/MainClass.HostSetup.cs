/*
 * Wires the plugin into the host window: it resolves the forms folder, checks the user's role,
 * retitles the main window, swaps a picture control's image, and adds, finds and removes toolbar
 * buttons and sub-items. Every toolbar helper looks up the same command bar, keyed by resource
 * string 256, on each call. A sub-item's internal name must contain the separator from resource
 * 290, because the part before its last occurrence names the parent button. Several helpers
 * swallow exceptions, so a missing bar or control fails silently.
 */
using System;
using System.Collections.Generic;
using Act.UI;
using Act.UI.Core;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.SupplementalFiles;
using System.Drawing;

namespace WelroNo.ActPlugin
{
    public partial class MainClass : IPlugin
    {
        /// <summary>
        /// Ends the result with the resource 218 string, so callers can append a file name straight
        /// to it. Only the final character is compared, and an empty path would make Substring
        /// throw into the caller's handler.
        /// </summary>
        private string GetConfigurationPath()
        {
            string path = _actApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Forms, true);

            if (!path.Substring(path.Length - 1, 1).Equals(GetResourceString(218)))
            {
                path = path + GetResourceString(218);
            }

            return path;
        }

        public bool IsAdministrator()
        {
            // Matches only the exact administrator role, comparing role IDs rather than role
            // objects.
            return _actApp.ActFramework.CurrentUser.Role.RoleID == _actApp.ActFramework.Roles.Role_Administrator.RoleID;
        }

        void ChangeTitle()
        {
            WelroNo.TitleChanger.TitleChanger titleChanger = new WelroNo.TitleChanger.TitleChanger();
            titleChanger.ActApp = _actApp;
            titleChanger.OnActLogon();
        }

        /// <summary>
        /// Searches two levels only, the top-level controls and their direct children. Names are
        /// lowercased before comparing, so only a lowercase resource 224 can match. If a matching
        /// control is not a PictureBox, the cast yields null and the exception ends the loop
        /// silently.
        /// </summary>
        void ImageCtrlFormFix()
        {
            try
            {
                foreach (System.Windows.Forms.Control Ctrl in _actApp.Controls)
                {

                    if (Ctrl.HasChildren)
                    {

                        foreach (System.Windows.Forms.Control cm in Ctrl.Controls)
                        {
                            if (cm.Name.ToLower() == GetResourceString(224))
                            {
                                (cm as PictureBox).Image = ResourceStrings.Strings.GetQuickNotesPluginImage();
                                (cm as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                            }
                        }

                    }
                }
            }
            catch { }

        }

        void AddCommand(string caption, string tooltip, string name, System.Drawing.Image iconimage, Image misc)
        {

            // The button gets no handler here, and it is added to bar 256's collection after its
            // Parent is set to that same collection.
            Act.UI.Core.CommandBarButton cmd = new Act.UI.Core.CommandBarButton(caption, tooltip, null, name, iconimage, misc);

            cmd.Parent = _actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection;
            _actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection.Add(cmd);

        }


        void RemoveCommandButton(string name)
        {
            try
            {
                Act.UI.Core.CommandBarControl control = ((Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection.Find(name));
                _actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection.Remove(control);
            }
            catch { }
        }

        /// <summary>
        /// Can run again for the same innName: any existing sub-item is first revoked and detached,
        /// so it is replaced rather than duplicated. The name is used as both caption and tooltip,
        /// and fVisible only sets HasSeparator. The callback is registered before the button is
        /// attached, so a throw in AddSubItem leaves a registered command with no visible item.
        /// </summary>
        void FixCommand(string innName, string name, System.Drawing.Icon icon, bool fVisible, CommandHandler callback)
        {
            try
            {
                if (commandExists(innName))
                {
                    removeBtn(innName);
                }

                Act.UI.Core.CommandBarControl parentButton = (Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection[parentName(innName)];

                Act.UI.Core.CommandBarButton subButton = new Act.UI.Core.CommandBarButton(name, name, null, innName, null, null);

                subButton.DisplayStyle = (Act.UI.Core.CommandBarControl.ItemDisplayStyle)2;
                if (icon != null)
                    subButton.Icon = icon;
                subButton.HasSeparator = fVisible;

                _actApp.RegisterCommand(innName, callback, (RegisterType)0);
                parentButton.AddSubItem(subButton);
            }
            catch { }
        }

        bool commandExists(string name)
        {
            return _actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection[name] != null;
        }

        string parentName(string name)
        {
            // If the separator's last occurrence starts at index 7, the first 7 characters are
            // returned. A name without the separator gives -1, and Substring throws.
            return name.Substring(0, name.LastIndexOf(GetResourceString(290)));
        }


        /// <summary>
        /// The command is revoked before the control is looked up and detached from its parent's
        /// sub-items.
        /// </summary>
        void removeBtn(string name)
        {
            _actApp.RevokeCommand(name);

            Act.UI.Core.CommandBarControl child = ((Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection[name]);

            ((Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[GetResourceString(256)].ControlCollection[parentName(name)]).RemoveSubItem(child);
        }
    }
}
