using Automation.Core;
using Automation.Core.CommonFiles.Avatar;
using Automation.ObjectAccessibility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.XPath;

namespace ZenviVioAccessBridge
{
    /// <summary>
    /// Interface defining the Avatar Access Bridge
    /// </summary>
    public interface IAvatarAccessBridge
    {
        /// <summary>
        /// Creates an Screen avatar
        /// </summary>
        /// <param name="wndStruct">Window Struct item</param>
        /// <param name="avatarImage">Avatar Image associated with the avatar</param>
        /// <param name="avatarTech">Standard Technology Used by the avatar</param>
        /// <param name="isAddToFile">Flag to indicate whether to save the avatar file or not</param>
        /// <param name="avatarID">out parameter: AvatarID of the created avatar</param>
        /// <returns>Avatar object</returns>
        Avatar CreateWindowAvatar(Automation.Core.TaskModel.WindowModel.WindowStructure wndStruct, Image avatarImage, Automation.ObjectModel.AAOABTechnology avatarTech, bool isAddToFile, out string avatarID);


        /// <summary>
        /// Updates a Screen Avatar
        /// </summary>
        /// <param name="wndStruct">Window Structure Item</param>
        /// <param name="avatarImage">Image to be updated</param>
        /// <param name="avatarTech">Technology to be updated</param>
        /// <param name="avatarIDToUpdate">avatar ID to be updated</param>
        /// <returns>Avatar object which is updated</returns>
        Avatar UpdateWindowAvatar(Automation.Core.TaskModel.WindowModel.WindowStructure wndStruct, Image avatarImage, Automation.ObjectModel.AAOABTechnology avatarTech, string avatarIDToUpdate);


        /// <summary>
        /// Create Object Avatar
        /// </summary>
        /// <param name="wndSturct">Window Structure Item</param>
        /// <param name="avatarImage">Avatar Image</param>
        /// <param name="aaObjectNode">Object to be created</param>
        /// <param name="avatarTech">Technolgy avatar</param>
        /// <param name="isAddToFile">Flag to indicate whether to save the avatar file or not (generally pass this as False)</param>
        /// <param name="avatarID">[out] Avatar ID of the created avatar</param>
        /// <param name="objectID">[out] Object ID of the root object created</param>
        /// <returns>Avatar Item</returns>
        Avatar CreateObjectAvatar(Automation.Core.TaskModel.WindowModel.WindowStructure wndSturct, Image avatarImage, Automation.ObjectAccessibility.AAObjectNode aaObjectNode, Automation.ObjectModel.AAOABTechnology avatarTech, bool isAddToFile, out string avatarID, out string objectID);

        /// <summary>
        /// Updates the Object avatar
        /// </summary>
        /// <param name="wndSturct">Window Struct structure</param>
        /// <param name="avatarImage">Avatar Image</param>
        /// <param name="aaObjectNode">Object definition</param>
        /// <param name="avatarTech">avatar technology</param>
        /// <param name="avatarIDToUpdate">AvatarID to Update</param>
        /// <returns>Avatar object with updates</returns>
        Avatar UpdateObjectAvatar(Automation.Core.TaskModel.WindowModel.WindowStructure wndSturct, Image avatarImage, Automation.ObjectAccessibility.AAObjectNode aaObjectNode, Automation.ObjectModel.AAOABTechnology avatarTech, string avatarIDToUpdate);

        /// <summary>
        /// Updates avatar item with new avatar info. Generally you should do GetAvatarFromID->modify object->UpdateAvatar
        /// </summary>
        /// <param name="avatarID">string: avatar ID to update</param>
        /// <param name="newAvatar">Avatar: New avatar info</param>
        /// <returns>Avatar: updated new avatar from file</returns>
        Avatar UpdateAvatar(string avatarID, Avatar newAvatar);

        /// <summary>
        /// Checks if an AAObjectNOde is already present in the avatardb
        /// </summary>
        /// <param name="aaObjNode">AAObjectNode to check</param>
        /// <param name="avatarCmdInfo">Avatar Command info format</param>
        /// <param name="selectedAvatarID">Properties file path for avatar criteria, if any, or else empty string</param>
        /// <param name="ingnoreAvatarIds">list of avatars to ignore</param>
        /// <param name="checkSearchedCriteria">whether to search avatars only matching the title matching criteria (default false)</param>
        /// <returns>True/False : Exists or not</returns>
        bool IsObjectAvatarPresent(Automation.ObjectAccessibility.AAObjectNode aaObjNode, out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID = "", List<string> ingnoreAvatarIds = null, bool CheckSearchedCriteria = false);


