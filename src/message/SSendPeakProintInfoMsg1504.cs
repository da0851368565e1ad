/*
 * Combines a required int isReseted at tag 1, an optional nested SAddPeakPointResultMsg1506 at tag
 * 2, a required int residuePoint at tag 3 and a repeated PropPainFloatMsg list at tag 4. Because
 * it embeds another message type, any change to the SAddPeakPointResultMsg1506 contract also
 * changes what this message carries.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendPeakProintInfoMsg1504")]
  public partial class SSendPeakProintInfoMsg1504 : global::ProtoBuf.IExtensible
  {
    public SSendPeakProintInfoMsg1504() {}
    
    /// <summary>
    /// Typed int rather than bool, so whatever integer the sender sets is kept as is.
    /// </summary>
    private int _isReseted;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isReseted", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isReseted
    {
      get { return _isReseted; }
      set { _isReseted = value; }
    }
    /// <summary>
    /// Null until set or decoded; protobuf-net writes nothing at tag 2 while it is null.
    /// </summary>
    private SAddPeakPointResultMsg1506 _peakPoint = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"peakPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SAddPeakPointResultMsg1506 peakPoint
    {
      get { return _peakPoint; }
      set { _peakPoint = value; }
    }
    private int _residuePoint;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"residuePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int residuePoint
    {
      get { return _residuePoint; }
      set { _residuePoint = value; }
    }
    private readonly global::System.Collections.Generic.List<PropPainFloatMsg> _secPropInfo = new global::System.Collections.Generic.List<PropPainFloatMsg>();
    [global::ProtoBuf.ProtoMember(4, Name=@"secPropInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPainFloatMsg> secPropInfo
    {
      get { return _secPropInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
