using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Automation.Core.TaskModel;
using Automation.Core.CommonFiles.Avatar;
using Automation.Core.TaskModel.WindowModel;
using Automation.Core.Common;
using System.Resources;
using Automation.ObjectModel;

using Automation.ObjectAccessibility;
using Automation.Common.Configuration;
using System.Management;
using System.Security.Cryptography;
using Automation.Common;


namespace ZenviVioAccessBridge
{
    [LicenseProvider(typeof(Licensing.EmbeddedLicenseProvider))]
    public class AvatarAccessBridge : IAvatarAccessBridge
    {
        #region "Data Members"
        const string RecorderTechnologyKey = "RecorderTechnology";

        public AAOABTechnology installPluginTech;
        public bool IsCrossDomainExists;
        AvatarFile avatarFile;
        Avatar createAvatar;
        CommonMethods commonMethods;
        ZenviVioFile avatarAccessFile;
        string errorCode;
        string errorText;
        int avatarSequence = 1;
        
        #endregion

        #region "APIs"

        /// <summary>
        /// This is the constructor for the object, to create the AvatarAccessBridge object
        /// this passes the avatarfile object which is already created.
        /// This objct will be used throughout this API to refer to the avatarfile as default
        /// </summary>
        /// <param name="aFile">AvatarFile</param>
        public AvatarAccessBridge(AvatarFile aFile)
        {
            // Initialize the data member for the installtech
            this.installPluginTech = null;
            this.IsCrossDomainExists = false;

            if (aFile != null)
            {
                //Create the avatar file as the base object for the complete usage of the API
                this.avatarFile = aFile;

                commonMethods = new CommonMethods();
                avatarAccessFile = new ZenviVioFile(this.avatarFile);
            }
            else
            {
                //*** If avatarFile is not present then set the last error
                this.errorCode = CommonLib.GetString(CommonLib._ERROR_CODE_KEY);
                this.errorText = CommonLib.GetString(CommonLib._ERROR_MESSAGE_KEY);
            }
        }

        /// <summary>
        /// This will and should be called after every API call is performed to know the error/success.
        /// This passes out the last error message stored on the error stack
        /// </summary>
        /// <param name="errorText">string</param>
        /// <param name="errorCode">string</param>
        public void GetAABLastError(out string errorText, out string errorCode)
        {
            errorCode = this.errorCode;
            errorText = this.errorText;
        }
        
        /// <summary>
        /// This will create the avatar for the window and returns the Avatar object.
        /// It also adds the avatar in the file if fileOption is set to true.
        /// </summary>
        /// <param name="wndStruct">WindowStructure</param>
        /// <param name="avatarImage">Image</param>
        /// <param name="isAddToFile">bool</param>
        /// <param name="avatarID">out String. Can be used to fetch the avatar object using GetAvatarFromID fn</param>
        /// <returns>Avatar</returns>
        public Avatar CreateWindowAvatar(WindowStructure wndStruct, Image avatarImage, AAOABTechnology avatarTech, bool isAddToFile, out string avatarID)
        {
            avatarID = string.Empty;
            try
            {
                if (avatarFile != null)
                {
                    createAvatar = new Avatar(avatarFile);
                    CreateZenviVio(wndStruct, avatarImage, avatarTech, Avatar.AvatarTypes.Window, false);

                    AAObjectNode rootObjNode = CreateZenviVioTree(wndStruct.Handle, avatarTech, AAOABTechnologyMode.BLINDPATTERN, createAvatar.AvatarVersion);

                    if (rootObjNode != null)
                    {
                        Automation.Core.CommonFiles.Avatar.ObjectNode rootNode = new Automation.Core.CommonFiles.Avatar.ObjectNode();

                        // 1). Transfer Primary properties
                        commonMethods.SetObjectNodeFromAAObjectNode(rootNode,rootObjNode);

                        // 2). Transfer nested child properties
                        commonMethods.SetObjectRootNodeFromAAObjectNodeTree(rootNode, rootObjNode);

                        createAvatar.RootNode = rootNode;
                        avatarID = createAvatar.ID;

                        if (isAddToFile)
                        {
                            avatarAccessFile.AddAvatarToFile(createAvatar);
                        }
                    }
                    else
                    {
                        //*** If OAB returns null object then return the last error where it is caught in TimeoutEvent
                        // Inside OAB we return null incase of TimeoutException then catch it where repeat is counter is sufficed
                        this.errorCode = CommonLib.GetString(CommonLib._ERROR_CODE_KEY);
                        this.errorText = CommonLib.GetString(CommonLib._ERROR_MESSAGE_KEY);
                    }
                }
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("CreateWindowAvatar(): " + e.Message);
                commonMethods.LogInfoToFile("CreateWindowAvatar(): " + e.Message);
                this.errorText = e.Message;
            }

            return createAvatar;
        }

