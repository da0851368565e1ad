/*
 * Holds a required boolean isSuccess, a required float progressNum and a repeated openBoxItem list
 * rewardList as protobuf fields 1 to 3. The two scalars are always written, and the list is
 * allocated once and filled in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPersonalDungeonEndInfoMsg20029")]
  public partial class SPersonalDungeonEndInfoMsg20029 : global::ProtoBuf.IExtensible
  {
    public SPersonalDungeonEndInfoMsg20029() {}
    
    private bool _isSuccess;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSuccess
    {
      get { return _isSuccess; }
      set { _isSuccess = value; }
    }
    private float _progressNum;
    /// <summary>
    /// FixedSize encodes the float as a 4-byte IEEE 754 value, the standard protobuf float
    /// encoding, so progress keeps single precision and no varint is used.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    private readonly global::System.Collections.Generic.List<openBoxItem> _rewardList = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> rewardList
    {
      get { return _rewardList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
