/*
 * Reports a bool result and an int residuePoint alongside two repeated lists, PropPairMsg and
 * PropPainFloatMsg, under tags 1 to 4. Both lists are created with the object and exposed without
 * setters, so decoding appends to them and senders fill them in place. The two scalars are
 * required and always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddPeakPointResultMsg1506")]
  public partial class SAddPeakPointResultMsg1506 : global::ProtoBuf.IExtensible
  {
    public SAddPeakPointResultMsg1506() {}
    
    /// <summary>
    /// An empty list emits no tag-1 entries, and the receiver then sees an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _peakPoint = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"peakPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> peakPoint
    {
      get { return _peakPoint; }
    }
  
    private int _residuePoint;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"residuePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int residuePoint
    {
      get { return _residuePoint; }
      set { _residuePoint = value; }
    }
    /// <summary>
    /// Tag 3 sits between the two lists; tag numbers, not member order, fix each member's wire
    /// identity.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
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
