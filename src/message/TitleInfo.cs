/*
 * Describes one title with four required ints at tags 1 to 4 and a repeated list of strings at tag
 * 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TitleInfo")]
  public partial class TitleInfo : global::ProtoBuf.IExtensible
  {
    public TitleInfo() {}
    
    private int _lv;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    /// <summary>
    /// Required, so 0 is written like any other value and cannot be told apart from an unset one
    /// after a round trip.
    /// </summary>
    private int _overTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int overTime
    {
      get { return _overTime; }
      set { _overTime = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private int _titleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    /// <summary>
    /// Read-only and never null. Merging bytes into an existing TitleInfo appends to the strings it
    /// already holds rather than replacing them, so reusing an instance needs a Clear first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _titleNmae = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(5, Name=@"titleNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> titleNmae
    {
      get { return _titleNmae; }
    }
  
    /// <summary>
    /// protobuf-net lazily keeps fields with undeclared tags here; with createIfMissing false the
    /// call returns null until one has been read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
