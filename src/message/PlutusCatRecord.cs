/*
 * Carries itemId and itemNum as ints, numRatio as a float and roleName as a string under tags 1 to
 * 4 in a protobuf-net message. The three numeric fields are required and always written, and the
 * name is left out when it equals "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlutusCatRecord")]
  public partial class PlutusCatRecord : global::ProtoBuf.IExtensible
  {
    public PlutusCatRecord() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _itemNum;
    /// <summary>
    /// Encoded as an int varint at tag 2; the member with the same name in PlutusCatIndexInfo is a
    /// float at tag 3, so the two are not interchangeable on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    private float _numRatio;
    /// <summary>
    /// Encoded as four fixed bytes after the key 0x1D; no range is enforced on the ratio.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"numRatio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float numRatio
    {
      get { return _numRatio; }
      set { _numRatio = value; }
    }
    private string _roleName = "";
    /// <summary>
    /// The empty string is the default and is not written, so an empty name costs no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
