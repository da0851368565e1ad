/*
 * Reports one outcome. It holds a required bool result and three optional ints in nullable fields
 * (isGetReward, IndexNo, winning). It also holds a repeated list of openBoxItem under tag 4. The
 * optional ints read as 0 when absent and are not written when they are 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExpeditionQuickResultMsg2809")]
  public class SExpeditionQuickResultMsg2809 : global::ProtoBuf.IExtensible
  {
    private bool _result;
    /// <summary>
    /// The nullable backing fields let an instance start unset. Once a value is assigned through a
    /// setter the field is non-null, but the getters cannot report that difference to callers.
    /// </summary>
    private int? _isGetReward = default(int?);
    private int? _IndexNo = default(int?);
    private int? _winning = default(int?);
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isGetReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isGetReward
    {
      get { return _isGetReward ?? default(int); }
      set { _isGetReward = value; }
    }
    /// <summary>
    /// protobuf-net matches this member by tag 3. Renaming the property leaves the encoding
    /// unchanged, but changing the number breaks readers that use tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int IndexNo
    {
      get { return _IndexNo ?? default(int); }
      set { _IndexNo = value; }
    }
    /// <summary>
    /// dropItems travels between tags 3 and 5, while its list field is declared further down. It
    /// has no setter and is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> dropItems
    {
      get { return _dropItems; }
    }
  
    /// <summary>
    /// winning is an int with no bool conversion, and any non-zero value is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"winning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int winning
    {
      get { return _winning ?? default(int); }
      set { _winning = value; }
    }
    private readonly global::System.Collections.Generic.List<openBoxItem> _dropItems = new global::System.Collections.Generic.List<openBoxItem>();
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
