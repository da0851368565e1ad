/*
 * Wraps one repeated FriendData list, roleData, under tag 1; the list is created with the object
 * and filled in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRueryFirendListMsg283")]
  public partial class SRueryFirendListMsg283 : global::ProtoBuf.IExtensible
  {
    public SRueryFirendListMsg283() {}
    
    /// <summary>
    /// Each FriendData is a length-delimited entry keyed 0x0A, and reading keeps the wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _roleData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> roleData
    {
      get { return _roleData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
