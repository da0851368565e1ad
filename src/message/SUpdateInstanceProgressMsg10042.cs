/*
 * Declares a protobuf-net contract with two required ints, lastTime under tag 1 and mirrorId under
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateInstanceProgressMsg10042")]
  public partial class SUpdateInstanceProgressMsg10042 : global::ProtoBuf.IExtensible
  {
    public SUpdateInstanceProgressMsg10042() {}
    
    /// <summary>
    /// lastTime is a 32-bit int, so it holds at most 2,147,483,647; both fields are written even at
    /// zero because they are required.
    /// </summary>
    private int _lastTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private int _mirrorId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mirrorId
    {
      get { return _mirrorId; }
      set { _mirrorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
