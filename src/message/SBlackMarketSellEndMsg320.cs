/*
 * A protobuf-net message whose only field is a required string id.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketSellEndMsg320")]
  public partial class SBlackMarketSellEndMsg320 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketSellEndMsg320() {}
    
    /// <summary>
    /// This field starts as null because it has no initializer, unlike the optional strings in
    /// other contracts here.
    /// </summary>
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// A lazily created store for fields this contract does not recognise.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
