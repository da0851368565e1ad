/*
 * Defines a protobuf-net contract with a required int dartCarModelId under tag 1 and two repeated
 * lists: AtInstanceDropItems under tag 2 and GraberInfo under tag 3. The lists are readonly and
 * have no setters, so decoding fills these same instances, and either list may come back empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDartCarBeGarbMsg1028")]
  public partial class SDartCarBeGarbMsg1028 : global::ProtoBuf.IExtensible
  {
    public SDartCarBeGarbMsg1028() {}
    
    private int _dartCarModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dartCarModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dartCarModelId
    {
      get { return _dartCarModelId; }
      set { _dartCarModelId = value; }
    }
    /// <summary>
    /// Each entry is a length-delimited record with key 0x12; an empty list writes nothing for tag
    /// 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _dartRewardInfo = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(2, Name=@"dartRewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> dartRewardInfo
    {
      get { return _dartRewardInfo; }
    }
  
    private readonly global::System.Collections.Generic.List<GraberInfo> _graberInfo = new global::System.Collections.Generic.List<GraberInfo>();
    /// <summary>
    /// Records use key 0x1A, so a reader tells them apart from tag 2 entries even when the two
    /// lists are interleaved on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"graberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GraberInfo> graberInfo
    {
      get { return _graberInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