        /// <summary>
        /// Checks if an AAObjectNOde is already present in the avatardb
        /// </summary>
        /// <param name="wndStruct">WindowStructure item to match</param> 
        /// <param name="aaObjNode">AAObjectNode to check</param>
        /// <param name="avatarCmdInfo">Avatar Command info format</param>
        /// <param name="selectedAvatarID">Properties file path for avatar criteria, if any, or else empty string</param>
        /// <param name="ingnoreAvatarIds">list of avatars to ignore</param>
        /// <param name="checkSearchedCriteria">whether to search avatars only matching the title matching criteria (default false)</param>
        /// <returns>True/False : Exists or not</returns>
        bool IsObjectAvatarPresent(Automation.Core.TaskModel.WindowModel.WindowStructure wndStruct, Automation.ObjectAccessibility.AAObjectNode aaObjNode, out AvatarCmdSaveInfo avatarCmdInfo, string selectedAvatarID = "", List<string> ingnoreAvatarIds = null, bool CheckSearchedCriteria = false);


        /// <summary>
        /// Checks whether an Avatar with the name is present in the server
        /// </summary>
        /// <param name="windowName">Window Name</param>
        /// <param name="avatarType">Avatar Type</param>
        /// <param name="selectedAvatarID">selected avatarID {if want to match current avatarID}</param>
        /// <param name="ignoreAvatarIds">avatar ids to ignore</param>
        /// <returns>Success: Found; False:not found</returns>
        bool IsAvatarPresent(string windowName, Avatar.AvatarTypes avatarType, string selectedAvatarID = "", List<string> ignoreAvatarIds = null);


        /// <summary>
        /// Checks whether an avatar present
        /// </summary>
        /// <param name="avatarID">Avatar ID to check</param>
        /// <returns>True/False - Exists or Not</returns>
        bool IsAvatarPresent(string avatarID);

        /// <summary>
        /// Returns the Object ID from Avatar and AAObjectNode
        /// </summary>
        /// <param name="avatar">Avatar Item</param>
        /// <param name="aaObjectNode">Object to match</param>
        /// <returns>Object ID, or "" if node not exist</returns>
        string GetObjectIDFromAAObjectNode(string avatarID, Automation.ObjectAccessibility.AAObjectNode aaObjectNode);

        /// <summary>
        /// Returns the Object ID from Avatar and AAObjectNode and also returns a match aaObjectNode
        /// </summary>
        /// <param name="avatar">Avatar Item</param>
        /// <param name="aaObjectNode">Object to match</param>
        /// <param name="retAAObjectNode">Avatar object which has a match</param>
        /// <returns>Object ID/empty string</returns>
        string GetObjectIDAndAAObjectNodeFromAAObjectNode(string avatarID, Automation.ObjectAccessibility.AAObjectNode aaObjectNode, out Automation.ObjectAccessibility.AAObjectNode retAAObjectNode);

        /// <summary>
        /// Returns the AAObject pertaining to the object in the avatar 
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <param name="objID">Object ID</param>
        /// <returns>AAObject, or return null if not found</returns>
        Automation.ObjectModel.AAObject GetAAObjectFromObjectID(string avatarID, string objID);

        /// <summary>
        /// Returns the AAObjectNode from objectID
        /// </summary>
        /// <param name="avatarID">avatar Id</param>
        /// <param name="objID">Object ID</param>
        /// <returns>AAObjectNode, or return null if not found</returns>
        Automation.ObjectAccessibility.AAObjectNode GetAAObjectNodeFromObjectID(string avatarID, string objID);

        /// <summary>
        /// Returns the AAObjectNode from objectID
        /// </summary>
        /// <param name="avatar">Avatar Id</param>
        /// <param name="objID">Object ID</param>
        /// <returns>AAObjectNode, or return null if not found</returns>
        Automation.ObjectAccessibility.AAObjectNode GetAAObjectNodeFromObjectID(Avatar avatar, string objID);

        /// <summary>
        /// Updates an avatar image
        /// </summary>
        /// <param name="avatar">Avatar Item</param>
        /// <param name="avatarImage">Avatar Image</param>
        /// <returns>True/False -Success</returns>
        bool UpdateAvatarImage(Avatar avatar, Image avatarImage);

