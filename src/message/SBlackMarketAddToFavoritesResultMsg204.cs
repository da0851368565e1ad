/*
 * Carries one optional string for protobuf-net under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketAddToFavoritesResultMsg204")]
  public partial class SBlackMarketAddToFavoritesResultMsg204 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketAddToFavoritesResultMsg204() {}
    
    /// <summary>
    /// The initializer and DefaultValue agree, so protobuf-net omits the field when it equals that
    /// default, and a missing tag leaves the initialized value. Assigning null also writes nothing.
    /// </summary>
    private string _id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
