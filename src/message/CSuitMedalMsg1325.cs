/*
 * Protobuf-net contract with four required ints: id at tag 1, pos at tag 2, replaceMedal at tag 3
 * and type at tag 4. Each is written even when it is zero, so a default instance still sends four
 * zero-valued fields, eight bytes in all.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSuitMedalMsg1325")]
  public partial class CSuitMedalMsg1325 : global::ProtoBuf.IExtensible
  {
    public CSuitMedalMsg1325() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _replaceMedal;
    /// <summary>
    /// replaceMedal is an int like the rest. With a value of 0 it is sent as tag 3 followed by one
    /// zero byte rather than being left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"replaceMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int replaceMedal
    {
      get { return _replaceMedal; }
      set { _replaceMedal = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
