/*
 * Protobuf-net contract for one draw setup: a repeated list of LuckDrawBoxData, twelve optional
 * strings and three required numbers at tags 5, 12 and 16. Protobuf-net builds it with the
 * parameterless constructor, appends each tag-1 record to boxList and assigns the other fields
 * through their setters. Optional strings equal to "" are not written, and absent ones stay "".
 * Tags not declared here go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuckDrawGameData")]
  public partial class LuckDrawGameData : global::ProtoBuf.IExtensible
  {
    public LuckDrawGameData() {}
    
    /// <summary>
    /// The list is created once and exposed without a setter, so it is never null. Each tag-1
    /// record becomes one LuckDrawBoxData appended in wire order; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LuckDrawBoxData> _boxList = new global::System.Collections.Generic.List<LuckDrawBoxData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"boxList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LuckDrawBoxData> boxList
    {
      get { return _boxList; }
    }
  
    /// <summary>
    /// Starts as "", and DefaultValue("") makes protobuf-net skip it when empty. For example,
    /// setting wingShow to null also writes no tag 2, and the reader then gets "" back.
    /// </summary>
    private string _wingShow = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wingShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string wingShow
    {
      get { return _wingShow; }
      set { _wingShow = value; }
    }
    private string _weaponShow = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"weaponShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string weaponShow
    {
      get { return _weaponShow; }
      set { _weaponShow = value; }
    }
    /// <summary>
    /// Prices here are strings, so the class does no arithmetic. Any numeric use needs parsing by
    /// the reader, and an absent price reads as "".
    /// </summary>
    private string _unitPrice = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unitPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unitPrice
    {
      get { return _unitPrice; }
      set { _unitPrice = value; }
    }
    private int _type;
    /// <summary>
    /// The first of three required members scattered among the optional strings; it is written even
    /// when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The same optional-string rule holds: an empty value is omitted, and absent reads back as "".
    /// </summary>
    private string _specialShowPrice = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"specialShowPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string specialShowPrice
    {
      get { return _specialShowPrice; }
      set { _specialShowPrice = value; }
    }
    private string _showPrize = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"showPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string showPrize
    {
      get { return _showPrize; }
      set { _showPrize = value; }
    }
    private string _rankingReward = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rankingReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rankingReward
    {
      get { return _rankingReward; }
      set { _rankingReward = value; }
    }
    private string _petShow = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"petShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petShow
    {
      get { return _petShow; }
      set { _petShow = value; }
    }
    private string _mountShow = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mountShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mountShow
    {
      get { return _mountShow; }
      set { _mountShow = value; }
    }
    private string _luckySpecialEffects = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"luckySpecialEffects", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string luckySpecialEffects
    {
      get { return _luckySpecialEffects; }
      set { _luckySpecialEffects = value; }
    }
    private int _lotNumber;
    /// <summary>
    /// Required, so it is written even when 0. It is a plain int with no range check.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"lotNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lotNumber
    {
      get { return _lotNumber; }
      set { _lotNumber = value; }
    }
    private string _headerImage = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"headerImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string headerImage
    {
      get { return _headerImage; }
      set { _headerImage = value; }
    }
    /// <summary>
    /// Another price kept as a string. It is omitted when empty, so "" and absent look the same to
    /// the reader.
    /// </summary>
    private string _fivePrice = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"fivePrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fivePrice
    {
      get { return _fivePrice; }
      set { _fivePrice = value; }
    }
    private string _fashionShow = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"fashionShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fashionShow
    {
      get { return _fashionShow; }
      set { _fashionShow = value; }
    }
    /// <summary>
    /// A required long, written even when 0. As a TwosComplement varint, a negative value would
    /// take ten bytes.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Holds tags this contract does not declare, so fields added by a peer survive deserialize and
    /// re-serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns the stored extension holder; when none exists, it creates one only if
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
