/*
 * Combines a required boolean exist, an optional nested PhoneSellGameData message and a required
 * integer topicIndex as protobuf fields 1 to 3. Only gameData can be absent from the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenPhoneSellMsg1685")]
  public partial class SOpenPhoneSellMsg1685 : global::ProtoBuf.IExtensible
  {
    public SOpenPhoneSellMsg1685() {}
    
    private bool _exist;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exist
    {
      get { return _exist; }
      set { _exist = value; }
    }
    /// <summary>
    /// Optional and null by default. protobuf-net writes nothing for a null value and leaves it
    /// null on decode when field 2 is absent, so check gameData for null before use; nothing in
    /// this class ties it to the value of exist.
    /// </summary>
    private PhoneSellGameData _gameData = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gameData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PhoneSellGameData gameData
    {
      get { return _gameData; }
      set { _gameData = value; }
    }
    private int _topicIndex;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"topicIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int topicIndex
    {
      get { return _topicIndex; }
      set { _topicIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
