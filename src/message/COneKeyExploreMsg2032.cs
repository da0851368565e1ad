/*
 * A protobuf-net contract with three required ints, itemId, type and wordId, as fields 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COneKeyExploreMsg2032")]
  public partial class COneKeyExploreMsg2032 : global::ProtoBuf.IExtensible
  {
    public COneKeyExploreMsg2032() {}
    
    /// <summary>
    /// All three fields are required, so each is written even when it is 0. The class defines no
    /// ranges for them.
    /// </summary>
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// No set of type values is declared here. The field carries whatever int the caller assigns.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _wordId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"wordId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wordId
    {
      get { return _wordId; }
      set { _wordId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
