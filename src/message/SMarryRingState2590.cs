/*
 * Defines a protobuf-net message with two required ints, excBefore and excLast, and a required
 * bool, exchangeState, numbered 1 to 3. All three are always written, so even a 0 or false state
 * is transmitted explicitly.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarryRingState2590")]
  public partial class SMarryRingState2590 : global::ProtoBuf.IExtensible
  {
    public SMarryRingState2590() {}
    
    private int _excBefore;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"excBefore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int excBefore
    {
      get { return _excBefore; }
      set { _excBefore = value; }
    }
    private int _excLast;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"excLast", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int excLast
    {
      get { return _excLast; }
      set { _excLast = value; }
    }
    /// <summary>
    /// Encoded as varint 0 or 1, which takes one byte either way.
    /// </summary>
    private bool _exchangeState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exchangeState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exchangeState
    {
      get { return _exchangeState; }
      set { _exchangeState = value; }
    }
    /// <summary>
    /// Unknown tags read into this object are kept and written back out on the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
