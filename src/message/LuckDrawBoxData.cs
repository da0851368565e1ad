/*
 * Protobuf-net contract with an optional string between two required ints. The ints are always
 * written; the string is skipped when it equals "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuckDrawBoxData")]
  public partial class LuckDrawBoxData : global::ProtoBuf.IExtensible
  {
    public LuckDrawBoxData() {}
    
    private int _trigger;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"trigger", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int trigger
    {
      get { return _trigger; }
      set { _trigger = value; }
    }
    private string _reward = "";
    /// <summary>
    /// The reward is carried as a string, so any structure inside it is left for the reader to
    /// parse. It is not written when empty and reads as "" when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private int _box;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"box", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int box
    {
      get { return _box; }
      set { _box = value; }
    }
    /// <summary>
    /// Keeps unknown tags for re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
