namespace ZenviVioAccessBridge {
  public struct AvatarCmdSaveInfo {
    public string avatarId;
    public string objectId;
    public string updateId;
    public string windowTitleId;
  };
}
