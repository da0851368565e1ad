namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateDungeonFoundInfoMsg1391")]
  public partial class BUpdateDungeonFoundInfoMsg1391 : global::ProtoBuf.IExtensible
  {
    public BUpdateDungeonFoundInfoMsg1391() {}
    
    private int _GUID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GUID
    {
      get { return _GUID; }
      set { _GUID = value; }
    }
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _dungeonFoundInfo = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"dungeonFoundInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> dungeonFoundInfo
    {
      get { return _dungeonFoundInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
