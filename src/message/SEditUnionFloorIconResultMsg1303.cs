/*
 * Pairs a required bool result (tag 1, written as varint 0 or 1) with an optional nested
 * message.UnionHeadInfo headInfo (tag 2). Unknown tags are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEditUnionFloorIconResultMsg1303")]
  public partial class SEditUnionFloorIconResultMsg1303 : global::ProtoBuf.IExtensible {
    public SEditUnionFloorIconResultMsg1303() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// headInfo defaults to null and is left off the wire while null, so a reader gets null
    /// whenever the sender did not set it. Nothing in this type ties its presence to result.
    /// </summary>
    private message.UnionHeadInfo _headInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.UnionHeadInfo headInfo {
      get { return _headInfo; }
      set { _headInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
