/*
 * Declares a protobuf-net contract with two required integers, indexId in field 1 and itemId in
 * field 2, both as varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUsePuzzleDebrisMsg20003")]
  public partial class CUsePuzzleDebrisMsg20003 : global::ProtoBuf.IExtensible
  {
    public CUsePuzzleDebrisMsg20003() {}
    
    private int _indexId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"indexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexId
    {
      get { return _indexId; }
      set { _indexId = value; }
    }
    /// <summary>
    /// Field numbers, not property order, fix the wire layout: renumbering itemId from 2 would
    /// break decoding by any peer still using the old number.
    /// </summary>
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
