using System;
using System.Collections.Generic;

using Automation.Core.CommonFiles;
using Automation.Core.CommonFiles.Avatar;
using Automation.ObjectAccessibility;
using Diagnostics;
using System.ComponentModel;

namespace ZenviVioAccessBridge
{
    /// <summary>
    /// Object model representing the AA Jalrelix avatar file. This class wil abstract the functionality of the avatar file.
    /// </summary>
    public class ZenviVioFile
    {
        private AvatarFile theAvatarFile;
        private List<string> avatars;
        private string currentAvatarObjectID = string.Empty;

        /// <summary>
        /// Contructor to create ZenviVioFile class object with AvatarFile class object. AvatarFile abstracts the avtar file which is related to the Avatar Designer
        /// </summary>
        /// <param name="aFile">AvatarFile class</param>
        public ZenviVioFile(AvatarFile aFile)
        {
            this.theAvatarFile = aFile;
            avatars = new List<string>();
            foreach (Avatar m in theAvatarFile.Avatars)
            {
                avatars.Add(m.ID);
            }
        }

        /// <summary>
        /// Finds if any of the avatars have the window title same as with the given window title. If the avatar is loaded then they will be ignored becuase the avatar with the
        /// modified window title is loaded run-time.
        /// </summary>
        /// <param name="windowName">WindowName to search</param>
        /// <param name="avatarType">Window or Dialog</param>
        /// <returns>whether avatar is present with the window name or not</returns>
        public bool IsAvatarPresent(string windowName, Avatar.AvatarTypes avatarType, string selectedAvatarID, List<string> ignoreAvatarids)
        {
            bool isAvatarPresent = false;
            try
            {
                if (ignoreAvatarids == null) ignoreAvatarids = new List<string>();
                foreach (Avatar tempAvatarObject in theAvatarFile.Avatars)
                {
                    if (tempAvatarObject.Type == avatarType)
                    {
                        if (!tempAvatarObject.ID.Equals(selectedAvatarID) && !ignoreAvatarids.Contains(tempAvatarObject.ID))
                        {
                            if (tempAvatarObject.Name.Equals(windowName))
                            {
                                isAvatarPresent = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: IsAvatarPresent: " + e.Message);
            }
            return isAvatarPresent;
        }

        /// <summary>
        /// Finds if the avatar with the given avatarID is present.
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <returns>whether avatar is present with the window name or not</returns>
        public bool IsAvatarPresent(string avatarID)
        {
            bool isAvatarPresent = false;
            try
            {
                Avatar avatar = GetAvatarFromAvatarID(avatarID);
                if (avatar != null)
                {
                    isAvatarPresent = true;
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: IsAvatarPresent: " + e.Message);
            }
            return isAvatarPresent;
        }

        /// <summary>
        /// Updates the Avatar Image.
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <param name="avatarImage">Avatar image to be set</param>
        /// <returns>True if successfuly updated</returns>
        public bool UpdateAvatarImage(string avatarID, System.Drawing.Image avatarImage)
        {
            bool isSucess = false;
            try
            {
                Avatar avatar = GetAvatarFromAvatarID(avatarID);
                if (avatar != null)
                {
                    avatar.Image = avatarImage;
                    isSucess = true;
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: UpdateAvatarImage: " + e.Message);
            }
            return isSucess;
        }

        /// <summary>
        /// Update the Avatar Title of the given Avtar with the given window title.
        /// </summary>
        /// <param name="avatar">Avatar whose title is to be changed</param>
        /// <param name="windowTitle">window title</param>
        /// <returns>true if sucessfully updated</returns>
        public bool UpdateAvatarTitle(Avatar avatar, string windowTitle)
        {
            bool isSucess = false;
            try
            {
                if (avatar != null)
                {
                    avatar.WindowTitle = windowTitle;
                    avatar.WindowTitleID = new CommonMethods().CreateUniqueID().ToString();
                    if (avatar.Type == Avatar.AvatarTypes.Window)
                    {
                        avatar.Name = windowTitle;
                    }
                    else
                    {
                        avatar.Name = windowTitle + "_" + avatar.RootNode.Attributes["Title"];
                    }
                    isSucess = true;
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: UpdateAvatarTitle: " + e.Message);
            }
            return isSucess;
        }

        /// <summary>
        /// Update the Avatar Image of the given Avtar with the given image.
        /// </summary>
        /// <param name="avatar">Avatar whose image is to be changed</param>
        /// <param name="avatarImage">avatar image</param>
        /// <returns>true if sucessfully updated</returns>
        public bool UpdateAvatarImage(Avatar avatar, System.Drawing.Image avatarImage)
        {
            bool isSucess = false;
            try
            {
                if (avatar != null)
                {
                    avatar.Image = avatarImage;
                    isSucess = true;
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: UpdateAvatarImage: " + e.Message);
            }
            return isSucess;
        }

        /// <summary>
        /// Add the avatar to the avatar file. Call SaveAvatarFile(); or SaveAvatarFile(string path); after adding avatars.
        /// </summary>
        /// <param name="avatar">Avatar to save</param>
        /// <returns>true, if avatar is added successfully</returns>
        public bool AddAvatarToFile(Automation.Core.CommonFiles.Avatar.Avatar avatar)
        {
            bool isSuccess = false;
            theAvatarFile.Avatars.Add(avatar);
            avatars.Add(avatar.ID);
            isSuccess = true;
            return isSuccess;
        }

        /// <summary>
        /// Deletes the avatar from the Avatar XML File
        /// </summary>
        /// <param name="avatarID">avatar id to be deleted</param>
        /// <returns>true if sucessfully deleted</returns>
        public bool DeleteAvatarsFromFile(string[] avatarID)
        {
            bool isSucess = false;
            try
            {
                if (avatarID.Length == 0)
                {
                    return true;
                }

                for (int index = 0; index < avatarID.Length; index++)
                {
                    Avatar avatar = GetAvatarFromAvatarID(avatarID[index]);
                    if (avatar != null)
                    {
                        avatars.Remove(avatar.ID);
                        theAvatarFile.Avatars.Remove(avatar);
                        isSucess = true;
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: DeleteAvatarsFromFile: " + e.Message);
            }
            return isSucess;
        }


        /// <summary>
        /// Save the avatar to the same place where it was loaded.
        /// </summary>
        /// <returns>true, if file is saved successfully</returns>
        public bool SaveAvatarFile()
        {
            bool isSuccess = false;
            this.theAvatarFile.Save();
            isSuccess = true;
            return isSuccess;
        }

        /// <summary>
        /// Save the avatar file to the given path.
        /// </summary>
        /// <param name="path">path to save</param>
        /// <returns>true, if file is saved successfully</returns>
        public bool SaveAvatarFile(string path)
        {
            bool isSuccess = false;
            this.theAvatarFile.Save(path);
            isSuccess = true;
            return isSuccess;
        }


        /// <summary>
        /// Gets the Avatar from the Avatar file with the given avatar id
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <returns>Avatar with the given avatar id</returns>
        public Avatar GetAvatarFromAvatarID(string avatarID)
        {
            Avatar avatar = null;
            try
            {
                foreach (Avatar temp in theAvatarFile.Avatars)
                {
                    if (temp.ID.Equals(avatarID))
                    {
                        avatar = temp;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: GetAvatarFromAvatarID: " + e.Message);
            }
            return avatar;
        }

        /// <summary>
        /// Find the relevant object under the input window title. if the object under the window title is found then the 
        /// corresponding avatar Id is returned. The object is find out based on the AAObjectNode.
        /// </summary>
        /// <param name="aaObjectNode">Command NOde to serach</param>
        /// <param name="avatarCmdInfo">avatar id if found else an empty string. If the avatar is found then return the object id also</param>
        /// <param name="selectedAvatarID">selected avatar id. The selected avatar is ignored while searching because the 
        /// selcted avatar is loaded runtime with the modified values</param>
        /// <returns>true if found</returns>
        public bool IsObjectAvatarWithAAObjectNodePresent(AAObjectNode aaObjectNode,
                                out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID, List<string> ignoreAvatarIds, 
                                Automation.Core.TaskModel.WindowModel.WindowStructure wndStruct, bool checkSearchedCriteria)
        {
            bool isObjectAvatarPresent = false;
            avatarCmdInfo.avatarId = string.Empty;
            avatarCmdInfo.objectId = string.Empty;
            avatarCmdInfo.updateId = string.Empty;
            avatarCmdInfo.windowTitleId = string.Empty;
            if (ignoreAvatarIds == null) ignoreAvatarIds = new List<string>();

            try
            {
                if (wndStruct.Title != string.Empty)
                {
                    foreach (Avatar tempAvatarObject in theAvatarFile.Avatars)
                    {
                        if (tempAvatarObject.Type == Avatar.AvatarTypes.Object)
                        {
                            if (!tempAvatarObject.ID.Equals(selectedAvatarID) && !ignoreAvatarIds.Contains(tempAvatarObject.ID))
                            {
                                if (wndStruct.Title.Equals(tempAvatarObject.WindowTitle))
                                {
                                    ZenviVio avatar = new ZenviVio(tempAvatarObject);
                                    string objectId = avatar.GetObjectIDFromAAObjectNode(aaObjectNode, true, checkSearchedCriteria);
                                    if (!objectId.Equals(string.Empty))
                                    {
                                        isObjectAvatarPresent = true;
                                        avatarCmdInfo.avatarId = tempAvatarObject.ID;
                                        avatarCmdInfo.objectId = objectId;
                                        avatarCmdInfo.updateId = tempAvatarObject.UpdateID;
                                        avatarCmdInfo.windowTitleId = tempAvatarObject.WindowTitleID;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: IsObjectAvatarWithAAObjectNodePresent: " + e.Message);
            }
            currentAvatarObjectID = avatarCmdInfo.objectId;
            return isObjectAvatarPresent;
        }


        /// <summary>
        /// Find the relevant object under the input window title. if the object under the window title is found then the 
        /// corresponding avatar Id is returned. The object is find out based on the AAObjectNode.
        /// </summary>
        /// <param name="aaObjectNode">Command NOde to serach</param>
        /// <param name="avatarCmdInfo">avatar id if found else an empty string. If the avatar is found then return the object id also</param>
        /// <param name="selectedAvatarID">selected avatar id. The selected avatar is ignored while searching because the 
        /// selcted avatar is loaded runtime with the modified values</param>
        /// <returns>true if found</returns>
        public bool IsObjectAvatarWithAAObjectNodePresent(AAObjectNode aaObjectNode,
                        out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID, List<string> ignoreAvatarIds, bool checkSearchedCriteria)
        {
            bool isObjectAvatarPresent = false;
            avatarCmdInfo.avatarId = string.Empty;
            avatarCmdInfo.objectId = string.Empty;
            avatarCmdInfo.updateId = string.Empty;
            avatarCmdInfo.windowTitleId = string.Empty;
            if (ignoreAvatarIds == null) ignoreAvatarIds = new List<string>();

            try
            {
                foreach (Avatar tempAvatarObject in theAvatarFile.Avatars)
                {
                    if (tempAvatarObject.Type == Avatar.AvatarTypes.Object)
                    {
                        if (!tempAvatarObject.ID.Equals(selectedAvatarID) && !ignoreAvatarIds.Contains(tempAvatarObject.ID))
                        {
                            ZenviVio avatar = new ZenviVio(tempAvatarObject);
                            string objectId = avatar.GetObjectIDFromAAObjectNode(aaObjectNode, true, checkSearchedCriteria);
                            if (!objectId.Equals(string.Empty))
                            {
                                isObjectAvatarPresent = true;
                                avatarCmdInfo.avatarId = tempAvatarObject.ID;
                                avatarCmdInfo.objectId = objectId;
                                avatarCmdInfo.updateId = tempAvatarObject.UpdateID;
                                avatarCmdInfo.windowTitleId = tempAvatarObject.WindowTitleID;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.WriteToLogFile("ZenviVioFile: IsObjectAvatarWithAAObjectNodePresent: " + e.Message);
            }
            currentAvatarObjectID = avatarCmdInfo.objectId;
            return isObjectAvatarPresent;
        }

        /// <summary>
        /// Gets the object id that the last IsObjectAvatarWithAAObjectNodePresent search found; empty when none.
        /// </summary>
        /// <returns>object id</returns>
        public string GetCurrentAvatarObjectID()
        {
            return currentAvatarObjectID;
        }

        /// <summary>
        /// Gets the Avatar File. Meant for internal usage
        /// </summary>
        /// <returns>returns the avatar file</returns>
        public AvatarFile GetAvatarFile()
        {
            return theAvatarFile;
        }
    }
}