        /// <summary>
        /// UpdateAvatarImage
        /// </summary>
        /// <param name="avatarID"></param>
        /// <param name="avatarImage"></param>
        /// <returns></returns>
        bool UpdateAvatarImage(string avatarID, Image avatarImage);

        /// <summary>
        /// Saves the avatar file to disk
        /// </summary>
        /// <returns>Success or not</returns>
        bool SaveAvatarFile();

        /// <summary>
        /// Saves the avatar file in a new path specified and changes the avatar path to the corresponding value
        /// </summary>
        /// <param name="path">File Path to save</param>
        /// <returns>
        /// True/False
        /// </returns>
        bool SaveAvatarFile(string path);


        /// <summary>
        /// Adds the avatar to the bridge and saves the file
        /// </summary>
        /// <param name="avatarToAdd">New Avatar Item</param>
        /// <returns>Success: added or not</returns>
        bool AddAvatarToFile(Avatar avatarToAdd);

        /// <summary>
        /// Deletes an array of avatar IDs from avatar store	
        /// </summary>
        /// <param name="avatarID">Avatar IDs to Delete</param>
        /// <returns>True/False : Success/Failure</returns>
        bool DeleteAvatarsFromFile(string[] avatarID);

        /// <summary>
        /// Returns a cropped image of an object from its avatar ID and object ID
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <param name="objID">Object ID</param>
        /// <returns>Cropped Image</returns>
        Image GetObjectImageFromObjectID(string avatarID, string objID);

        /// <summary>
        /// Returns a cropped image of an object from its avatar  object ID and 
        /// </summary>
        /// <param name="avatar">Avatar Item</param>
        /// <param name="objID">Object ID</param>
        /// <returns></returns>
        Image GetObjectImageFromObjectID(Avatar avatar, string objID);

        /// <summary>
        /// Returns the Avatar Image from the avatar ID
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>        
        /// <returns>Avatar Image</returns>
        Image GetAvatarImageFromID(string avatarID);

        /// <summary>
        /// Saves an AAObjectNode information to a Avatar Object ID
        /// <para/>Eg: We create an avatar for TRANSACTION, then we get the first child, and then use 
        /// this method to save that child information to the OBJECT1 object in the avatar
        /// </summary>
        /// <param name="avatar">Avatar Object</param>
        /// <param name="objID">Object ID</param>
        /// <param name="objToSave">Object to save</param>
        /// <returns>Avatar with the object with saved info</returns>
        Avatar SaveAAObjectNodeToAvatar(Avatar avatar, string objID, Automation.ObjectAccessibility.AAObjectNode objToSave);

        /// <summary>
        /// Saves an AAObjectNode information to a Avatar Object ID
        /// Eg: We create an avatar for TRANSACTION, then we get the first child, and then use this method to save that child information to the OBJECT1 object in the avatar
        /// </summary>
        /// <param name="avatarID">Avatar ID to modify</param>
        /// <param name="objID">Object ID</param>
        /// <param name="objToSave">Object to save</param>
        /// <returns>Avatar with the object with saved info</returns>
        Avatar SaveAAObjectNodeToAvatar(string avatarID, string objID, Automation.ObjectAccessibility.AAObjectNode objToSave);

        /// <summary>
        /// Exports a list of avatars to a file
        /// <para/>commonly used to mitigate the version control issues
        /// </summary>
        /// <param name="avatarID">AvatarIDs to export</param>
        /// <param name="filePath">Destination File path</param>
        /// <returns>Success or not</returns>
        bool ExportAvatars(string[] avatarID, string filePath);

        /// <summary>
        /// Imports a list of avatars from a file into the avatar bridge
        /// <para/>commonly used to mitigate the version control issues
        /// </summary>
        /// <param name="filePath">file to avatars</param>
        /// <param name="skippedAvatarIds">skipped IDs to pass to method</param>
        /// <returns>Success or not</returns>
        bool ImportAvatars(string filePath, List<string> skippedAvatarIds = null);


        /// <summary>
        /// Imports a list of avatars from a file into the avatar bridge
        /// <para/>commonly used to mitigate the version control issues
        /// </summary>
        /// <param name="filePath">file to avatars</param>
        /// <param name="overwriteAvatarIds">out parameter to contain list of overwrited avatar ids</param>
        /// <param name="skippedAvatarIds">skipped avatar IDs], and skipped Avatar names</param>
        /// <returns>Success or not</returns>
        bool ImportAvatars(string filePath, out List<string> overwriteAvatarIds, Dictionary<string, string> skippedAvatarIds = null);


