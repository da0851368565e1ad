/*
 * Message carrying a list of Treasure sub-messages under tag 1, with nothing else besides the
 * unknown-field store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STreasureListMsg1700")]
  public partial class STreasureListMsg1700 : global::ProtoBuf.IExtensible
  {
    public STreasureListMsg1700() {}
    
    /// <summary>
    /// No setter: protobuf-net adds decoded items to this existing list, and an empty list produces
    /// no bytes for tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Treasure> _treasures = new global::System.Collections.Generic.List<Treasure>();
    [global::ProtoBuf.ProtoMember(1, Name=@"treasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Treasure> treasures
    {
      get { return _treasures; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
