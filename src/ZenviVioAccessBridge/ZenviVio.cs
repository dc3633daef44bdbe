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
		public Avatar _avatar;

		private CommonMethods entity;

		private ObjectNode nodeParent;

		private ObjectNode objNode;

		private List<Object> searchedCriteria;

		public ObjectNode _rootNode = null;

		public ZenviVio(Avatar tAvatar)
		{
			nodeParent = null;
			objNode = null;
			searchedCriteria = new List<Object>();
			_avatar = tAvatar;
			_rootNode = tAvatar.RootNode;
			entity = new CommonMethods();
		}

		public string GetObjectIDFromAAObjectNode(AAObjectNode aaObjectNode, bool isFromObjectAvatarPresent = false, bool checkSerachedCriteria = false)
		{
			string text = string.Empty;
			try
			{
				ObjectNode target = new ObjectNode();
				entity.SetObjectNodeFromAAObjectNode(target, aaObjectNode);
				ObjectNode objectNode = null;
				List<Object> searchedCriteriaList = null;
				if (checkSerachedCriteria)
				{
					CreateSearchCriteria();
					searchedCriteriaList = aaObjectNode.SearchCriteria;
				}
				objectNode = GetObjectNode(_rootNode, target, _rootNode, isFromObjectAvatarPresent, searchedCriteriaList);
				if (objectNode != null)
				{
					text = objectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return text;
		}

		public string GetObjectIDAndAAObjectFromAAObjectNode(AAObjectNode aaObjectNode, out AAObjectNode retAAobjectNode)
		{
			string text = string.Empty;
			try
			{
				ObjectNode target = new ObjectNode();
				entity.SetObjectNodeFromAAObjectNode(target, aaObjectNode);
				ObjectNode objectNode = null;
				objectNode = GetObjectNode(_rootNode, target, _rootNode, false, null);
				if (objectNode != null)
				{
					text = objectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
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
			return text;
		}

		public Image GetObjectImageFromObjectID(string objID)
		{
			Image result = null;
			try
			{
				if (_avatar.Type == Avatar.AvatarTypes.Window)
				{
					return _avatar.Image.Clone() as Image;
				}
				AAObject aAObjectFromObjectID = GetAAObjectFromObjectID(objID);
				Bitmap bitmap = (Bitmap)_avatar.Image;
				Rectangle rect = new Rectangle(aAObjectFromObjectID.Left, aAObjectFromObjectID.Top, aAObjectFromObjectID.Width, aAObjectFromObjectID.Height);
				if (bitmap.Height < rect.Top)
				{
					return (Bitmap)bitmap.Clone();
				}
				if (bitmap.Width < rect.Left)
				{
					return (Bitmap)bitmap.Clone();
				}
				if (bitmap.Height < rect.Top + rect.Height)
				{
					rect.Height = bitmap.Height - rect.Top - 10;
				}
				if (bitmap.Width < rect.Left + rect.Width)
				{
					rect.Width = bitmap.Width - rect.Left - 10;
				}
				if (rect.Height <= 0 || rect.Width <= 0)
				{
					return (Bitmap)bitmap.Clone();
				}
				Bitmap bitmap2 = bitmap.Clone(rect, bitmap.PixelFormat);
				result = bitmap2;
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception is Occured " + ex.Message);
			}
			return result;
		}

		public bool UpdateAAObjectNodeUsingObjID(string objID, AAObjectNode aaObjectNode)
		{
			bool result = false;
			try
			{
				ObjectNode objectNode = new ObjectNode();
				entity.SetObjectNodeFromAAObjectNode(objectNode, aaObjectNode);
				string text = _rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				if (objID.Equals(text))
				{
					entity.SetObjectNodeAttributesAndProperties(_rootNode, objectNode);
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

		public AAObjectNode GetAAObjectNodeFromObjectID(string objID)
		{
			AAObjectNode result = default(AAObjectNode);
			result = null;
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

		public AAObjectNode GetAAObjectNodeListFromXY(int x, int y, Dictionary<string, string> idNameDict)
		{
			AAObjectNode result = default(AAObjectNode);
			result = new AAObjectNode();
			objNode = null;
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

		public AAObject GetAAObjectFromObjectID(string objID)
		{
			AAObject result = new AAObject();
			ObjectNode objectNode = null;
			try
			{
				if (_rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()].Equals(objID))
				{
					objectNode = _rootNode;
					result = ConvertObjectNodeToAAObject(objectNode);
					return result;
				}
				objectNode = FindObjectNode(_rootNode, objID);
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

		public void SetAAObjectNodeObjectParentAndChild(ObjectNode parentObject, ObjectNode objNode)
		{
			nodeParent = parentObject;
			this.objNode = objNode;
			if (objNode.ChildObjects.Count > 0)
			{
				this.objNode.ChildObjects = objNode.ChildObjects;
			}
		}

		public AAObjectNode GetAvatarFirstChild()
		{
			AAObjectNode result = null;
			SetAAObjectNodeObjectParentAndChild(_rootNode, _rootNode);
			result = ConvertObjectNodeToAAObjectNode();
			return result;
		}

		public AAObjectNode ConvertObjectNodeToAAObjectNode()
		{
			AAObjectNode result = default(AAObjectNode);
			List<AAOABObjectProperty> attributesList;
			List<AAOABObjectProperty> propertiesList;
			AAOABObjectProperty aAOABObjectProperty;
			result = new AAObjectNode();
			attributesList = GetListFromAttributes(objNode);
			propertiesList = GetListFromProperties(objNode);
			result.objNode = new AAObject(attributesList, propertiesList);
			result.objNode.Technology = ConvertAvatarToAAObject();
			aAOABObjectProperty = propertiesList.Find((AAOABObjectProperty e) => e.Name.Equals("appType"));
			if (aAOABObjectProperty != null)
			{
				result.objNode.Technology.techType = (AAOABTechnologyType)Enum.Parse(typeof(AAOABTechnologyType), aAOABObjectProperty.Value);
			}
			result.objNode.WindowTitle = LaunchAvatar();
			result.Items = new List<AAObjectItem>(GetItemList(objNode));
			List<AAOABObjectProperty> attributesList2 = GetListFromAttributes(nodeParent);
			List<AAOABObjectProperty> propertiesList2 = GetListFromProperties(nodeParent);
			result.objParent = new AAObject(attributesList2, propertiesList2);
			result.objParent.Technology = ConvertAvatarToAAObject();
			result.objParent.WindowTitle = LaunchAvatar();
			return result;
		}

		public void UpdateAvatarRootNode(ObjectNode newObjectRootNode)
		{
			ObjectNode objectNode = null;
			DateTime now = DateTime.Now;
			objectNode = GetOldObjectNode(_rootNode, newObjectRootNode);
			if (objectNode != null)
			{
				newObjectRootNode.Attributes[AAOABObjectPropertyName.ID.ToString()] = _rootNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
			}
			GetObjectIDNode(newObjectRootNode, _rootNode, isFromObjectAvatarPresent: true);
			TimeSpan timeSpan = DateTime.Now - now;
			entity.LogInfoToFile("Total Time Taken for UpdateAvatarRootNode is   " + timeSpan.TotalMilliseconds);
		}

		private void GetObjectIDNode(ObjectNode source, ObjectNode target, bool isFromObjectAvatarPresent = false)
		{
			ObjectNode oldObjectNode = null;
			if (!isFromObjectAvatarPresent)
			{
				oldObjectNode = GetOldObjectNode(target, source);
				if (oldObjectNode == null)
				{
					entity.LogInfoToFile("ObjectId Not found in OldNode Using GetOldObjectNode Method and Find in RootNode");
					oldObjectNode = GetObjectNodeFromRoot(_rootNode, source);
				}
				if (oldObjectNode != null)
				{
					source.Attributes[AAOABObjectPropertyName.ID.ToString()] = oldObjectNode.Attributes[AAOABObjectPropertyName.ID.ToString()];
				}
			}
			int i;
			for (i = 0; i < source.ChildObjects.Count; i++)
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

		private ObjectNode GetObjectNodeFromIndex(ObjectNode rootNode, ObjectNode oldObjectNode)
		{
			ObjectNode result = null;
			if (result == null)
			{
				try
				{
					string text = oldObjectNode.Attributes[AAOABObjectPropertyName.DynamicIndex.ToString()];
					if (text != string.Empty)
					{
						string[] array = text.Split('|');
						for (int i = 0; i < array.Length; i++)
						{
							int num = Convert.ToInt16(array[i]);
							if (num < 0)
							{
								num = ((result != null) ? (result.ChildObjects.Count + num) : (rootNode.ChildObjects.Count + num));
							}
							else
							{
								num--;
							}
							result = ((result != null) ? result.ChildObjects[num] : rootNode.ChildObjects[num]);
						}
					}
				}
				catch (Exception ex)
				{
					FileLogger.WriteToLogFile("Update Avatar Exception is Occured while find Using index " + ex.Message);
					entity.LogInfoToFile("Update Avatar Exception is Occured while find Using index " + ex.Message);
					result = null;
				}
			}
			return result;
		}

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

		private AAObject ConvertObjectNodeToAAObject(ObjectNode node)
		{
			List<AAOABObjectProperty> attributesList = GetListFromAttributes(node);
			List<AAOABObjectProperty> propertiesList = GetListFromProperties(node);
			AAObject result = new AAObject(attributesList, propertiesList);
			result.Technology = ConvertAvatarToAAObject();
			AAOABObjectProperty aAOABObjectProperty = propertiesList.Find((AAOABObjectProperty e) => e.Name.Equals("appType"));
			if (aAOABObjectProperty != null)
			{
				result.Technology.techType = (AAOABTechnologyType)Enum.Parse(typeof(AAOABTechnologyType), aAOABObjectProperty.Value);
			}
			result.WindowTitle = LaunchAvatar();
			return result;
		}

		private ObjectNode FindObjectNode(ObjectNode findObject, String objID)
		{
			ObjectNode result = findObject.ChildObjects.Find((ObjectNode currObject) =>
			{
				string text = currObject.Attributes[AAOABObjectPropertyName.ID.ToString()];
				if (!objID.Equals(text))
				{
					return false;
				}
				objNode = new ObjectNode();
				nodeParent = new ObjectNode();
				objNode.ChildObjects = currObject.ChildObjects;
				entity.SetObjectNodeAttributesAndProperties(objNode, currObject);
				entity.SetObjectNodeAttributesAndProperties(nodeParent, findObject);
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

		private ObjectNode FindAndSetNode(ObjectNode findObject, String objID, ObjectNode newObj)
		{
			ObjectNode result = findObject.ChildObjects.Find((ObjectNode currObject) =>
			{
				string text = currObject.Attributes[AAOABObjectPropertyName.ID.ToString()];
				if (objID.Equals(text))
				{
					entity.SetObjectNodeAttributesAndProperties(currObject, newObj);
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
						bool num = currObject.Properties.TryGetValue(criteria.ToString(), out value);
						if (num)
						{
							if (!value.Equals(abObject.Properties[criteria.ToString()]))
							{
								result = false;
								break;
							}
						}
						else
						{
							num = currObject.Attributes.TryGetValue(criteria.ToString(), out value);
							if (!num)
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

		private void PopulateAAObjectNodeListFromXY(ObjectNode currObject, ObjectNode parentObject, int x, int y, Dictionary<string, string> idNameDict)
		{
			try
			{
				if (!currObject.Attributes[AAOABObjectPropertyName.State.ToString()].ToLower().Contains(entity.StateInVisible))
				{
					int num = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.X.ToString()]);
					if (num < x)
					{
						int num2 = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Y.ToString()]);
						if (num2 < y)
						{
							int num3 = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Width.ToString()]);
							if (num + num3 > x)
							{
								int num4 = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Height.ToString()]);
								if (num2 + num4 > y)
								{
									string text = currObject.Attributes[AAOABObjectPropertyName.Description.ToString()];
									if (string.IsNullOrEmpty(text))
									{
										text = "NoName";
									}
									string value = currObject.Attributes[AAOABObjectPropertyName.Role.ToString()];
									if (!idNameDict.TryGetValue(currObject.Attributes[AAOABObjectPropertyName.ID.ToString()], out var _))
									{
										idNameDict.Add(currObject.Attributes[AAOABObjectPropertyName.ID.ToString()], text + " " + value);
									}
									bool flag = true;
									if (objNode != null)
									{
										int num5 = Convert.ToInt32(objNode.Attributes[AAOABObjectPropertyName.Height.ToString()]) * Convert.ToInt32(objNode.Attributes[AAOABObjectPropertyName.Width.ToString()]);
										int num6 = Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Height.ToString()]) * Convert.ToInt32(currObject.Attributes[AAOABObjectPropertyName.Width.ToString()]);
										if (num5 > 0 && num5 < num6)
										{
											flag = false;
										}
									}
									if (flag)
									{
										objNode = new ObjectNode();
										nodeParent = new ObjectNode();
										entity.SetObjectNodeAttributesAndProperties(objNode, currObject);
										entity.SetObjectNodeAttributesAndProperties(nodeParent, parentObject);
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

		private AAOABTechnology ConvertAvatarToAAObject()
		{
			AAOABTechnology aAOABTechnology = new AAOABTechnology(_avatar.Technology, _avatar.Platform);
			try
			{
				aAOABTechnology.applicationType = (AAOABApplicationType)Enum.Parse(typeof(AAOABApplicationType), _avatar.ApplicationType);
				return aAOABTechnology;
			}
			catch (ArgumentException ex)
			{
				FileLogger.WriteToLogFile("Exception Occured in Avatar Convertor" + ex.Message);
				aAOABTechnology.applicationType = AAOABApplicationType.Unknown;
				return aAOABTechnology;
			}
		}

		private string LaunchAvatar()
		{
			string result = string.Empty;
			result = _avatar.WindowTitle;
			return result;
		}

		private List<AAOABObjectProperty> GetListFromAttributes(ObjectNode node)
		{
			List<AAOABObjectProperty> list = new List<AAOABObjectProperty>();
			if (node.Attributes.Count != 0)
			{
				foreach (KeyValuePair<string, string> attribute in node.Attributes)
				{
					AAOABObjectProperty item = new AAOABObjectProperty(attribute.Key, attribute.Value);
					list.Add(item);
				}
				return list;
			}
			return list;
		}

		private List<AAOABObjectProperty> GetListFromProperties(ObjectNode node)
		{
			List<AAOABObjectProperty> list = new List<AAOABObjectProperty>();
			if (node.Properties.Count != 0)
			{
				foreach (KeyValuePair<string, string> property in node.Properties)
				{
					AAOABObjectProperty item = new AAOABObjectProperty(property.Key, property.Value);
					list.Add(item);
				}
				return list;
			}
			return list;
		}

		private List<AAObjectItem> GetItemList(ObjectNode objNode)
		{
			try
			{
				List<AAObjectItem> list = new List<AAObjectItem>();
				List<string> list2 = new List<string>();
				string text = objNode.Attributes[AAOABObjectPropertyName.Role.ToString()];
				if ((objNode.Properties["AllowsMultipleSelection"].Equals("True") || objNode.Properties["IsReadOnly"].Equals("True")) && objNode.Properties.ContainsKey("Relation"))
				{
					PopulateItemsBySpacing(objNode.Properties["Relation"], list);
					return list;
				}
				switch ((AAOABObjectType)Enum.Parse(typeof(AAOABObjectType), objNode.Attributes[AAOABObjectPropertyName.Role.ToString()]))
				{
				case AAOABObjectType.Combobox:
				case AAOABObjectType.Menu:
				case AAOABObjectType.MenuItem:
				case AAOABObjectType.ListBox:
					list2.Add(AAOABObjectType.MenuItem.ToString());
					list2.Add(AAOABObjectType.OptionMenu.ToString());
					AddItemsFromChildToParent(objNode, list, list2);
					break;
				case AAOABObjectType.PopUpMenu:
				case AAOABObjectType.MenuPopup:
				case AAOABObjectType.MenuDropDown:
					list2.Add(AAOABObjectType.MenuPopup.ToString());
					list2.Add(AAOABObjectType.PopUpMenu.ToString());
					AddItemsFromChildToParent(objNode, list, list2);
					break;
				case AAOABObjectType.Tab:
				case AAOABObjectType.TabPage:
				case AAOABObjectType.TabControl:
					list2.Add(AAOABObjectType.TabPage.ToString());
					list2.Add(AAOABObjectType.WindowBody.ToString());
					list2.Add(AAOABObjectType.Button.ToString());
					AddItemsFromChildToParent(objNode, list, list2);
					break;
				case AAOABObjectType.MenuBar:
				case AAOABObjectType.MenuBar2:
					list2.Add(AAOABObjectType.MenuBar2.ToString());
					list2.Add(AAOABObjectType.OptionMenu.ToString());
					AddItemsFromChildToParent(objNode, list, list2);
					break;
				default:
					return new List<AAObjectItem>();
				}
				return list;
			}
			catch (Exception ex)
			{
				FileLogger.WriteToLogFile("Exception Occured in getting items" + ex.Message);
				return new List<AAObjectItem>();
			}
		}

		private void PopulateItemsBySpacing(string itemText, List<AAObjectItem> items)
		{
			if (!string.IsNullOrEmpty(itemText))
			{
				var array = new string[1] { "\n" };
				string[] array2 = itemText.Split(array, StringSplitOptions.None);
				for (int i = 0; i < array2.Length; i++)
				{
					items.Add(new AAObjectItem(array2[i]));
				}
			}
		}

		private void AddItemsFromChildToParent(ObjectNode objNode, List<AAObjectItem> items, List<string> itemRoles)
		{
			try
			{
				string text = objNode.Attributes[AAOABObjectPropertyName.Role.ToString()];
				if (itemRoles.Contains(text))
				{
					string text2 = objNode.Attributes[AAOABObjectPropertyName.Description.ToString()];
					if (!string.IsNullOrEmpty(text2))
					{
						items.Add(new AAObjectItem(text2));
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