        /// <summary>
        /// Transfers avatar to new file. Use with RTInspection of Data Integrity Check
        /// </summary>
        /// <param name="avatarID">avatarID to transfer</param>
        /// <param name="avatarFile">avatarFile/param>
        bool TransfarAvatarAndSaveToFile(string avatarID, AvatarFile avatarFile);

        /// <summary>
        /// Transfers avatar to new file. Use with RTInspection of Data Integrity Check
        /// </summary>
        /// <param name="avatarID">avatarID to transfer</param>
        /// <param name="avatarFile">avatarFile/param>
        /// <param name="filePath">file path</param>
        bool TransfarAvatarAndSaveToFile(string avatarID, AvatarFile avatarFile, string filePath);

        /// <summary>
        /// Returns an AAObjectNode from a X,Y point in the screen
        /// </summary>
        /// <param name="avatar">avatar object</param>
        /// <param name="x">X Co-ordinate</param>
        /// <param name="y">Y Co-ordinate</param>
        /// <param name="NameIDDict">[out] An dictionary object, which is appeneded by those after match. This can be quried to get the avatar name assosiated at each avatarID</param>
        AAObjectNode GetAAObjectNodeFromXY(Avatar avatar, int x, int y, out Dictionary<string, string> NameIDDict);


        /// <summary>
        /// Returns an AAObjectNode from a X,Y point in the screen
        /// </summary>
        /// <param name="avatar">avatar object</param>
        /// <param name="x">X Co-ordinate</param>
        /// <param name="y">Y Co-ordinate</param>
        /// <param name="NameIDDict">[out] An dictionary object, which is appeneded by those after match. This can be quried to get the avatar name assosiated at each avatarID</param>
        AAObjectNode GetAAObjectNodeFromXY(string avatarID, int x, int y, out Dictionary<string, string> NameIDDict);

        /// <summary>
        /// Return the Last error from the bridge
        /// </summary>
        /// <param name="errorText">error text from bridge</param>
        /// <param name="errorCode">An avatar bridge code from bridge to identify error</param>
        void GetAABLastError(out string errorText, out string errorCode);


        /// <summary>
        /// Returns the first object in the avatar
        /// </summary>
        /// <param name="avatarID">Avatar to check</param>
        /// <returns> AAObjectNode item</returns>
        AAObjectNode GetFirstChildFromAvatar(Avatar avatar);


        /// <summary>
        /// Returns the first object in the avatar
        /// </summary>
        /// <param name="avatarID">AvatarID to check</param>
        /// <returns> AAObjectNode item</returns>
        AAObjectNode GetFirstChildFromAvatar(string avatarID);

        /// <summary>
        /// Returns the window details structure for the avatar. 
        /// </summary>
        /// <param name="avatarID">Avatar ID to query</param>
        /// <returns>Windowstruct item</returns>
        Automation.Core.TaskModel.WindowModel.WindowStructure GetAvatarWindowDetails(string avatarID);


        /// <summary>
        /// Returns agiven AvatarID
        /// </summary>
        /// <param name="avatarID">AvatarID to retrieve</param>
        /// <returns>Avatar object</returns>
        Avatar GetAvatarFromID(string avatarID);


        /// <summary>
        /// Returns agiven AvatarID
        /// </summary>
        /// <param name="avatarID">AvatarID to retrieve</param>
        /// <returns>Avatar object</returns>
        AvatarInfo GetAvatarInfoFromID(string avatarID);

        /// <summary>
        /// Returns the AAUniqueID of a Avatar , given its ID
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <returns>AAUniqueID</returns>
        string GetAvatarUniqueIDFromID(string avatarID);

        /// <summary>
        /// Returns the AAWindowtitleID of a Avatar , given its ID
        /// </summary>
        /// <param name="avatarID">Avatar ID</param>
        /// <returns>AAWindowTitleID</returns>
        string GetAvatarWindowTitleIDFromID(string avatarID);
    }

    /// <summary>
    /// EMemory Box Result Type
    /// </summary>
    public enum MemoryBoxResult
    {
        /// <summary>
        /// Yes
        /// </summary>
        Yes, /// <summary>
        /// YesTOAll
        /// </summary>
        YesToAll, /// <summary>
        /// No
        /// </summary>
        No, /// <summary>
        /// NotToAll
        /// </summary>
        NoToAll, /// <summary>
        /// Cancel
        /// </summary>
        Cancel
    }
}
