/*
 * Describes the settings of a box chain: three required integers, a repeated int list named chain,
 * and ten optional strings covering items, display, rewards, texts and the start and end times.
 * Each optional string defaults to empty and is left off the wire when it equals "", so a reader
 * sees "" for any string the sender did not fill. Field numbers run in the alphabetical order of
 * the member names, not in the order of related meaning.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBoxChainMainMsg2031")]
  public partial class SBoxChainMainMsg2031 : global::ProtoBuf.IExtensible
  {
    public SBoxChainMainMsg2031() {}
    
    /// <summary>
    /// An integer rather than a fraction; the scale it is measured on comes from the sender, not
    /// from this class.
    /// </summary>
    private int _additionalProbability;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"additionalProbability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int additionalProbability
    {
      get { return _additionalProbability; }
      set { _additionalProbability = value; }
    }
    /// <summary>
    /// A required int, so it is written even when 0, and readers always get a value.
    /// </summary>
    private int _boxChain;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"boxChain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxChain
    {
      get { return _boxChain; }
      set { _boxChain = value; }
    }
    /// <summary>
    /// Repeated ints are written unpacked, one tag and one varint per element. The list order is
    /// kept on the wire, so any meaning tied to position depends on it. The list is readonly, so
    /// reading appends to it rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _chain = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"chain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> chain
    {
      get { return _chain; }
    }
  
    /// <summary>
    /// Like every string here, it starts as "" rather than null, so readers can use it without a
    /// null check after construction or a read.
    /// </summary>
    private string _consumptionItembase = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"consumptionItembase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string consumptionItembase
    {
      get { return _consumptionItembase; }
      set { _consumptionItembase = value; }
    }
    private string _displayModel = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"displayModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string displayModel
    {
      get { return _displayModel; }
      set { _displayModel = value; }
    }
    /// <summary>
    /// Times travel as strings rather than numbers, so this class does no parsing or checking, and
    /// the format is whatever the sender writes.
    /// </summary>
    private string _endTime = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// highestReward and specialReward are separate fields, 7 and 10, and nothing here links their
    /// contents.
    /// </summary>
    private string _highestReward = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"highestReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string highestReward
    {
      get { return _highestReward; }
      set { _highestReward = value; }
    }
    /// <summary>
    /// showPrize, showSpecialPrize and specialShowPrize are three distinct fields, 8, 9 and 13,
    /// with similar names. Keep their numbers apart when editing, or old and new data will mix up.
    /// </summary>
    private string _showPrize = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"showPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string showPrize
    {
      get { return _showPrize; }
      set { _showPrize = value; }
    }
    private string _showSpecialPrize = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"showSpecialPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string showSpecialPrize
    {
      get { return _showSpecialPrize; }
      set { _showSpecialPrize = value; }
    }
    private string _specialReward = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"specialReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string specialReward
    {
      get { return _specialReward; }
      set { _specialReward = value; }
    }
    /// <summary>
    /// Unlike the reward strings next to it, this field is required, so 0 is written explicitly.
    /// </summary>
    private int _specialRewardProbability;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"specialRewardProbability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int specialRewardProbability
    {
      get { return _specialRewardProbability; }
      set { _specialRewardProbability = value; }
    }
    private string _specialRewardTxt = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"specialRewardTxt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string specialRewardTxt
    {
      get { return _specialRewardTxt; }
      set { _specialRewardTxt = value; }
    }
    private string _specialShowPrize = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"specialShowPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string specialShowPrize
    {
      get { return _specialShowPrize; }
      set { _specialShowPrize = value; }
    }
    /// <summary>
    /// Takes field 14 even though it pairs with endTime at field 6, because the numbers follow
    /// alphabetical order. A new member must take 15 or above rather than slot in between.
    /// </summary>
    private string _startTime = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Keeps unrecognised fields from a sender with a larger contract, so they are not lost when
    /// the message is written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
