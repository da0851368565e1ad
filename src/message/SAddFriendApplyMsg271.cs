/*
 * Wraps a single optional FriendData under tag 1; if applyData is null the serialized message is
 * empty, and it reads back with applyData still null, so receivers must check it before use.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddFriendApplyMsg271")]
  public partial class SAddFriendApplyMsg271 : global::ProtoBuf.IExtensible
  {
    public SAddFriendApplyMsg271() {}
    
    private FriendData _applyData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"applyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FriendData applyData
    {
      get { return _applyData; }
      set { _applyData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
