/*
 * Holds two optional nested messages, LuckDrawGameData under tag 1 and LuckDrawInfo under tag 2,
 * both null by default. A null member is left out when writing, so readers must check each one for
 * null after deserializing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspLuckDrawInitMsg1544")]
  public partial class SRspLuckDrawInitMsg1544 : global::ProtoBuf.IExtensible
  {
    public SRspLuckDrawInitMsg1544() {}
    
    /// <summary>
    /// When set, this is written as a length-delimited submessage with key byte 0x0A.
    /// </summary>
    private LuckDrawGameData _luckDrawData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"luckDrawData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LuckDrawGameData luckDrawData
    {
      get { return _luckDrawData; }
      set { _luckDrawData = value; }
    }
    /// <summary>
    /// Uses key byte 0x12 when present, and stays null if tag 2 is absent from the input.
    /// </summary>
    private LuckDrawInfo _luckDrawInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"luckDrawInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LuckDrawInfo luckDrawInfo
    {
      get { return _luckDrawInfo; }
      set { _luckDrawInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
