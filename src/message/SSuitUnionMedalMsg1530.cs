/*
 * Has the same three required integers, id, pos and rst, under the same tags 1 to 3 as
 * SSuitMedalMsg1326. It is declared under its own contract name, so the serializer treats it as a
 * separate type even though a payload for either would decode the same way.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSuitUnionMedalMsg1530")]
  public partial class SSuitUnionMedalMsg1530 : global::ProtoBuf.IExtensible
  {
    public SSuitUnionMedalMsg1530() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _pos;
    /// <summary>
    /// pos is required like the other two fields, so a value of 0 is still sent rather than
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _rst;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags read from the wire are kept here and written back out when the message is sent
    /// again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
