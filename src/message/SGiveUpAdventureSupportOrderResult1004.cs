/*
 * Carries two required integers for protobuf-net, resultCode at tag 1 and time at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGiveUpAdventureSupportOrderResult1004")]
  public partial class SGiveUpAdventureSupportOrderResult1004 : global::ProtoBuf.IExtensible
  {
    public SGiveUpAdventureSupportOrderResult1004() {}
    
    /// <summary>
    /// Always written, including 0; TwosComplement gives negative codes a ten-byte varint.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    /// <summary>
    /// An int, so the wire value is limited to the 32-bit signed range.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Keeps unknown fields for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
