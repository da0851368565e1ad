/*
 * Holds six members: an optional string antiqueId under tag 1, the required ints buyNums,
 * haveGold, havesilary and npcSpriteId under tags 2 to 5, and a required bool result under tag 6.
 * Only antiqueId can be left out of the output; the other five are always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSellNpcAntiqueResult574")]
  public partial class SSellNpcAntiqueResult574 : global::ProtoBuf.IExtensible
  {
    public SSellNpcAntiqueResult574() {}
    
    /// <summary>
    /// Starts as the empty string, and because the member is optional and DefaultValue matches that
    /// start value, the serializer writes it only when it holds other text. A reader therefore gets
    /// an empty string whether the field was empty or absent.
    /// </summary>
    private string _antiqueId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    /// <summary>
    /// The required varints start here; a buyNums of 3 writes 10 03.
    /// </summary>
    private int _buyNums;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buyNums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyNums
    {
      get { return _buyNums; }
      set { _buyNums = value; }
    }
    private int _haveGold;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"haveGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int haveGold
    {
      get { return _haveGold; }
      set { _haveGold = value; }
    }
    private int _havesilary;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"havesilary", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int havesilary
    {
      get { return _havesilary; }
      set { _havesilary = value; }
    }
    private int _npcSpriteId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"npcSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcSpriteId
    {
      get { return _npcSpriteId; }
      set { _npcSpriteId = value; }
    }
    /// <summary>
    /// Key 0x30, written as 30 00 when false.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
