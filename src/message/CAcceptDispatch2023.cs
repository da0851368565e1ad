/*
 * Protobuf-net contract pairing a repeated list of string ghostPetId values at tag 1 with a
 * required int32 taskId at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAcceptDispatch2023")]
  public partial class CAcceptDispatch2023 : global::ProtoBuf.IExtensible
  {
    public CAcceptDispatch2023() {}
    
    /// <summary>
    /// Each string in the list becomes its own tag-1 entry, so order is kept and duplicates are
    /// sent as they are; the list itself is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ghostPetId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ghostPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ghostPetId
    {
      get { return _ghostPetId; }
    }
  
    private int _taskId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
