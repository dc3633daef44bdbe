/*
 * Answers lookups and updates against the ObjectNode tree of a captured Avatar. Each node holds
 * Attributes and Properties string maps, including an ID attribute. Nodes are found by ID, by
 * matching attributes, or by a screen point, and a freshly captured tree can have its IDs re-keyed
 * from the old one. The search methods set the shared objNode and nodeParent fields as a side
 * effect, and ConvertObjectNodeToAAObjectNode reads both, so a search or
 * SetAAObjectNodeObjectParentAndChild must run right before each conversion. Several public
 * methods catch exceptions, log them through FileLogger and return an empty or null result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Automation.Core.CommonFiles.Avatar;
using Automation.Core.TaskModel.WindowModel;
using Automation.ObjectAccessibility;
using Automation.ObjectModel;
using Diagnostics;

namespace ZenviVioAccessBridge
{
	public class ZenviVio
	{
		/// <summary>
		/// The avatar supplies the root node, the image, the window data and the technology values
		/// used in every conversion.
		/// </summary>
		public Avatar _avatar;

		private CommonMethods commonMethods;

		/// <summary>
		/// Parent of the last node found; conversion turns it into objParent. Depending on the
		/// search that set it, it is either the live tree node or a copy of it.
		/// </summary>
		private ObjectNode nodeParent;

		/// <summary>
		/// Last node found, read by ConvertObjectNodeToAAObjectNode. GetObjectNode stores the live
		/// tree node here, while FindObjectNode and the XY search store a copy that shares the
		/// original's ChildObjects list.
		/// </summary>
		private ObjectNode objNode;

		/// <summary>
		/// Holds the property names that GetObjectNode already compares, so IsCriteriaMatchs can
		/// skip them. It stays empty until CreateSearchCriteria fills it.
		/// </summary>
		private List<Object> searchedCriteria;

		/// <summary>
		/// This is the avatar's root as it was at construction. UpdateAAObjectNodeUsingObjID writes
		/// it back to the avatar after editing it.
		/// </summary>
		public ObjectNode _rootNode = null;

		public ZenviVio(Avatar tAvatar)
		{
			nodeParent = null;
			objNode = null;
			searchedCriteria = new List<Object>();
			_avatar = tAvatar;
			_rootNode = tAvatar.RootNode;
			commonMethods = new CommonMethods();
		}

		/// <summary>
		/// Finds the first node, in depth-first order from the root, whose attributes match
		/// aaObjectNode, and returns its ID. It returns an empty string when nothing matches or an
		/// exception is logged. The search also leaves objNode and nodeParent set to the match.
		/// </summary>
		public string GetObjectIDFromAAObjectNode(AAObjectNode aaObjectNode, bool isFromObjectAvatarPresent = false, bool checkSerachedCriteria = false)
		{
			string objectID = string.Empty;
			try
			{
				ObjectNode target = new ObjectNode();
				commonMethods.SetObjectNodeFromAAObjectNode(target, aaObjectNode);
				List<Object> searchedCriteriaList = null;
				// Extra criteria only take effect when isFromObjectAvatarPresent is true, because
				// GetObjectNode consults them only in that branch.
				if (checkSerachedCriteria)
				{
					CreateSearchCriteria();
					searchedCriteriaList = aaObjectNode.SearchCriteria;
				}
				ObjectNode objectNode = GetObjectNode(_rootNode, target, _rootNode, isFromObjectAvatarPresent, searchedCriteriaList);
				if (objectNode != null)
				{
					objectID = objectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return objectID;
		}

		/// <summary>
		/// Same attribute search, but without the DynamicIndex or extra-criteria checks. It also
		/// converts the match, together with the parent recorded by GetObjectNode, into
		/// retAAobjectNode. That output is null if nothing is found or an exception is logged.
		/// </summary>
		public string GetObjectIDAndAAObjectFromAAObjectNode(AAObjectNode aaObjectNode, out AAObjectNode retAAobjectNode)
		{
			string objectID = string.Empty;
			try
			{
				ObjectNode target = new ObjectNode();
				commonMethods.SetObjectNodeFromAAObjectNode(target, aaObjectNode);
				ObjectNode objectNode = GetObjectNode(_rootNode, target, _rootNode, false, null);
				if (objectNode != null)
				{
					objectID = objectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				}
				if (objectNode == null)
				{
					retAAobjectNode = null;
				}
				else
				{
					this.objNode = objectNode;
					retAAobjectNode = ConvertObjectNodeToAAObjectNode();
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
				retAAobjectNode = null;
			}
			return objectID;
		}

		/// <summary>
		/// Crops the avatar image to the object's bounds. Window avatars return a copy of the whole
		/// image. An object starting beyond the image also returns the whole image. An exception,
		/// such as a negative Left reaching Bitmap.Clone, is logged and null is returned.
		/// </summary>
		public Image GetObjectImageFromObjectID(string objID)
		{
			Image result = null;
			try
			{
				if (_avatar.Type == Avatar.AvatarTypes.Window)
				{
					return _avatar.Image.Clone() as Image;
				}
				AAObject aaObject = GetAAObjectFromObjectID(objID);
				Bitmap bitmap = (Bitmap)_avatar.Image;
				Rectangle rect = new Rectangle(aaObject.Left, aaObject.Top, aaObject.Width, aaObject.Height);
				if (bitmap.Height < rect.Top)
				{
					return (Bitmap)bitmap.Clone();
				}
				if (bitmap.Width < rect.Left)
				{
					return (Bitmap)bitmap.Clone();
				}
				// Overflowing bounds are trimmed to the image edge minus a 10-pixel margin. For
				// example, on an 800-wide image, Left 700 with Width 200 becomes Width 800-700-10
				// = 90.
				if (bitmap.Height < rect.Top + rect.Height)
				{
					rect.Height = bitmap.Height - rect.Top - 10;
				}
				if (bitmap.Width < rect.Left + rect.Width)
				{
					rect.Width = bitmap.Width - rect.Left - 10;
				}
				// Trimming can leave a zero or negative size, for example Left 795 on an 800-wide
				// image gives -5, so the whole image is returned instead.
				if (rect.Height <= 0 || rect.Width <= 0)
				{
					return (Bitmap)bitmap.Clone();
				}
				result = bitmap.Clone(rect, bitmap.PixelFormat);
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Overwrites the attributes and properties of the node whose ID is objID with those of
		/// aaObjectNode, in place. It returns false if the ID is absent or an exception is logged.
		/// </summary>
		public bool UpdateAAObjectNodeUsingObjID(string objID, AAObjectNode aaObjectNode)
		{
			bool result = false;
			try
			{
				ObjectNode objectNode = new ObjectNode();
				commonMethods.SetObjectNodeFromAAObjectNode(objectNode, aaObjectNode);
				string rootObjID = _rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				// The root is checked here because FindAndSetNode only examines children of the
				// node it is given, never the node itself.
				if (objID.Equals(rootObjID))
				{
					commonMethods.SetObjectNodeAttributesAndProperties(_rootNode, objectNode);
				}
				else if (FindAndSetNode(_rootNode, objID, objectNode) == null)
				{
					return result;
				}
				_avatar.RootNode = _rootNode;
				result = true;
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Returns the node with the given ID, converted, with its parent, or null when no node has
		/// that ID. Nothing is caught here. The root case uses the root as its own parent.
		/// </summary>
		public AAObjectNode GetAAObjectNodeFromObjectID(string objID)
		{
			AAObjectNode result = null;
			objNode = null;
			if (_rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()].Equals(objID))
			{
				SetAAObjectNodeObjectParentAndChild(_rootNode, _rootNode);
			}
			else
			{
				FindObjectNode(_rootNode, objID);
			}
			if (objNode != null)
			{
				result = ConvertObjectNodeToAAObjectNode();
			}
			return result;
		}

		/// <summary>
		/// Hit-tests the point (x, y) against the tree and returns the smallest containing node,
		/// converted. An empty AAObjectNode, not null, is returned on a miss. idNameDict gains an
		/// entry for every containing node.
		/// </summary>
		public AAObjectNode GetAAObjectNodeListFromXY(int x, int y, Dictionary<string, string> idNameDict)
		{
			AAObjectNode result = new AAObjectNode();
			objNode = null;
			// Window avatars skip hit-testing and always yield the root.
			if (_avatar.Type == Avatar.AvatarTypes.Window)
			{
				SetAAObjectNodeObjectParentAndChild(_rootNode, _rootNode);
			}
			else
			{
				PopulateAAObjectNodeListFromXY(_rootNode, _rootNode, x, y, idNameDict);
			}
			if (objNode != null)
			{
				result = ConvertObjectNodeToAAObjectNode();
			}
			return result;
		}

		/// <summary>
		/// Returns the node with the given ID as a flat AAObject. A new, empty AAObject is returned
		/// when the ID is not found or an exception is logged.
		/// </summary>
		public AAObject GetAAObjectFromObjectID(string objID)
		{
			AAObject result = new AAObject();
			try
			{
				if (_rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()].Equals(objID))
				{
					return ConvertObjectNodeToAAObject(_rootNode);
				}
				ObjectNode objectNode = FindObjectNode(_rootNode, objID);
				if (objectNode != null)
				{
					result = ConvertObjectNodeToAAObject(objectNode);
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return result;
		}

		public void GetWindowStructFromAvatar(out WindowStructure windowStruct)
		{
			WindowStructure result = default(WindowStructure);
			result.ApplicationPath = _avatar.ApplicationPath;
			result.Handle = _avatar.WindowHandle;
			result.Location.X = _avatar.WindowLeft;
			result.Location.Y = _avatar.WindowTop;
			result.Title = _avatar.WindowTitle;
			result.WindowClass = _avatar.WindowClass;
			result.WindowSize.Height = _avatar.WindowHeight;
			result.WindowSize.Width = _avatar.WindowWidth;
			result.WindowState = _avatar.WindowState;
			windowStruct = result;
		}

		/// <summary>
		/// Primes the shared fields that ConvertObjectNodeToAAObjectNode reads.
		/// </summary>
		public void SetAAObjectNodeObjectParentAndChild(ObjectNode parentObject, ObjectNode objNode)
		{
			nodeParent = parentObject;
			this.objNode = objNode;
			if (objNode.ChildObjects.Count > 0)
			{
				this.objNode.ChildObjects = objNode.ChildObjects;
			}
		}

		/// <summary>
		/// Converts the root node itself, with the root also standing in as its parent.
		/// </summary>
		public AAObjectNode GetAvatarFirstChild()
		{
			SetAAObjectNodeObjectParentAndChild(_rootNode, _rootNode);
			return ConvertObjectNodeToAAObjectNode();
		}

		/// <summary>
		/// Builds the result from objNode and parentNode as they stand now, so one of the search or
		/// setter methods must run first. A null field fails inside GetListFromAttributes.
		/// </summary>
		public AAObjectNode ConvertObjectNodeToAAObjectNode()
		{
			AAObjectNode result = new AAObjectNode();
			List<AAOABObjectProperty> attributesList = GetListFromAttributes(objNode);
			List<AAOABObjectProperty> propertiesList = GetListFromProperties(objNode);
			result.objNode = new AAObject(attributesList, propertiesList);
			result.objNode.Technology = GetAvatarTechnology();
			// An appType property overrides the technology type. Enum.Parse throws here if the
			// value is not an AAOABTechnologyType name, and that exception reaches the caller.
			AAOABObjectProperty appTypeProperty = propertiesList.Find((AAOABObjectProperty e) => e.Name.Equals("appType"));
			if (appTypeProperty != null)
			{
				result.objNode.Technology.techType = (AAOABTechnologyType)Enum.Parse(typeof(AAOABTechnologyType), appTypeProperty.Value);
			}
			result.objNode.WindowTitle = GetAvatarWindowTitle();
			result.Items = new List<AAObjectItem>(GetItemList(objNode));
			// The parent is converted without the appType override and without items.
			List<AAOABObjectProperty> parentAttributesList = GetListFromAttributes(nodeParent);
			List<AAOABObjectProperty> parentPropertiesList = GetListFromProperties(nodeParent);
			result.objParent = new AAObject(parentAttributesList, parentPropertiesList);
			result.objParent.Technology = GetAvatarTechnology();
			result.objParent.WindowTitle = GetAvatarWindowTitle();
			return result;
		}

		/// <summary>
		/// Copies IDs from the current tree onto the nodes of newObjectRootNode so that known
		/// objects keep their IDs. Only the new tree is modified; _rootNode is left as it is.
		/// </summary>
		public void UpdateAvatarRootNode(ObjectNode newObjectRootNode)
		{
			DateTime startTime = DateTime.Now;
			ObjectNode objectNode = GetOldObjectNode(_rootNode, newObjectRootNode);
			if (objectNode != null)
			{
				newObjectRootNode.Attributes[AAOABObjectPropertyName.ID.ToString()] = _rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
			}
			// Passing true skips re-matching the new root, which was handled above. The recursive
			// calls use the default false, so every descendant is matched.
			GetObjectIDNode(newObjectRootNode, _rootNode, isFromObjectAvatarPresent: true);
			TimeSpan timeSpan = DateTime.Now - startTime;
			commonMethods.LogInfoToFile("Total Time Taken for UpdateAvatarRootNode is   " + timeSpan.TotalMilliseconds);
		}

		/// <summary>
		/// Walks source and target in parallel, pairing children by index. When the old parent has
		/// fewer children, the extra new child is compared against the old parent itself. For
		/// example, new child 3 under an old node with two children is paired with that old node.
		/// If Description and Role differ from the paired node, the whole old tree is searched and
		/// the first node with the same Description and Role supplies the ID.
		/// </summary>
		private void GetObjectIDNode(ObjectNode source, ObjectNode target, bool isFromObjectAvatarPresent = false)
		{
			ObjectNode oldObjectNode = null;
			if (!isFromObjectAvatarPresent)
			{
				oldObjectNode = GetOldObjectNode(target, source);
				if (oldObjectNode == null)
				{
					commonMethods.LogInfoToFile("ObjectId Not found in OldNode Using GetOldObjectNode Method and Find in RootNode");
					oldObjectNode = GetObjectNodeFromRoot(_rootNode, source);
				}
				if (oldObjectNode != null)
				{
					source.Attributes[AAOABObjectPropertyName.ID.ToString()] = oldObjectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				}
			}
			for (int i = 0; i < source.ChildObjects.Count; i++)
			{
				ObjectNode objectNode = null;
				if (target.ChildObjects.Count > i)
				{
					objectNode = target.ChildObjects[i];
				}
				else
				{
					objectNode = target;
				}
				GetObjectIDNode(source.ChildObjects[i], objectNode);
			}
		}

		/// <summary>
		/// Follows a DynamicIndex path such as "2|-1" down from rootNode. Positive steps are
		/// 1-based and negative steps count from the end, so "2|-1" takes ChildObjects[1] and then
		/// that node's last child. An empty index yields null. Parse, overflow or range errors are
		/// logged and also yield null.
		/// </summary>
		private ObjectNode GetObjectNodeFromIndex(ObjectNode rootNode, ObjectNode oldObjectNode)
		{
			ObjectNode result = null;
			try
			{
				string dynamicIndex = oldObjectNode.Attributes[AAOABObjectPropertyName.DynamicIndex.ToString()];
				if (dynamicIndex != string.Empty)
				{
					string[] indexes = dynamicIndex.Split('|');
					for (int i = 0; i < indexes.Length; i++)
					{
						int index = Convert.ToInt16(indexes[i]);
						if (index < 0)
						{
							index = ((result != null) ? (result.ChildObjects.Count + index) : (rootNode.ChildObjects.Count + index));
						}
						else
						{
							index--;
						}
						result = ((result != null) ? result.ChildObjects[index] : rootNode.ChildObjects[index]);
					}
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Update Avatar Exception is Occured while find Using index " + ex.Message);
				commonMethods.LogInfoToFile("Update Avatar Exception is Occured while find Using index " + ex.Message);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Compares only the given node, not its descendants. It returns rootNode when both
		/// Description and Role equal those of oldObjectNode, otherwise null.
		/// </summary>
		private ObjectNode GetOldObjectNode(ObjectNode rootNode, ObjectNode oldObjectNode)
		{
			ObjectNode result = null;
			if (rootNode.Attributes[AAOABObjectPropertyName.Description.ToString()].Equals(oldObjectNode.Attributes[AAOABObjectPropertyName.Description.ToString()]))
			{
				if (rootNode.Attributes[AAOABObjectPropertyName.Role.ToString()].Equals(oldObjectNode.Attributes[AAOABObjectPropertyName.Role.ToString()]))
				{
					result = rootNode;
				}
			}
			return result;
		}

		/// <summary>
		/// Pre-order search for the first node matching on Description and Role.
		/// </summary>
		private ObjectNode GetObjectNodeFromRoot(ObjectNode rootNode, ObjectNode oldObjectNode)
		{
			ObjectNode result = GetOldObjectNode(rootNode, oldObjectNode);
			if (result == null)
			{
				for (int i = 0; i < rootNode.ChildObjects.Count; i++)
				{
					result = GetObjectNodeFromRoot(rootNode.ChildObjects[i], oldObjectNode);
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same conversion as ConvertObjectNodeToAAObjectNode, for one node, with no parent and no
		/// items.
		/// </summary>
		private AAObject ConvertObjectNodeToAAObject(ObjectNode node)
		{
			List<AAOABObjectProperty> attributesList = GetListFromAttributes(node);
			List<AAOABObjectProperty> propertiesList = GetListFromProperties(node);
			AAObject result = new AAObject(attributesList, propertiesList);
			result.Technology = GetAvatarTechnology();
			AAOABObjectProperty appTypeProperty = propertiesList.Find((AAOABObjectProperty e) => e.Name.Equals("appType"));
			if (appTypeProperty != null)
			{
				result.Technology.techType = (AAOABTechnologyType)Enum.Parse(typeof(AAOABTechnologyType), appTypeProperty.Value);
			}
			result.WindowTitle = GetAvatarWindowTitle();
			return result;
		}

		/// <summary>
		/// Checks all direct children of findObject before descending into any of them, and never
		/// tests findObject itself. The returned value is the live tree node. objNode and
		/// nodeParent receive copies, and the objNode copy shares the live ChildObjects list.
		/// </summary>
		private ObjectNode FindObjectNode(ObjectNode findObject, String objID)
		{
			ObjectNode result = findObject.ChildObjects.Find((ObjectNode currObject) =>
			{
				string currObjID = currObject.Attributes[AAOABObjectPropertyName.ID.ToString()];
				if (!objID.Equals(currObjID))
				{
					return false;
				}
				objNode = new ObjectNode();
				nodeParent = new ObjectNode();
				objNode.ChildObjects = currObject.ChildObjects;
				commonMethods.SetObjectNodeAttributesAndProperties(objNode, currObject);
				commonMethods.SetObjectNodeAttributesAndProperties(nodeParent, findObject);
				return true;
			});
			if (result == null)
			{
				for (int i = 0; i < findObject.ChildObjects.Count; i++)
				{
					result = FindObjectNode(findObject.ChildObjects[i], objID);
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same search order as FindObjectNode. The first child with the matching ID is overwritten
		/// in place with newObj's attributes and properties, so a duplicate ID elsewhere stays
		/// unchanged.
		/// </summary>
		private ObjectNode FindAndSetNode(ObjectNode findObject, String objID, ObjectNode newObj)
		{
			ObjectNode result = findObject.ChildObjects.Find((ObjectNode currObject) =>
			{
				string currObjID = currObject.Attributes[AAOABObjectPropertyName.ID.ToString()];
				if (objID.Equals(currObjID))
				{
					commonMethods.SetObjectNodeAttributesAndProperties(currObject, newObj);
					return true;
				}
				return false;
			});
			if (result == null)
			{
				for (int i = 0; i < findObject.ChildObjects.Count; i++)
				{
					result = FindAndSetNode(findObject.ChildObjects[i], objID, newObj);
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Lists the nine names GetObjectNode already compares: the eight fixed attributes plus
		/// DynamicIndex.
		/// </summary>
		private void CreateSearchCriteria()
		{
			searchedCriteria.Clear();
			searchedCriteria.Add(AAOABObjectPropertyName.Description);
			searchedCriteria.Add(AAOABObjectPropertyName.Role);
			searchedCriteria.Add(AAOABObjectPropertyName.Value);
			searchedCriteria.Add(AAOABObjectPropertyName.Type);
			searchedCriteria.Add(AAOABObjectPropertyName.Y);
			searchedCriteria.Add(AAOABObjectPropertyName.X);
			searchedCriteria.Add(AAOABObjectPropertyName.Height);
			searchedCriteria.Add(AAOABObjectPropertyName.Width);
			searchedCriteria.Add(AAOABObjectPropertyName.DynamicIndex);
		}

		/// <summary>
		/// Checks each criterion not already covered by the searchedCriteria field. Properties are
		/// checked first; attributes are used only when the property is absent, and a criterion
		/// missing from both fails. An empty criteria list returns false. Any exception, such as
		/// abObject lacking the key, also returns false.
		/// </summary>
		private bool IsCriteriaMatchs(ObjectNode currObject, ObjectNode abObject, List<Object> searchedCriteria)
		{
			bool result = false;
			try
			{
				foreach (Object criteria in searchedCriteria)
				{
					if (!this.searchedCriteria.Contains(criteria))
					{
						string value;
						bool found = currObject.Properties.TryGetValue(criteria.ToString(), out value);
						if (found)
						{
							if (!value.Equals(abObject.Properties[criteria.ToString()]))
							{
								result = false;
								break;
							}
						}
						else
						{
							found = currObject.Attributes.TryGetValue(criteria.ToString(), out value);
							if (!found)
							{
								result = false;
								break;
							}
							if (!value.Equals(abObject.Attributes[criteria.ToString()]))
							{
								result = false;
								break;
							}
						}
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception Occured while checking criteria " + ex.Message);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Pre-order depth-first search for the first node whose Description, Role, Value, Type, X,
		/// Y, Height and Width attributes equal abObject's. With isFromObjectAvatarPresent,
		/// DynamicIndex must also match, along with any extra criteria. On a match it stores the
		/// live node and its parent in objNode and nodeParent.
		/// </summary>
		private ObjectNode GetObjectNode(ObjectNode currObject, ObjectNode abObject, ObjectNode parentObject, bool isFromObjectAvatarPresent = false, List<Object> searchedCriteria = null)
		{
			ObjectNode result = null;
			if (currObject.Attributes[AAOABObjectPropertyName.Description.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Description.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Role.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Role.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Value.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Value.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Type.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Type.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Y.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Y.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.X.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.X.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Height.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Height.ToString()]) && currObject.Attributes[AAOABObjectPropertyName.Width.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.Width.ToString()]))
			{
				if (isFromObjectAvatarPresent)
				{
					if (currObject.Attributes[AAOABObjectPropertyName.DynamicIndex.ToString()].Equals(abObject.Attributes[AAOABObjectPropertyName.DynamicIndex.ToString()]))
					{
						if (searchedCriteria == null)
						{
							result = currObject;
							nodeParent = parentObject;
							objNode = result;
						}
						else if (IsCriteriaMatchs(currObject, abObject, searchedCriteria))
						{
							result = currObject;
							nodeParent = parentObject;
							objNode = result;
						}
					}
				}
				else
				{
					result = currObject;
					nodeParent = parentObject;
					objNode = result;
				}
			}
			if (result == null)
			{
				for (int i = 0; i < currObject.ChildObjects.Count; i++)
				{
					result = GetObjectNode(currObject.ChildObjects[i], abObject, currObject, isFromObjectAvatarPresent, searchedCriteria);
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Strict containment test, so a point exactly on a left or top edge, or on the far right
		/// or bottom edge, does not hit. Children are visited even when the current node is
		/// invisible or misses. Each call has its own catch, so an error such as a non-numeric
		/// coordinate skips that node's subtree, and its siblings are still visited.
		/// </summary>
		private void PopulateAAObjectNodeListFromXY(ObjectNode currObject, ObjectNode parentObject, int x, int y, Dictionary<string, string> idNameDict)
		{
			try
			{
				if (!currObject.Attributes[AAOABObjectPropertyName.State.ToString()].ToLower().Contains(commonMethods.StateInVisible))
				{
					int left = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.X.ToString()]);
					if (left < x)
					{
						int top = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Y.ToString()]);
						if (top < y)
						{
							int width = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Width.ToString()]);
							if (left + width > x)
							{
								int height = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Height.ToString()]);
								if (top + height > y)
								{
									string description = currObject.Attributes[AAOABObjectPropertyName.Description.ToString()];
									if (string.IsNullOrEmpty(description))
									{
										description = "NoName";
									}
									string role = currObject.Attributes[AAOABObjectPropertyName.Role.ToString()];
									if (!idNameDict.TryGetValue(currObject.Attributes[AAOABObjectPropertyName.ID.ToString()], out var _))
									{
										idNameDict.Add(currObject.Attributes[AAOABObjectPropertyName.ID.ToString()], description + " " + role);
									}
									// A candidate replaces the current best unless the best has a
									// positive area smaller than the candidate's. For example, a
									// best of 100x50 = 5000 is replaced by 40x20 = 800 but kept
									// against 200x50 = 10000. Equal areas go to the node visited
									// later.
									bool isSmallest = true;
									if (objNode != null)
									{
										int foundArea = Convert.ToInt32(objNode.Attributes[AAOABObjectPropertyName.Height.ToString()]) * Convert.ToInt32(objNode.Attributes[AAOABObjectPropertyName.Width.ToString()]);
										int currArea = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Height.ToString()]) * Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Width.ToString()]);
										if (foundArea > 0 && foundArea < currArea)
										{
											isSmallest = false;
										}
									}
									if (isSmallest)
									{
										objNode = new ObjectNode();
										nodeParent = new ObjectNode();
										commonMethods.SetObjectNodeAttributesAndProperties(objNode, currObject);
										commonMethods.SetObjectNodeAttributesAndProperties(nodeParent, parentObject);
										objNode.ChildObjects = currObject.ChildObjects;
									}
								}
							}
						}
					}
				}
				for (int i = 0; i < currObject.ChildObjects.Count; i++)
				{
					PopulateAAObjectNodeListFromXY(currObject.ChildObjects[i], currObject, x, y, idNameDict);
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured in Getting Avatar Object with X,Y Co-ordinates" + ex.Message);
				idNameDict = null;
			}
		}

		/// <summary>
		/// An ApplicationType that is null or not an AAOABApplicationType name falls back to
		/// Unknown. ArgumentNullException derives from ArgumentException, so it is caught too.
		/// </summary>
		private AAOABTechnology GetAvatarTechnology()
		{
			AAOABTechnology technology = new AAOABTechnology(_avatar.Technology, _avatar.Platform);
			try
			{
				technology.applicationType = (AAOABApplicationType)Enum.Parse(typeof(AAOABApplicationType), _avatar.ApplicationType);
				return technology;
			}
			catch (ArgumentException ex)
			{
				FileLogger.WriteToLogFile("Exception Occured in Avatar Convertor" + ex.Message);
				technology.applicationType = AAOABApplicationType.Unknown;
				return technology;
			}
		}

		private string GetAvatarWindowTitle()
		{
			return _avatar.WindowTitle;
		}

		private List<AAOABObjectProperty> GetListFromAttributes(ObjectNode node)
		{
			List<AAOABObjectProperty> list = new List<AAOABObjectProperty>();
			foreach (KeyValuePair<string, string> attribute in node.Attributes)
			{
				list.Add(new AAOABObjectProperty(attribute.Key, attribute.Value));
			}
			return list;
		}

		private List<AAOABObjectProperty> GetListFromProperties(ObjectNode node)
		{
			List<AAOABObjectProperty> list = new List<AAOABObjectProperty>();
			foreach (KeyValuePair<string, string> property in node.Properties)
			{
				list.Add(new AAOABObjectProperty(property.Key, property.Value));
			}
			return list;
		}

		/// <summary>
		/// Derives list items in one of two ways. Nodes that allow multiple selection or are
		/// read-only, and that have a Relation property, are split by line. Otherwise the role
		/// decides which descendant roles count as items. Unlisted roles, or any exception such as
		/// a role that is not an AAOABObjectType name, yield an empty list.
		/// </summary>
		private List<AAObjectItem> GetItemList(ObjectNode objNode)
		{
			try
			{
				List<AAObjectItem> items = new List<AAObjectItem>();
				List<string> itemRoles = new List<string>();
				string role = objNode.Attributes[AAOABObjectPropertyName.Role.ToString()];
				if ((objNode.Properties["AllowsMultipleSelection"].Equals("True") || objNode.Properties["IsReadOnly"].Equals("True")) && objNode.Properties.ContainsKey("Relation"))
				{
					PopulateItemsBySpacing(objNode.Properties["Relation"], items);
					return items;
				}
				switch ((AAOABObjectType)Enum.Parse(typeof(AAOABObjectType), role))
				{
				case AAOABObjectType.Combobox:
				case AAOABObjectType.Menu:
				case AAOABObjectType.MenuItem:
				case AAOABObjectType.ListBox:
					itemRoles.Add(AAOABObjectType.MenuItem.ToString());
					itemRoles.Add(AAOABObjectType.OptionMenu.ToString());
					AddItemsFromChildToParent(objNode, items, itemRoles);
					break;
				case AAOABObjectType.PopUpMenu:
				case AAOABObjectType.MenuPopup:
				case AAOABObjectType.MenuDropDown:
					itemRoles.Add(AAOABObjectType.MenuPopup.ToString());
					itemRoles.Add(AAOABObjectType.PopUpMenu.ToString());
					AddItemsFromChildToParent(objNode, items, itemRoles);
					break;
				case AAOABObjectType.Tab:
				case AAOABObjectType.TabPage:
				case AAOABObjectType.TabControl:
					itemRoles.Add(AAOABObjectType.TabPage.ToString());
					itemRoles.Add(AAOABObjectType.WindowBody.ToString());
					itemRoles.Add(AAOABObjectType.Button.ToString());
					AddItemsFromChildToParent(objNode, items, itemRoles);
					break;
				case AAOABObjectType.MenuBar:
				case AAOABObjectType.MenuBar2:
					itemRoles.Add(AAOABObjectType.MenuBar2.ToString());
					itemRoles.Add(AAOABObjectType.OptionMenu.ToString());
					AddItemsFromChildToParent(objNode, items, itemRoles);
					break;
				default:
					return new List<AAObjectItem>();
				}
				return items;
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception Occured in getting items" + ex.Message);
				return new List<AAObjectItem>();
			}
		}

		/// <summary>
		/// Splits on "\n" only and keeps empty entries. For example, "A\nB\n" gives "A", "B" and
		/// "". With "\r\n" line endings, each item keeps a trailing "\r".
		/// </summary>
		private void PopulateItemsBySpacing(string itemText, List<AAObjectItem> items)
		{
			if (!string.IsNullOrEmpty(itemText))
			{
				string[] lines = itemText.Split(new string[] { "\n" }, StringSplitOptions.None);
				for (int i = 0; i < lines.Length; i++)
				{
					items.Add(new AAObjectItem(lines[i]));
				}
			}
		}

		/// <summary>
		/// Pre-order walk that includes the starting node. It adds the Description of each node
		/// whose role is in itemRoles and whose Description is non-empty. After an exception, items
		/// already added are kept, but that node's remaining subtree is skipped.
		/// </summary>
		private void AddItemsFromChildToParent(ObjectNode objNode, List<AAObjectItem> items, List<string> itemRoles)
		{
			try
			{
				string role = objNode.Attributes[AAOABObjectPropertyName.Role.ToString()];
				if (itemRoles.Contains(role))
				{
					string description = objNode.Attributes[AAOABObjectPropertyName.Description.ToString()];
					if (!string.IsNullOrEmpty(description))
					{
						items.Add(new AAObjectItem(description));
					}
				}
				for (int i = 0; i < objNode.ChildObjects.Count; i++)
				{
					AddItemsFromChildToParent(objNode.ChildObjects[i], items, itemRoles);
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception Occured in Adding items From child to parent " + ex.Message);
			}
		}
	}
}
