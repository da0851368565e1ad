/*
 * Carries four required protobuf-net fields at tags 1 to 4: two bools, haveTarget and result, and
 * two ints, lastNum and targetDir.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDigTreasureResultMsg709")]
  public partial class SDigTreasureResultMsg709 : global::ProtoBuf.IExtensible
  {
    public SDigTreasureResultMsg709() {}
    
    /// <summary>
    /// Required bools are written even when false, so a reader sees an explicit 0 rather than an
    /// absent field.
    /// </summary>
    private bool _haveTarget;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"haveTarget", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool haveTarget
    {
      get { return _haveTarget; }
      set { _haveTarget = value; }
    }
    private int _lastNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastNum
    {
      get { return _lastNum; }
      set { _lastNum = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// targetDir at tag 4 has key byte 32. A value of 3 encodes as 32, 3, while -1 expands to a
    /// ten-byte varint.
    /// </summary>
    private int _targetDir;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"targetDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetDir
    {
      get { return _targetDir; }
      set { _targetDir = value; }
    }
    /// <summary>
    /// Keeps tags this class does not declare, so they are written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
