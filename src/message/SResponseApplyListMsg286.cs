/*
 * Carries a list of FriendData entries as repeated field 1, and keeps any unrecognised fields in
 * the extension store so they are written again on re-serialisation.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseApplyListMsg286")]
  public partial class SResponseApplyListMsg286 : global::ProtoBuf.IExtensible
  {
    public SResponseApplyListMsg286() {}
    
    /// <summary>
    /// Initialised at construction, so the getter never returns null, even when the decoded message
    /// held no field-1 records.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _applyData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"applyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> applyData
    {
      get { return _applyData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
