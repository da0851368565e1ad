/*
 * Carries a required int and three repeated lists for protobuf-net: two of nested messages and one
 * of ints. The lists are getter-only and never null, so readers and callers fill them in place;
 * nothing in the class ties entries of one list to another, so any pairing by index is the
 * caller's to keep.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspCanContactList1612")]
  public partial class SRspCanContactList1612 : global::ProtoBuf.IExtensible
  {
    public SRspCanContactList1612() {}
    
    private int _beSecretLoveNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beSecretLoveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beSecretLoveNum
    {
      get { return _beSecretLoveNum; }
      set { _beSecretLoveNum = value; }
    }
    private readonly global::System.Collections.Generic.List<SimpleFriendData> _friendData = new global::System.Collections.Generic.List<SimpleFriendData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"friendData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SimpleFriendData> friendData
    {
      get { return _friendData; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _onlineList = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Not packed: each int gets its own tag byte 24, so ten ids cost at least twenty bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"onlineList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> onlineList
    {
      get { return _onlineList; }
    }
  
    private readonly global::System.Collections.Generic.List<SecretLove> _secretLove = new global::System.Collections.Generic.List<SecretLove>();
    /// <summary>
    /// Each SecretLove entry is written as a nested message under tag byte 34.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"secretLove", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SecretLove> secretLove
    {
      get { return _secretLove; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
