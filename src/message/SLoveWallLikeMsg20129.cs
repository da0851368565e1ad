/*
 * Defines a protobuf-net message with one optional string field, uuid, plus storage for unknown
 * fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLoveWallLikeMsg20129")]
  public partial class SLoveWallLikeMsg20129 : global::ProtoBuf.IExtensible
  {
    public SLoveWallLikeMsg20129() {}
    
    /// <summary>
    /// Starts as "" to match DefaultValue, so an empty uuid is not written and an absent field
    /// reads back as "" instead of null.
    /// </summary>
    private string _uuid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string uuid
    {
      get { return _uuid; }
      set { _uuid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
