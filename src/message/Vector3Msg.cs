/*
 * Carries a 3D point as three required ints, unlike Vector2Msg, which uses floats. Fractional
 * positions cannot be expressed here.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vector3Msg")]
  public partial class Vector3Msg : global::ProtoBuf.IExtensible
  {
    public Vector3Msg() {}
    
    /// <summary>
    /// TwosComplement writes each coordinate as a varint. Small non-negative values such as 12 take
    /// one byte, but any negative coordinate takes ten.
    /// </summary>
    private int _x;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    /// <summary>
    /// The y coordinate is required, so 0 is written rather than omitted.
    /// </summary>
    private int _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    private int _z;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int z
    {
      get { return _z; }
      set { _z = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
