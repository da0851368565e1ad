/*
 * Carries a repeated list of InvadeRankInfo entries, each written as its own length-delimited
 * field 1 record; an empty list writes nothing at all.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateDungeonFoundInfoMsg1391")]
  public partial class BUpdateDungeonFoundInfoMsg1391 : global::ProtoBuf.IExtensible
  {
    public BUpdateDungeonFoundInfoMsg1391() {}
    
    /// <summary>
    /// Readonly and never null: protobuf-net adds decoded items to this existing list, so
    /// deserializing into an instance that already has entries appends to them rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _dungeonFoundInfo = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dungeonFoundInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> dungeonFoundInfo
    {
      get { return _dungeonFoundInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