        /// <summary>
        /// This will create the object avatar and returns an avatar object.
        /// It also adds the avatar in the file if fileOption is set to true.
        /// </summary>
        /// <param name="wndStruct">WindowStructure. Must be passed.</param>
        /// <param name="avatarImage">The image File for the avatar. Can be null.</param>
        /// <param name="aaObjectNode">The AA Object node. Must be passed.</param>
        /// <param name="isAddToFile">If set to true, the avatar will be added in the file.</param>
        /// <param name="avatarID">Returns the avatar id of the avatar object created.</param>
        /// <param name="objectID">Returns the object id of the avatar object created.(Mainly used for drag drop case where creation of new avatar is needed for that window avatar)</param>
        /// <returns>Return the Avatar object.</returns>
        public Avatar CreateObjectAvatar(WindowStructure wndStruct, Image avatarImage, AAObjectNode aaObjectNode, AAOABTechnology avatarTech, bool isAddToFile, out string avatarID, out string objectID)
        {
            avatarID = string.Empty;
            objectID = string.Empty;
            try
            {
                if (avatarFile != null)
                {
                    if (aaObjectNode != null)
                    {
                        createAvatar = new Avatar(avatarFile);

                        CreateZenviVio(wndStruct, avatarImage, avatarTech, Avatar.AvatarTypes.Object, false);

                        // Modify the name for the window object at the time of avatar creation
                        createAvatar.Name = createAvatar.Name + "/" + aaObjectNode.objNode.Name;

                        // Add the AA Obj Node to it            
                        Automation.Core.CommonFiles.Avatar.ObjectNode rootNode = new Automation.Core.CommonFiles.Avatar.ObjectNode();

                        // 1). Transfer Primary properties
                        commonMethods.SetObjectNodeFromAAObjectNode(rootNode, aaObjectNode);

                        // 2). Transfer nested child properties
                        commonMethods.SetObjectRootNodeChildFromAAObjectNodeItems(rootNode, aaObjectNode);

                        objectID = rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];

                        createAvatar.RootNode = rootNode;
                        avatarID = createAvatar.ID;

                        if (isAddToFile)
                        {
                            avatarAccessFile.AddAvatarToFile(createAvatar);
                        }
                    }
                    else
                    {
                        this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_CREATION_WINDOW_SET_NULL);
                        this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_CREATION_WINDOW_SET_NULL);
                    }
                }
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("CreateObjectAvatar(): " + e.Message);
                commonMethods.LogInfoToFile("CreateObjectAvatar(): " + e.Message);
                this.errorText = e.Message;
            }
            return createAvatar;
        }

        public bool IsObjectAvatarPresent(AAObjectNode aaObjNode, out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID = "", List<String> ignoreAvatarIds = null, bool checkSearchedCriteria = false)
        {
            bool retValue = false;
            //*** Added Instrumentation
            COMLogger instrLogger = new COMLogger();
            instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_002),0);

            avatarCmdInfo.avatarId = String.Empty;
            avatarCmdInfo.objectId = String.Empty;
            avatarCmdInfo.updateId = String.Empty;
            avatarCmdInfo.windowTitleId = String.Empty;

            if (avatarFile != null)
            {
                if (aaObjNode != null)
                {
                    if (avatarAccessFile.IsObjectAvatarWithAAObjectNodePresent(aaObjNode, out avatarCmdInfo, selectedAvatarID, ignoreAvatarIds, checkSearchedCriteria))
                    {
                        retValue = true;

                        //*** Confirmation has been done and start logging into instrumentation
                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_003), avatarCmdInfo.avatarId);
                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_004), avatarAccessFile.GetCurrentAvatarObjectID());
                    }
                    else
                    {
                        //*** If avatar not returned then update the last error
                        this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_NOT_PRESENT);
                        this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_NOT_PRESENT);
                         
                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_019), 0);
                    }
                }
                else
                {
                    //*** AA Node passoed is null
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_CREATION_WINDOW_SET_NULL);
                    this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_CREATION_WINDOW_SET_NULL);

                    instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_020), 0); 
                }
            }
            else
            {
                //*** Avatar File does not exist
                this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_CREATION_WINDOW_SET_NULL);
                this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_CREATION_WINDOW_SET_NULL);

                instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_005), 0); 
            }

            // Return the Boolean Value now
            return retValue;
        }

        public bool IsObjectAvatarPresent(WindowStructure wndStruct, AAObjectNode aaObjNode, out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID = "", List<String> ingnoreAvatarIds = null, bool checkSearchedCriteria = false)
        {
            bool retValue = false;

            //*** Added Instrumentation
            COMLogger instrLogger = new COMLogger();
            instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_006), 0);

            avatarCmdInfo.avatarId = String.Empty;
            avatarCmdInfo.objectId = String.Empty;
            avatarCmdInfo.updateId = String.Empty;
            avatarCmdInfo.windowTitleId = String.Empty;

            if (avatarFile != null)
            {
                if (aaObjNode != null)
                {
                    if (avatarAccessFile.IsObjectAvatarWithAAObjectNodePresent(aaObjNode, out avatarCmdInfo, selectedAvatarID, ingnoreAvatarIds, wndStruct, checkSearchedCriteria))
                    {
                        retValue = true;

                        //*** Confirmation has been done and start logging into instrumentation
                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_003), avatarCmdInfo.avatarId);
                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_004), avatarAccessFile.GetCurrentAvatarObjectID());
                    }
                    else
                    {
                        //*** If avatar not returned then update the last error
                        this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_NOT_PRESENT);
                        this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_NOT_PRESENT);

                        instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_019), 0);
                    }
                }
                else
                {
                    //*** AA Node passoed is null
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_CREATION_WINDOW_SET_NULL);
                    this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_CREATION_WINDOW_SET_NULL);

                    instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_020), 0);
                }
            }
            else
            {
                //*** Avatar File does not exist
                this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_CREATION_WINDOW_SET_NULL);
                this.errorText = CommonLib.GetString(CommonLib._TEXT_AVATAR_CREATION_WINDOW_SET_NULL);

                instrLogger.SendToInstrumentation(CommonLib.GetString(CommonLib._INSTRU_MSG_005), 0);
            }

            // Return the Boolean Value now
            return retValue;
        }

        public bool IsAvatarPresent(string windowName, Avatar.AvatarTypes avatarType, string selectedAvatarID = "", List<String> ignoreAvatarIds = null)
        {
            bool retValue = false;

            retValue = avatarAccessFile.IsAvatarPresent(windowName, avatarType, selectedAvatarID, ignoreAvatarIds);

            return retValue;
        }

        public bool IsAvatarPresent(string avatarID)
        {
            bool retValue = false;

            retValue = avatarAccessFile.IsAvatarPresent(avatarID);

            return retValue;
        }

        public string GetObjectIDFromAAObjectNode(string avatarID, AAObjectNode aaObjectNode)
        {
            string retObjID = string.Empty;

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            ZenviVio avatar = new ZenviVio(createAvatar);

            // Call the avatar fn
            retObjID = avatar.GetObjectIDFromAAObjectNode(aaObjectNode, false, false);

            return retObjID;
        }

        public string GetObjectIDAndAAObjectNodeFromAAObjectNode(string avatarID, AAObjectNode aaObjectNode, out AAObjectNode retAAObjectNode)
        {
            string retObjID = string.Empty;

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            ZenviVio avatar = new ZenviVio(createAvatar);

            // Call the avatar fn
            retObjID = avatar.GetObjectIDAndAAObjectFromAAObjectNode(aaObjectNode, out retAAObjectNode);

            return retObjID;
        }

        public AAObject GetAAObjectFromObjectID(string avatarID, string objID)
        {
            AAObject retAAObj = new AAObject();

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            ZenviVio avatar = new ZenviVio(createAvatar);
            retAAObj = avatar.GetAAObjectFromObjectID(objID);

            return retAAObj;
        }

        /// <summary>
        /// This API returns the AAObjectNode object present at the (x,y) passed in the Avatar.
        /// </summary>
        /// <param name="x">int</param>
        /// <param name="y">int</param>
        /// <returns>AAObject object node</returns>
        public AAObjectNode GetAAObjectNodeFromXY(Avatar avatar, int x, int y, out Dictionary<string, string> NameIDDict)
        {
            AAObjectNode aaObjNode = new AAObjectNode();
            Dictionary<string, string> dict = new Dictionary<string, string>();
            NameIDDict = null;
            if (avatar != null)
            {
                try
                {
                    // get the Avatar object
                    ZenviVio getAvatar = new ZenviVio(avatar);

                    // get the AA object to save using the trav order list
                    aaObjNode = getAvatar.GetAAObjectNodeListFromXY(x, y, dict);
                    NameIDDict = dict;
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("GetAAObjectNodeFromXY() : " + e.Message);
                    this.errorText = e.Message;
                    NameIDDict = null;
                }
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }
            return aaObjNode;
        }

        public AAObjectNode GetAAObjectNodeFromXY(string avatarID, int x, int y, out Dictionary<string, string> NameIDDict)
        {
            AAObjectNode aaObjNode = new AAObjectNode();

            Avatar avatarObj = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            if (avatarObj != null)
            {
                aaObjNode = GetAAObjectNodeFromXY(avatarObj, x, y, out NameIDDict);
            }
            else
            {
                NameIDDict = null;
            }

            return aaObjNode;
        }

        /// <summary>
        /// This will return the first child from the root node of the avatar object passed. Returns null if no children are present.
        /// </summary>
        /// <param name="avatar">The avatar from which the object tree is to be roamed.</param>
        /// <returns>AAObjectNode which is the first child of the root node.</returns>
        public AAObjectNode GetFirstChildFromAvatar(Avatar avatar)
        {
            AAObjectNode firstObjectNode = null;
            if (avatar != null)
            {
                try
                {
                    ZenviVio tempAvatar = new ZenviVio(avatar);
                    firstObjectNode = tempAvatar.GetAvatarFirstChild();
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("GetFirstChildFromAvatar() : " + e.Message);
                    this.errorText = e.Message;
                    Log.Write(Log.Modules.AVATAR_ACCESS_BRIDGE, Log.LogTypes.ERROR, "Exception occurred while getting the first child.", string.Empty, e);
                    Log.Write(Log.Modules.Framework, Log.LogTypes.ERROR, "Exception occurred while getting the first child.", string.Empty, e);
                }
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
                Log.Write(Log.Modules.AVATAR_ACCESS_BRIDGE, Log.LogTypes.ERROR, "MSG_AVATAR_FILE_NOT_VALID", "LBL_AVATAR_FILE_NOT_VALID"); 
                Log.Write(Log.Modules.Framework, Log.LogTypes.ERROR, "MSG_AVATAR_FILE_NOT_VALID", "LBL_AVATAR_FILE_NOT_VALID"); 
            }

            return firstObjectNode;
        }

        public AAObjectNode GetFirstChildFromAvatar(string avatarID)
        {
            AAObjectNode firstObjectNode = null;
            Avatar avatarObj = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            if (avatarObj != null)
            {
                firstObjectNode = GetFirstChildFromAvatar(avatarObj);
            }
            return firstObjectNode;
        }

        /// <summary>
        /// This will create the avatar of the given id and returns an AvatarInfo object.
        /// This AvatarInfo object has got the basic properties of the avatar.
        /// </summary>
        /// <returns>AvatarInfo object</returns>
        public AvatarInfo GetAvatarInfoFromID(string avatarID)
        {
            AvatarInfo avatarInfo = new AvatarInfo();
            try
            {
                Avatar selAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

                avatarInfo.AvatarID = selAvatar.ID;
                avatarInfo.AvatarName = selAvatar.Name;
                avatarInfo.WindowTitle = selAvatar.WindowTitle;
                avatarInfo.AvatarImage = (Image)selAvatar.Image.Clone();
                avatarInfo.FirstChild = GetFirstChildFromAvatar(selAvatar);
                avatarInfo.AvatarType = selAvatar.Type;
                avatarInfo.AvatarTechnology = selAvatar.Technology;

                #region *** Add the parameter for Task Creation only for version information
                avatarInfo.AvatarVersion = selAvatar.AvatarVersion;
                #endregion
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("GetAvatarInfoFromID() : " + e.Message);
                Log.Write(Log.Modules.AVATAR_ACCESS_BRIDGE, Log.LogTypes.ERROR, "Exception occurred while getting the avatar info fro avatar id.", string.Empty, e);
                Log.Write(Log.Modules.Framework, Log.LogTypes.ERROR, "Exception occurred while getting the avatar info fro avatar id.", string.Empty, e);
                avatarInfo = null;
            }
            return avatarInfo;
        }

        /// <summary>
        /// This will create the avatar of the given id and returns an AvatarInfo object.
        /// This AvatarInfo object has got the basic properties of the avatar.
        /// </summary>
        /// <returns>AvatarInfo object</returns>
        public AvatarInfo GetAvatarInfoFromAvatar(Avatar selAvatar)
        {
            AvatarInfo avatarInfo = new AvatarInfo();
            try
            {
                avatarInfo.AvatarID = selAvatar.ID;
                avatarInfo.AvatarName = selAvatar.Name;
                avatarInfo.AvatarImage = (Image)selAvatar.Image.Clone();
                avatarInfo.FirstChild = null;
                avatarInfo.AvatarType = selAvatar.Type;
                avatarInfo.AvatarTechnology = selAvatar.Technology;
                avatarInfo.WindowTitle = selAvatar.WindowTitle;

                #region *** Add the parameter for Task Creation only for version information
                avatarInfo.AvatarVersion = selAvatar.AvatarVersion;
                #endregion
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("GetAvatarInfoFromAvatar() : " + e.Message);
                Log.Write(Log.Modules.AVATAR_ACCESS_BRIDGE, Log.LogTypes.ERROR, "Exception occurred while getting the avatar info fro avatar.", string.Empty, e);
                Log.Write(Log.Modules.Framework, Log.LogTypes.ERROR, "Exception occurred while getting the avatar info fro avatar.", string.Empty, e);
                avatarInfo = null;
            }
            return avatarInfo;
        }

        public bool UpdateAvatarImage(string avatarID, Image avatarImage)
        {
            bool retValue = false;

            Avatar createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            retValue = UpdateAvatarImage(createAvatar, avatarImage);

            return retValue;
        }

        public bool UpdateAvatarImage(Avatar avatar, Image avatarImage)
        {
            bool retValue = false;
            if (avatar != null)
            {
                // Convert the image to bitmap and get back as an image
                Image image = commonMethods.ConvertRowImageToBitmap(avatarImage);

                retValue = avatarAccessFile.UpdateAvatarImage(avatar, image);
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return retValue;
        }

        public bool UpdateAvatarTitle(string avatarID, string windowTitle)
        {
            bool retValue = false;

            Avatar createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            retValue = UpdateAvatarTitle(createAvatar, windowTitle);

            return retValue;
        }

        public bool UpdateAvatarTitle(Avatar avatar, string windowTitle)
        {
            bool retValue = false;
            if (avatar != null)
            {
                retValue = avatarAccessFile.UpdateAvatarTitle(avatar, windowTitle);
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return retValue;
        }

        public bool AddAvatarToFile(Avatar avatarToAdd)
        {
            bool retValue = false;
            if (avatarToAdd != null)
            {
                retValue = avatarAccessFile.AddAvatarToFile(avatarToAdd);
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return retValue;
        }

        public bool SaveAvatarFile()
        {
            bool retValue = false;

            retValue = avatarAccessFile.SaveAvatarFile();

            return retValue;
        }
        
        public bool SaveAvatarFile(string path)
        {
            bool retValue = false;

            retValue = avatarAccessFile.SaveAvatarFile(path);

            return retValue;
        }

        public bool DeleteAvatarsFromFile(string[] avatarID)
        {
            bool retValue = false;

            retValue = avatarAccessFile.DeleteAvatarsFromFile(avatarID);

            return retValue;
        }

        public Image GetAvatarImageFromID(string avatarID)
        {
            Image ret = null;

            Avatar createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            if (createAvatar != null)
            {
                ret = createAvatar.Image;
            }

            return ret;
        }

        /// <summary>
        /// This API returns the image of the object from the avatar passed.
        /// </summary>
        /// <param name="avatar">The avatar holding the object</param>
        /// <param name="objID">The id of the object</param>
        /// <returns>Image of the object and all its children</returns>
        public Image GetObjectImageFromObjectID(Avatar avatar, string objID)
        {
            Image ret = null;

            if (avatar != null)
            {
                // get the Avatar object
                ZenviVio getAvatar = new ZenviVio(avatar);

                // get the AA object to save using the trav order list
                ret = getAvatar.GetObjectImageFromObjectID(objID);
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return ret;
        }

        /// <summary>
        /// This API returns the image of the object from the avatar passed.
        /// </summary>
        /// <param name="avatarID">The id of the avatar holding the object</param>
        /// <param name="objID">The id of the object</param>
        /// <returns>Image of the object and all its children</returns>
        public Image GetObjectImageFromObjectID(string avatarID, string objID)
        {
            Image ret = null;

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            ZenviVio avatar = new ZenviVio(createAvatar);

            // Call the avatar fn
            ret = avatar.GetObjectImageFromObjectID(objID);

            return ret;
        }

        /// <summary>
        /// This API saves the selected AAObjectNode to it's corresponding object in the avatar file
        /// </summary>
        /// <param name="avatar">Avatar</param>
        /// <param name="objID">string</param>
        /// <param name="objToSave">AAObjectNode</param>
        /// <returns>Avatar</returns>
        public Avatar SaveAAObjectNodeToAvatar(Avatar avatar, string objID, AAObjectNode objToSave)
        {
            if (avatar != null)
            {
                try
                {
                    // Create an avatar access File to get an avatar
                    ZenviVio avatarFn = new ZenviVio(avatar);

                    // Update the AA object
                    avatarFn.UpdateAAObjectNodeUsingObjID(objID, objToSave);
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("SaveAAObjectNodeToAvatar() : " + e.Message);
                    this.errorText = e.Message;
                }
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return avatar;
        }

        /// <summary>
        /// This API saves the selected AAObjectNode to it's corresponding object in the avatar file
        /// </summary>
        /// <param name="avatarID">string</param>
        /// <param name="objID">string</param>
        /// <param name="objToSave">AAObjectNode</param>
        /// <returns>Avatar</returns>
        public Avatar SaveAAObjectNodeToAvatar(string avatarID, string objID, AAObjectNode objToSave)
        {
            Avatar avatarToSave = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            if (avatarToSave != null)
            {
                SaveAAObjectNodeToAvatar(avatarToSave, objID, objToSave);
            }

            return avatarToSave;
        }

        /// <summary>
        /// This API is same as that of SaveAvatarFile except the fact that this saves this avatar
        /// into different avatarFile.
        /// 
        /// It copies the avatar which is on this avatarfile to the avatarFile given in the param.
        /// </summary>
        /// <param name="avatarID">string</param>
        /// <param name="avatarFile">AvatarFile</param>
        /// <returns>Boolean</returns>
        public bool TransfarAvatarAndSaveToFile(string avatarID, AvatarFile avatarFile)
        {
            bool retValue = false;

            if (avatarFile != null)
            {
                try
                {
                    // Get the avatar access file from the selected avatarfile
                    ZenviVioFile tempAvatarAccessFile = new ZenviVioFile(avatarFile);

                    // Check if the given avatar id is already present in that file
                    if (tempAvatarAccessFile.IsAvatarPresent(avatarID))
                    {
                        //*** WE cannot, add an avatar if it already exists in the file, Using the returned bool val
                        return retValue;
                    }

                    // Create the avatar object to save using the avatarID
                    createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

                    // Create the temp avatar object to copy attributes
                    Avatar tempAvatar = new Avatar(avatarFile);
                    
                    // Copy all the attributes from src avatar to tgt avatar
                    commonMethods.SetAvatarPropertyFromOnetoOther(createAvatar, tempAvatar);

                    tempAvatarAccessFile.AddAvatarToFile(tempAvatar);
                    tempAvatarAccessFile.SaveAvatarFile();

                    retValue = true;
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("TransfarAvatarAndSaveToFile() : " + e.Message);
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_SAVE_SAVE_FAILED);
                    this.errorText = e.Message;
                }
            }
            else
            {
                this.errorText = "Avatar File object is null. Please pass a valid Avatar file object";
            }

            return retValue;
        }

        /// <summary>
        /// This API is same as that of SaveAvatarFile except the fact that this saves this avatar
        /// into different avatarFile.
        /// 
        /// It copies the avatar which is on this avatarfile to the avatarFile given in the param.
        /// </summary>
        /// <param name="avatarID">string</param>
        /// <param name="avatarFile">AvatarFile</param>
        /// <param name="filePath">string</param>
        /// <returns>Boolean</returns>
        public bool TransfarAvatarAndSaveToFile(string avatarID, AvatarFile avatarFile, string filePath)
        {
            bool retValue = false;

            if (avatarFile != null)
            {
                try
                {
                    // Get the avatar access file from the selected avatarfile
                    ZenviVioFile tempAvatarAccessFile = new ZenviVioFile(avatarFile);

                    // Check if the given avatar id is already present in that file
                    if (tempAvatarAccessFile.IsAvatarPresent(avatarID))
                    {
                        //*** WE cannot, add an avatar if it already exists in the file, Using the returned bool val
                        return retValue;
                    }

                    // Create the avatar object to save using the avatarID
                    createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

                    // Create the temp avatar object to copy attributes
                    Avatar tempAvatar = new Avatar(avatarFile);

                    // Copy all the attributes from src avatar to tgt avatar
                    commonMethods.SetAvatarPropertyFromOnetoOther(createAvatar, tempAvatar);

                    tempAvatarAccessFile.AddAvatarToFile(tempAvatar);
                    tempAvatarAccessFile.SaveAvatarFile(filePath);

                    retValue = true;
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("TransfarAvatarAndSaveToFile() : " + e.Message);
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_SAVE_SAVE_FAILED);
                    this.errorText = e.Message;
                }
            }
            else
            {
                this.errorText = "Avatar File object is null. Please pass a valid Avatar file object";
            }

            return retValue;
        }

        /// <summary>
        /// This API Imports avatars from a Avatar File path passed.
        ///  [Warning : No error chceking is done on the Avatar file passed]
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>If evataes already exists then skippedAvatarIds will be filled</returns>
        public bool ImportAvatars(String filePath, List<String> skippedAvatarIds = null)
        {
            bool retValue = false;

            bool yesToAll = false;
            bool yesSelected = false;
            bool noToAll = false;
            bool noSelected = false;
            
            // This value when set to 'true' activates a MemoryBox to overwrite, else the avatar's are just added.
            bool importOverride = false;
            
            AvatarFile impFile = null;
            try
            {
                // Set the skipped Ids
                if (skippedAvatarIds == null)
                {
                    skippedAvatarIds = new List<string>();
                }

                if (File.Exists(filePath))
                {
                    impFile = new AvatarFile(filePath);

                    // Get all avatar one by one and perform actions
                    foreach (Avatar av in impFile.Avatars)
                    {
                        // Check's if any avatar exits with that id, if exists actions can be implemented
                        bool isAvatarExists = false;
                        string oldAvatarName = string.Empty;
                        Avatar sameAvatar = avatarAccessFile.GetAvatarFromAvatarID(av.ID);
                        if (sameAvatar != null)
                        {
                            isAvatarExists = true;
                            oldAvatarName = sameAvatar.Name;
                        }

                        // Dialog pops up in case either an avatar exists or user selected those ids to be skipped from import.
                        if (isAvatarExists || skippedAvatarIds.Contains(av.ID))
                        {
                            // This flag ensures that the file has atleast ONE discrepancy i.e. clash of avatar IDs.
                            // If there is no discrepancy, then the user is not prompted to confirm overwrite.
                            // The avatars are just IMPORTED without a prompt.
                            importOverride = true;
                            
                            if ((yesToAll == false) && (noToAll == false))
                            {
                                MemoryBox memoryBox = new MemoryBox();
                                memoryBox.ShowInTaskbar = false;
                                
                                if (oldAvatarName == string.Empty) oldAvatarName = "(No Name)";

                                switch (memoryBox.ShowMemoryDialog("A different Avatar named '" + oldAvatarName + "' exists. "
                                    + "\n\nDo you want to overwrite it with Avatar '" + av.Name + "'?", "Confirm"))
                                {
                                    case MemoryBoxResult.YesToAll:
                                        yesToAll = true;
                                        break;
                                    case MemoryBoxResult.Yes:
                                        yesSelected = true;
                                        break;
                                    case MemoryBoxResult.NoToAll:
                                        noToAll = true;
                                        break;
                                    case MemoryBoxResult.No:
                                        noSelected = true;
                                        break;
                                    case MemoryBoxResult.Cancel:
                                        impFile.Close();
                                        return false;
                                }
                            }
                        }

                        // If importOverride is true, then there was a discrepancy i.e. a clash of avatar IDs.
                        // If not, then the avatars are just IMPORTED without a prompt.
                        if (importOverride == true)
                        {
                            if ((yesToAll == true) || (yesSelected == true))
                            {
                                // A duplicate avatar is present and is selected for RE-IMPORT.
                                if (isAvatarExists)
                                {
                                    Avatar tempAv = avatarAccessFile.GetAvatarFromAvatarID(av.ID);
                                    commonMethods.SetAvatarPropertyFromOnetoOther(av, tempAv);
                                }
                                else
                                {
                                    //*** Set the string exact for the avatar creation
                                    Avatar newAvatar = new Avatar(avatarAccessFile.GetAvatarFile());

                                    commonMethods.SetAvatarPropertyFromOnetoOther(av, newAvatar);
                                    avatarAccessFile.AddAvatarToFile(newAvatar);
                                }
                            }
                        }
                        else
                        {
                            //*** No Avatar ID clash present; No prompt and just the Avatars are IMPORTED.
                            Avatar newAvatar = new Avatar(avatarAccessFile.GetAvatarFile());

                            commonMethods.SetAvatarPropertyFromOnetoOther(av, newAvatar);
                            avatarAccessFile.AddAvatarToFile(newAvatar);
                        }

                        importOverride = false;
                        yesSelected = false;
                        noSelected = false;
                    }
                    impFile.Close();
                    retValue = true;
                }
                else
                {
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_IMPORT_FAILED);
                    this.errorText = "Avatar file not found: " + filePath;
                }
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("ImportAvatars() : " + e.Message);
                if (impFile != null)
                {
                    impFile.Close();
                }
                this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_IMPORT_FAILED);
                this.errorText = e.Message;
                commonMethods.LogInfoToFile(this.errorText);
            }

            return retValue;
        }

        /// <summary>
        /// This API Imports avatars from a Avatar File path passed.
        ///  [Warning : No error chceking is done on the Avatar file passed]
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>If evataes already exists then skippedAvatarIds will be filled</returns>
        public bool ImportAvatars(String filePath, out List<String> overWriteAvatarIds, Dictionary<string, string> skippedAvatarIds = null)
        {
            bool retValue = false;

            bool yesToAll = false;
            bool yesSelected = false;
            bool noToAll = false;
            bool noSelected = false;
            
            // This value when set to 'true' activates a MemoryBox to overwrite, else the avatars are just added.
            bool importOverride = false;
            
            overWriteAvatarIds = new List<string>();
            
            AvatarFile impFile = null;
            try
            {
                // Set the skipped Ids
                if (skippedAvatarIds == null)
                {
                    skippedAvatarIds = new Dictionary<string, string>();
                }

                if (File.Exists(filePath))
                {
                    impFile = new AvatarFile(filePath);
                    
                    // Get all avatar one by one and perform actions
                    foreach (Avatar av in impFile.Avatars)
                    {
                        // Check's if any avatar exits with that id, if exists actions can be implemented
                        bool isAvatarExists = false;
                        string oldAvatarName = String.Empty;
                        Avatar sameAvatar = avatarAccessFile.GetAvatarFromAvatarID(av.ID);
                        if (sameAvatar != null)
                        {
                            isAvatarExists = true;
                            oldAvatarName = sameAvatar.Name;
                        }

                        // Dialog pops up in case either an avatar exists or user selected those ids to be skipped from import.
                        if (isAvatarExists || skippedAvatarIds.ContainsKey(av.ID))
                        {
                            importOverride = true;
                            if ((yesToAll == false) && (noToAll == false))
                            {
                                MemoryBox memoryBox = new MemoryBox();
                                memoryBox.ShowInTaskbar = false;
                                memoryBox.MsgIcon = Routines.GetImage("AvatarAccessBridge.Resources.info.gif");
                                if (oldAvatarName == String.Empty)
                                {
                                    //*** Get the window title as the name while overwriting check
                                    skippedAvatarIds.TryGetValue(av.ID, out oldAvatarName);
                                }

                                memoryBox.Title = Routines.GetProductTitle();
                                memoryBox.LabelText = "The avatar name \"" + oldAvatarName + "\" is already in use. " + System.Environment.NewLine
                                    + System.Environment.NewLine
                                    + "Do you want to overwite this avatar?";
                                switch (memoryBox.ShowMemoryDialog())
                                {
                                    case MemoryBoxResult.YesToAll:
                                        yesToAll = true;
                                        break;
                                    case MemoryBoxResult.Yes:
                                        yesSelected = true;
                                        break;
                                    case MemoryBoxResult.NoToAll:
                                        noToAll = true;
                                        break;
                                    case MemoryBoxResult.No:
                                        noSelected = true;
                                        break;
                                    case MemoryBoxResult.Cancel:
                                        impFile.Close();
                                        //*** No need to update the return to calling app - Memory box handles the process
                                        return true;
                                }
                            }
                        }

                        // If importOverride is true, then there was a discrepancy i.e. a clash of avatar IDs.
                        // If not, then the avatars are just IMPORTED without a prompt.
                        if (importOverride == true)
                        {
                            if ((yesToAll == true) || (yesSelected == true))
                            {
                                // A duplicate avatar is present and is selected for RE-IMPORT.
                                if (isAvatarExists)
                                {
                                    Avatar tempAv = avatarAccessFile.GetAvatarFromAvatarID(av.ID);
                                    commonMethods.SetAvatarPropertyFromOnetoOther(av, tempAv);
                                }
                                else
                                {
                                    // Set the string exact for the avatar creation
                                    Avatar newAvatar = new Avatar(avatarAccessFile.GetAvatarFile());

                                    commonMethods.SetAvatarPropertyFromOnetoOther(av, newAvatar);
                                    avatarAccessFile.AddAvatarToFile(newAvatar);

                                    //*** Set the over riden avatar ids
                                    overWriteAvatarIds.Add(av.ID);
                                }
                            }
                        }
                        else
                        {
                            // Set the string exact for the avatar creation
                            Avatar newAvatar = new Avatar(avatarAccessFile.GetAvatarFile());

                            commonMethods.SetAvatarPropertyFromOnetoOther(av, newAvatar);
                            avatarAccessFile.AddAvatarToFile(newAvatar);
                        }

                        importOverride = false;
                        yesSelected = false;
                        noSelected = false;
                    }
                    impFile.Close();
                    retValue = true;
                }
                else
                {
                    this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_IMPORT_FAILED);
                    this.errorText = "Avatar file not found: " + filePath;
                }
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("ImportAvatars() : " + e.Message);
                if (impFile != null)
                {
                    impFile.Close();
                }
                this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_IMPORT_FAILED);
                this.errorText = e.Message;
                commonMethods.LogInfoToFile(this.errorText);
            }
            return retValue;
        }

        /// <summary>
        /// This API Exports the given avatars to a given File path passed.
        /// [Warning : No error chceking is done on the path passed]
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>Boolean</returns>
        public bool ExportAvatars(string[] avatarID, string filePath)
        {
            bool retValue = false;
            AvatarFile avatarFile = null;
            try
            {
                if (avatarID.Length == 0)
                    return true;

                // Add the avatar file based on the existense
                if (File.Exists(filePath))
                {
                    avatarFile = new AvatarFile(filePath);
                }
                else
                {
                    avatarFile = new AvatarFile();
                    avatarFile.FilePath = filePath;
                }

                for (int index = 0; index < avatarID.Length; index++)
                {
                    Avatar av = avatarAccessFile.GetAvatarFromAvatarID(avatarID[index]);
                    Avatar newAvatar = new Avatar(avatarFile);
                    
                    // Copy all the properties from src file to tgt av file
                    commonMethods.SetAvatarPropertyFromOnetoOther(av, newAvatar);

                    avatarFile.Avatars.Add(newAvatar);
                }

                avatarFile.Save();
                avatarFile.Close();

                retValue = true;
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("ExportAvatars() : " + e.Message);
                if (avatarFile != null)
                {
                    avatarFile.Close();
                }
                this.errorCode = CommonLib.GetString(CommonLib._CODE_AVATAR_EXPORT_FAILED);
                this.errorText = e.Message;
            }

            return retValue;
        }
        
        /// <summary>
        /// This API fetches the AAObjectNode of the object from the avatar passed.
        /// </summary>
        /// <param name="avatarID">The id of the avatar</param>
        /// <param name="objID">The id to be searched</param>
        /// <returns>AAObject</returns>
        public AAObjectNode GetAAObjectNodeFromObjectID(string avatarID, string objID)
        {
            AAObjectNode retAAObj = null;
            try
            {
                createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
                ZenviVio avatar = new ZenviVio(createAvatar);
                retAAObj = avatar.GetAAObjectNodeFromObjectID(objID);
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("GetAAObjectNodeFromObjectID() : " + e.Message);
                this.errorText = e.Message;
            }

            return retAAObj;
        }

        /// <summary>
        /// This API fetches the AAObjectNode of the object from the avatar passed.
        /// </summary>
        /// <param name="avatar">The avatar</param>
        /// <param name="objID">The id to be searched</param>
        /// <returns>AAObjectNode</returns>
        public AAObjectNode GetAAObjectNodeFromObjectID(Avatar avatar, string objID)
        {
            AAObjectNode retAAObj = null;
            if (avatar != null)
            {
                try
                {
                    ZenviVio tempAvatar = new ZenviVio(avatar);
                    retAAObj = tempAvatar.GetAAObjectNodeFromObjectID(objID);
                }
                catch (Exception e)
                {
                    Diagnostics.FileLogger.WriteToLogFile("GetAAObjectNodeFromObjectID() : " + e.Message);
                    this.errorText = e.Message;
                }
            }
            else
            {
                this.errorText = "Avatar object is null. Please pass a valid Avatar object";
            }

            return retAAObj;
        }
        #endregion


        #region Helper fns

        public WindowStructure GetAvatarWindowDetails(string avatarID)
        {
            WindowStructure windStruct = new WindowStructure();

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);
            ZenviVio avatar = new ZenviVio(createAvatar);
            avatar.GetWindowStructFromAvatar(out windStruct);

            return windStruct;
        }

        public Avatar UpdateWindowAvatar(WindowStructure wndStruct, Image avatarImage, AAOABTechnology avatarTech, string avatarIDToUpdate)
        {
            // Update the window property on the current file avatar
            // No need to cretae new avatar here, but image and 
            // Update window properties of the avatar
            Automation.Core.CommonFiles.Avatar.ObjectNode rootNode = null;

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarIDToUpdate);
            CreateZenviVio(wndStruct, avatarImage, avatarTech, Avatar.AvatarTypes.Window, true);

            AAObjectNode rootObjNode = CreateZenviVioTree(wndStruct.Handle, avatarTech, AAOABTechnologyMode.BLINDPATTERN, createAvatar.AvatarVersion);

            if (rootObjNode != null)
            {

                rootNode = new Automation.Core.CommonFiles.Avatar.ObjectNode();

                // 1). Transfer Primary properties
                commonMethods.SetObjectNodeFromAAObjectNode(rootNode, rootObjNode);

                // 2). Transfer nested child properties
                commonMethods.SetObjectRootNodeFromAAObjectNodeTree(rootNode, rootObjNode);

                // Replace the root node with new avatar like others
                ZenviVio avatar = new ZenviVio(createAvatar);
                avatar.UpdateAvatarRootNode(rootNode);

                createAvatar.RootNode = rootNode;
            }

            return createAvatar;
        }

        public Avatar UpdateAvatar(string avatarID, Avatar newAvatar)
        {
            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            commonMethods.SetAvatarPropertyFromOnetoOther(newAvatar, createAvatar);
            return createAvatar;
        }

        public Avatar UpdateObjectAvatar(WindowStructure wndStruct, Image avatarImage, AAObjectNode aaObjectNode, AAOABTechnology avatarTech, string avatarIDToUpdate)
        {
            Automation.Core.CommonFiles.Avatar.ObjectNode rootNode = null;

            createAvatar = avatarAccessFile.GetAvatarFromAvatarID(avatarIDToUpdate);            
            CreateZenviVio(wndStruct, avatarImage, avatarTech, Avatar.AvatarTypes.Object, true);

            if (aaObjectNode == null)
            {
                return createAvatar;
            }

            // Modify the name for the window object at the time of avatar creation
            createAvatar.Name = createAvatar.Name + "/" + aaObjectNode.objNode.Name;

            rootNode = new Automation.Core.CommonFiles.Avatar.ObjectNode();

            // 1). Transfer Primary properties
            commonMethods.SetObjectNodeFromAAObjectNode(rootNode, aaObjectNode);

            // 2). Transfer nested child properties
            commonMethods.SetObjectRootNodeChildFromAAObjectNodeItems(rootNode, aaObjectNode);

            commonMethods.SetObjectRootNodeFromAAObjectNodeTree(rootNode, aaObjectNode);

            // Keep the object id of the existing root node
            string retObjID = createAvatar.RootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
            rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()] = retObjID;

            createAvatar.RootNode = rootNode;
            return createAvatar;
        }

        public Avatar GetAvatarFromID(string avatarID)
        {
            Avatar avatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            return avatar;
        }

        public string GetAvatarUniqueIDFromID(string avatarID)
        {
            Avatar avatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            return avatar.UpdateID;
        }

        public string GetAvatarWindowTitleIDFromID(string avatarID)
        {
            Avatar avatar = avatarAccessFile.GetAvatarFromAvatarID(avatarID);

            return avatar.WindowTitleID;
        }

        #endregion

        #region private fns
        /// <summary>
        /// Sets the window and technology attributes of the current avatar.
        /// </summary>
        /// <param name="wndStruct"></param>
        /// <param name="avatarImage"></param>
        /// <param name="avatarTech"></param>
        /// <param name="avatarType"></param>
        /// <param name="isUpdateAvatar"></param>
        void CreateZenviVio(WindowStructure wndStruct, Image avatarImage, AAOABTechnology avatarTech, Avatar.AvatarTypes avatarType, bool isUpdateAvatar = false)
        {
            try
            {
                // Set all relevant feilds in the avatar object
                createAvatar.Type = avatarType;
                createAvatar.Technology = avatarTech.techType.ToString();
                createAvatar.Platform = avatarTech.platformType.ToString();
                createAvatar.Image = commonMethods.ConvertRowImageToBitmap(avatarImage);
                createAvatar.ApplicationType = avatarTech.applicationType.ToString();

                if (!isUpdateAvatar)
                {
                    // Get the Avatar version from the product config
                    string getAvatarVersionKey = ProductConfiguration.GetValue(ProductComponents.DesignStudio_App, CommonLib.GetString(CommonLib._SETTINGS_BACKWARD_COMPATIBILITY_SECT), CommonLib.GetString(CommonLib._BACKWARD_COMPATIBILITY), CommonLib.GetString(CommonLib._SETTING_DEFAULT_VALUE_ENABLE));
                    if (getAvatarVersionKey == CommonLib.GetString(CommonLib._SETTING_DEFAULT_VALUE_ENABLE))
                    {
                        createAvatar.AvatarVersion = Routines.ProductVersion;
                    }
                    else
                    {
                        createAvatar.AvatarVersion = string.Empty;
                    }

                    createAvatar.ID = commonMethods.CreateUniqueID().ToString();
                }

                // Irrespective of the usage of the Avatar, it should have it's own UpdateID
                // This is to ensure no mismatch in the objects in saruman
                createAvatar.UpdateID = commonMethods.CreateUniqueID().ToString();

                // Make the avatar name to be passed
                // For window it should be window title
                // For app, it should be app title
                // For link title
                if (wndStruct.Title == string.Empty)
                {
                    createAvatar.Name = CommonLib.GetString(CommonLib._UNTITLED_LABEL) + avatarSequence;
                    avatarSequence++;
                }
                else
                {
                    createAvatar.Name = wndStruct.Title;
                }

                // Set all the window attributes
                createAvatar.ApplicationPath = wndStruct.ApplicationPath;
                createAvatar.WindowClass = wndStruct.WindowClass;
                createAvatar.WindowHandle = wndStruct.Handle;
                createAvatar.WindowHeight = wndStruct.WindowSize.Height;
                createAvatar.WindowWidth = wndStruct.WindowSize.Width;
                createAvatar.WindowTop = wndStruct.Location.Y;
                createAvatar.WindowLeft = wndStruct.Location.X;
                createAvatar.WindowState = wndStruct.WindowState;
                createAvatar.WindowTitle = wndStruct.Title;
                createAvatar.WindowTitleID = commonMethods.CreateUniqueID().ToString();
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("CreateZenviVio(): " + e.Message);
            }
        }

        /// <summary>
        /// This Fn internally creates the childrens for the first child and returns the tree as the parent AAObject
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="avatarTech"></param>
        /// <returns></returns>
        AAObjectNode CreateZenviVioTree(IntPtr handle, AAOABTechnology avatarTech, AAOABTechnologyMode ablMode, string avatarVersion)
        {
            AAObjectTree aaTree = new AAObjectTree();

            try
            {
                aaTree.AvatarVersion = avatarVersion;
                
                // Since we have replaced IOPAPI with JavaAPI, we need to use Get64BitJavaAccessBridgeDLL if it's a 64 bit process
                if (avatarTech.techType.Equals(AAOABTechnologyType.AATECH_JAVA))
                    aaTree.IsJava64BitFlag = JavaAPI.IsJava64BitFlag;

                // Create for th ehandle specified
                aaTree.Create(handle, ablMode, avatarTech);

                // Get the plugin technology to install
                installPluginTech = aaTree.installPluginTech;

                // Get the Cross Domain flag
                this.IsCrossDomainExists = aaTree.IsCrossDomain;
            }
            catch (Exception e)
            {
                Diagnostics.FileLogger.WriteToLogFile("CreateZenviVioTree(): " + e.Message);
                Log.Write(Log.Modules.AVATAR_ACCESS_BRIDGE, Log.LogTypes.ERROR, "Exception occurred while creating AA avatar tree.", string.Empty, e);
                Log.Write(Log.Modules.Framework, Log.LogTypes.ERROR, "Exception occurred while creating AA avatar tree.", string.Empty, e);
                this.errorText = e.Message;
            }

            // Get the parent of the tree and pass it back
            return aaTree.RootNode;   
        }

        void SetObjectNodeFromAAObjectNode(Automation.Core.CommonFiles.Avatar.ObjectNode objNode, AAObjectNode aaObjectNode)
        {
            commonMethods.SetObjectNodeFromAAObjectNode(objNode, aaObjectNode);
        }
        #endregion

        // Validates the license of this component.
        static AvatarAccessBridge()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(AvatarAccessBridge));
        }

    }
}
