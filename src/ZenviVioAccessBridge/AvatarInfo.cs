using System;
using System.Drawing;
using Automation.Core.CommonFiles.Avatar;
using Automation.ObjectAccessibility;

namespace ZenviVioAccessBridge {
  public class AvatarInfo {
    private Image m_sAvatarImage = null;
    private AAObjectNode m_oFirstChild;
    private Avatar.AvatarTypes m_eAvatarTypes;
    private string m_szWindowTitle;
    private string m_szAvatarTechnology;
    private string m_szAvatarName;
    private string m_szAvatarID;
    private string m_szAvatarVersion;

    public Image AvatarImage {
      set {
        this.m_sAvatarImage = value;
      }
      get {
        return this.m_sAvatarImage;
      }
    }
    public AAObjectNode FirstChild {
      set {
        this.m_oFirstChild = value;
      }
      get {
        return this.m_oFirstChild;
      }
    }
    public Avatar.AvatarTypes AvatarType {
      set {
        this.m_eAvatarTypes = value;
      }
      get {
        return this.m_eAvatarTypes;
      }
    }
    public String WindowTitle {
      set {
        this.m_szWindowTitle = value;
      }
      get {
        return this.m_szWindowTitle;
      }
    }
    public String AvatarTechnology {
      set {
        this.m_szAvatarTechnology = value;
      }
      get {
        return this.m_szAvatarTechnology;
      }
    }
    public String AvatarName {
      set {
        this.m_szAvatarName = value;
      }
      get {
        return this.m_szAvatarName;
      }
    }

    public String AvatarID {
      set {
        this.m_szAvatarID = value;
      }
      get {
        return this.m_szAvatarID;
      }
    }

    public String AvatarVersion {
      set {
        this.m_szAvatarVersion = value;
      }
      get {
        return this.m_szAvatarVersion;
      }
    }
  }
}
