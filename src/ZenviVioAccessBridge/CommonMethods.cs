/*
 * Converts accessibility-tree nodes into object-model nodes, copies avatar and node data between
 * instances, and turns images into bitmaps, logging failures to a file instead of throwing.
 * SetObjectRootNodeFromAAObjectNodeTree walks a source tree and calls
 * SetObjectNodeFromAAObjectNode for each node it visits, building a matching tree.
 * SetObjectRootNodeChildFromAAObjectNodeItems adds one child per source item and relies on the
 * parent node's attributes already being filled. Most methods run their body only when a
 * FeatureGate check passes, so some calls can return without changing anything. The constructor
 * must finish before StateInVisible holds its value.
 */
using Automation.Core.CommonFiles.Avatar;
using Automation.ObjectAccessibility;
using Automation.ObjectModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace ZenviVioAccessBridge
{
    /// <summary>
    /// License validation for this class is done once, in the static constructor, through
    /// LicenseManager.
    /// </summary>
    [LicenseProvider(typeof(Licensing.EmbeddedLicenseProvider))]
    public class CommonMethods
    {
        /// <summary>
        /// Set once in the constructor from a resource string and fixed afterwards.
        /// </summary>
        public readonly string StateInVisible;

        /// <summary>
        /// Copies every attribute and property of the wrapped accessibility object onto objNode,
        /// adding to what objNode already holds rather than replacing it.
        /// </summary>
        public void SetObjectNodeFromAAObjectNode(ObjectNode objNode
            , AAObjectNode iObjectNode)
        {
            // The body runs only when this check returns false, so a true result leaves objNode
            // unchanged.
            if (!(ResourceStrings.FeatureGate.Check(32)))
            {
                AAObject aaObject = iObjectNode.objNode;
                // Its return value is discarded; it is called for its effect on the object before
                // Attributes is read.
                aaObject.GetAttributeList();
                for (int attrVar = 0; attrVar < aaObject.Attributes.Count;
                    attrVar++)
                {
                    objNode.Attributes.Add(aaObject.Attributes[attrVar].Name,
                        aaObject.Attributes[attrVar].Value);
                }
                // Attributes are read without a null check, but Properties may be null, in which
                // case only the attributes are copied.
                if (aaObject.Properties != null)
                {
                    for (int attrVar = 0;
                        attrVar < aaObject.Properties.Count; attrVar++)
                    {
                        objNode.Properties.Add(
                            aaObject.Properties[attrVar].Name,
                            aaObject.Properties[attrVar].Value);
                    }
                }
                // The technology type is stored as text under a resource-supplied key, unless
                // Properties already contains the key tested here.
                if (!objNode.Properties.ContainsKey(
                    ResourceStrings.FeatureGate.GetString(4470)))
                    objNode.Properties.Add(ResourceStrings.FeatureGate.GetString(4494),
                        aaObject.Technology.techType.ToString());
            }
        }
        /// <summary>
        /// Depth-first copy: each child is converted, attached to rootNote, and then has its own
        /// children copied under it, so the output mirrors the source shape. The root itself is not
        /// converted, and a node with no children adds nothing.
        /// </summary>
        public void SetObjectRootNodeFromAAObjectNodeTree(
            ObjectNode rootNote, AAObjectNode objNode)
        {
            for (int childIndex = 0; childIndex < objNode.Children.Count;
                childIndex++)
            {
                ObjectNode objChild = new ObjectNode();
                SetObjectNodeFromAAObjectNode(objChild,
                    objNode.Children[childIndex]);
                rootNote.ChildObjects.Add(objChild);
                SetObjectRootNodeFromAAObjectNodeTree(objChild,
                    objNode.Children[childIndex]);
            }
        }
        public void SetObjectRootNodeChildFromAAObjectNodeItems(
            ObjectNode objNode, AAObjectNode aaObjNode)
        {
            // The body runs only when this check returns false.
            if (!(ResourceStrings.FeatureGate.Check(36)))
            {
                try
                {
                    string strText = string.Empty;
                    // Related roles collapse into one type name that is written into each item's
                    // state. For example, a MENUBARITEM gives "AAOBJTYPE_DROPDOWNITEM", and a
                    // TABLEROW gives "AAOBJTYPE_LISTVIEWITEM". Dialog, file chooser, file list,
                    // button and any other role leave strText empty.
                    switch (aaObjNode.objNode.Role)
                    {
                        case AAOABObjectType.AAOBJTYPE_MENUITEM:
                        case AAOABObjectType.AAOBJTYPE_MENUBARITEM:
                        case AAOABObjectType.AAOBJTYPE_DROPDOWNITEM:
                        case AAOABObjectType.AAOBJTYPE_DROPDOWNLIST:
                            strText = AAOABObjectType.AAOBJTYPE_DROPDOWNITEM.ToString();
                            break;
                        case AAOABObjectType.AAOBJTYPE_TOOLBARHOTTEXT:
                        case AAOABObjectType.AAOBJTYPE_TOOLBARLINK:
                        case AAOABObjectType.AAOBJTYPE_TOOLBARLINKITEM:
                            strText = AAOABObjectType.AAOBJTYPE_TOOLBARLINK.ToString();
                            break;
                        case AAOABObjectType.AAOBJTYPE_LISTITEM:
                        case AAOABObjectType.AAOBJTYPE_LISTVIEWITEM:
                        case AAOABObjectType.AAOBJTYPE_TABLEROW:
                            strText = AAOABObjectType.AAOBJTYPE_LISTVIEWITEM.ToString();
                            break;
                        case AAOABObjectType.AAOBJTYPE_TOOLBARBUTTON:
                        case AAOABObjectType.AAOBJTYPE_TOOLBARBUTTONSPLIT:
                            strText = AAOABObjectType.AAOBJTYPE_TOOLBARBUTTONSPLIT.ToString();
                            break;
                        case AAOABObjectType.AAOBJTYPE_DIALOG:
                            break;
                        case AAOABObjectType.AAOBJTYPE_FILECHOOSER:
                            break;
                        case AAOABObjectType.AAOBJTYPE_FILELIST:
                            break;
                        case AAOABObjectType.AAOBJTYPE_JTBUTTON:
                            break;
                        default:
                            break;
                    }
                    // Each item becomes a new child node; an empty Items collection adds no
                    // children.
                    foreach (AAObjectItem currItem in aaObjNode.Items)
                    {
                        ObjectNode objChild = new ObjectNode();
                        // Every child gets the same attribute keys as the parent, with blank
                        // values, so objNode's attributes must be filled before this call for the
                        // children to match.
                        foreach (KeyValuePair<string, string> currEntry in objNode.Attributes)
                        {
                            objChild.Attributes.Add(currEntry.Key, "");
                        }
                        // Only the name and state keys receive values; every other copied key
                        // stays blank.
                        objChild.Attributes[AAOABObjectPropertyName.AAOPROPERTY_NAME.ToString()] = currItem.Item.ToString();
                        objChild.Attributes[AAOABObjectPropertyName.STATES.ToString()] = strText;
                        objNode.ChildObjects.Add(objChild);
                    }
                }
                catch (Exception exp)
                {
                        Diagnostics.FileLogger.WriteToLogFile(ResourceStrings.FeatureGate.GetString(4518) + exp.Message);
                }
            }
        }
        /// <summary>
        /// Copies the descriptive fields of currAvatar onto newAvatar, which must already exist.
        /// </summary>
        public void SetAvatarPropertyFromOnetoOther(
            Avatar currAvatar, Avatar newAvatar)
        {
            // Unlike the node methods, the copy runs only when this check returns true.
            if (ResourceStrings.FeatureGate.Check(40))
            {
                try
                {
                    newAvatar.Type = currAvatar.Type;
                    newAvatar.Technology = currAvatar.Technology;
                    newAvatar.Platform = currAvatar.Platform;
                    newAvatar.ApplicationType = currAvatar.ApplicationType;

                    // Image.FromStream needs its stream to stay open, so the decoded image is
                    // copied into a separate Bitmap before both the image and the stream are
                    // disposed.
                    using (MemoryStream imageStream = new MemoryStream())
                    {
                        currAvatar.Image.Save(imageStream,
                            System.Drawing.Imaging.ImageFormat.Bmp);
                        imageStream.Position = 0;
                        using (Image streamImage = Image.FromStream(imageStream))
                        {
                            newAvatar.Image = new Bitmap(streamImage);
                        }
                    }
                    newAvatar.ID = currAvatar.ID;
                    newAvatar.UpdateID = currAvatar.UpdateID;
                    newAvatar.Name = currAvatar.Name;
                    newAvatar.ApplicationPath = currAvatar.ApplicationPath;
                    newAvatar.WindowClass = currAvatar.WindowClass;
                    newAvatar.WindowHandle = currAvatar.WindowHandle;
                    newAvatar.WindowHeight = currAvatar.WindowHeight;
                    newAvatar.WindowWidth = currAvatar.WindowWidth;
                    newAvatar.WindowTop = currAvatar.WindowTop;
                    newAvatar.WindowLeft = currAvatar.WindowLeft;
                    newAvatar.WindowState = currAvatar.WindowState;
                    newAvatar.WindowTitle = currAvatar.WindowTitle;
                    newAvatar.RootNode = currAvatar.RootNode;
                    newAvatar.WindowTitleID = currAvatar.WindowTitleID;
                    newAvatar.AvatarVersion = currAvatar.AvatarVersion;
                }
                catch (Exception exp)
                {
                        Diagnostics.FileLogger.WriteToLogFile(ResourceStrings.FeatureGate.GetString(4644) + exp.Message);
                }
                // Waits for pending finalizers after the copy, whether or not it succeeded.
                GC.WaitForPendingFinalizers();
            }
        }
        /// <summary>
        /// Replaces currObj's attributes and properties with newObj's; passing the same node twice
        /// clears it, because the source is emptied before it is read.
        /// </summary>
        public void SetObjectNodeAttributesAndProperties(
            ObjectNode currObj, ObjectNode newObj)
        {
            if (ResourceStrings.FeatureGate.Check(44))
            {
                currObj.Attributes.Clear();
                if (newObj.Attributes.Count != 0)
                {
                    foreach (KeyValuePair<string, string> newAttribute in newObj.Attributes)
                    {
                        currObj.Attributes.Add(newAttribute.Key, newAttribute.Value);
                    }
                }
                currObj.Properties.Clear();
                if (newObj.Properties.Count != 0)
                {
                    foreach (KeyValuePair<string, string> newProperty in newObj.Properties)
                    {
                        currObj.Properties.Add(newProperty.Key, newProperty.Value);
                    }
                }
            }
        }
        public Guid CreateUniqueID()
        {
            return Guid.NewGuid();
        }
        /// <summary>
        /// Re-encodes rowImage as BMP and decodes it again, returning null if any step fails.
        /// </summary>
        public Image ConvertRowImageToBitmap(Image rowImage)
        {
            Image bitmapImage = null;
            try
            {
                MemoryStream imageStream = new MemoryStream();
                rowImage.Save(imageStream, System.Drawing.Imaging.ImageFormat.Bmp);
                bitmapImage = new Bitmap(1, 1);
                imageStream.Position = 0;
                // The returned image is read from imageStream, which is not disposed here.
                bitmapImage = Image.FromStream(imageStream);
            }
            catch (Exception exp)
            {
                Diagnostics.FileLogger.WriteToLogFile(ResourceStrings.FeatureGate.GetString(4746) + exp.Message);
            }
            return bitmapImage;
        }
        public void LogInfoToFile(string msg)
        {
            Diagnostics.FileLogger.WriteToLogFile(msg);
        }
        /// <summary>
        /// Initialize runs before the resource string is read, so StateInVisible is only set once
        /// initialization has finished.
        /// </summary>
        public CommonMethods()
        {
            Bootstrap.Initializer.Initialize();
            StateInVisible = ResourceStrings.FeatureGate.GetString(4832);
        }
        /// <summary>
        /// Runs once, before the class is first used; if validation throws, the type cannot be used
        /// at all.
        /// </summary>
        static CommonMethods()
        {
            LicenseManager.Validate(Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554442)));
        }
    }
}
