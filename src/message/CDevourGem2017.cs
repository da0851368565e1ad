/*
 * Pairs a repeated list of key/value entries with a required position integer in one protobuf-net
 * message. The list is exposed without a setter and is filled in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDevourGem2017")]
  public partial class CDevourGem2017 : global::ProtoBuf.IExtensible
  {
    public CDevourGem2017() {}
    
    /// <summary>
    /// This list is never null. Each IntIntKeyVal becomes a separate tag 1 submessage, so three
    /// entries produce three length-prefixed records and zero entries produce none.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _items = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> items
    {
      get { return _items; }
    }
  
    private int _posId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
