/*
 * A protobuf-net contract pairing a required cargoIndex integer (field 1) with an optional
 * helpName string (field 2).
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSomeHelpAdvenTureOrder1021")]
  public partial class SSomeHelpAdvenTureOrder1021 : global::ProtoBuf.IExtensible
  {
    public SSomeHelpAdvenTureOrder1021() {}
    
    /// <summary>
    /// Required, so it is written even when 0; a varint, so negative values take ten bytes.
    /// </summary>
    private int _cargoIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cargoIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cargoIndex
    {
      get { return _cargoIndex; }
      set { _cargoIndex = value; }
    }
    /// <summary>
    /// Starts empty with a matching DefaultValue, so an empty or null helpName is left off the wire
    /// and reads back empty.
    /// </summary>
    private string _helpName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"helpName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string helpName
    {
      get { return _helpName; }
      set { _helpName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
