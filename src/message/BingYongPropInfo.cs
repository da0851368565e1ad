/*
 * Protobuf-net contract pairing a required int32 id at tag 1 with a repeated list of PropPairMsg
 * sub-messages at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BingYongPropInfo")]
  public partial class BingYongPropInfo : global::ProtoBuf.IExtensible
  {
    public BingYongPropInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Each PropPairMsg is written as a separate length-delimited entry under tag 2; the list is
    /// never null, and deserialization adds to whatever it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _propValue = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(2, Name=@"propValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> propValue
    {
      get { return _propValue; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
