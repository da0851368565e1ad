/*
 * Carries a page of GoodsParameterMsg under the name parameter, framed by required currPage and
 * totalPage fields, numbered 1 to 3. Its wire layout matches the exchange-goods page message field
 * for field, so the same bytes would decode as either type, and the receiver must know which one
 * to expect.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPullUnionTreasury1930")]
  public partial class SPullUnionTreasury1930 : global::ProtoBuf.IExtensible
  {
    public SPullUnionTreasury1930() {}
    
    /// <summary>
    /// Required, so it is written even at 0. Nothing here ties it to totalPage.
    /// </summary>
    private int _currPage;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPage
    {
      get { return _currPage; }
      set { _currPage = value; }
    }
    /// <summary>
    /// Never null and changed only by adding to it. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoodsParameterMsg> _parameter = new global::System.Collections.Generic.List<GoodsParameterMsg>();
    [global::ProtoBuf.ProtoMember(2, Name=@"parameter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoodsParameterMsg> parameter
    {
      get { return _parameter; }
    }
  
    private int _totalPage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
