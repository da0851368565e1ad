/*
 * A protobuf-net contract whose only content is a required bool, agree, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMemberAgreeExploreResultMsg76")]
  public partial class CMemberAgreeExploreResultMsg76 : global::ProtoBuf.IExtensible
  {
    public CMemberAgreeExploreResultMsg76() {}
    
    /// <summary>
    /// The field is required, so false is written as well as true. Each value is a one-byte varint
    /// after the tag.
    /// </summary>
    private bool _agree;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool agree
    {
      get { return _agree; }
      set { _agree = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
