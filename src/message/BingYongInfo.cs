/*
 * Protobuf-net contract combining a repeated list of int equipIds at tag 1 with two required int32
 * fields, id at tag 2 and levelId at tag 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BingYongInfo")]
  public partial class BingYongInfo : global::ProtoBuf.IExtensible
  {
    public BingYongInfo() {}
    
    /// <summary>
    /// Getter-only and initialized here, so callers fill it with Add rather than assigning; each id
    /// is written as its own tag-1 entry because IsPacked is not set.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _equipIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"equipIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> equipIds
    {
      get { return _equipIds; }
    }
  
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _levelId;
    /// <summary>
    /// levelId is written even when 0 because IsRequired is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelId
    {
      get { return _levelId; }
      set { _levelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
