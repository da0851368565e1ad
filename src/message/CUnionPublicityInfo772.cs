/*
 * Holds two optional strings, checkContent as field 1 and pcontent as field 2, each written as
 * length-delimited UTF-8.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionPublicityInfo772")]
  public partial class CUnionPublicityInfo772 : global::ProtoBuf.IExtensible
  {
    public CUnionPublicityInfo772() {}
    
    /// <summary>
    /// Both strings start empty and DefaultValue("") names that as the default, so an empty value
    /// is left out when writing and reads back as empty.
    /// </summary>
    private string _checkContent = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"checkContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string checkContent
    {
      get { return _checkContent; }
      set { _checkContent = value; }
    }
    /// <summary>
    /// pcontent = "ab" with checkContent empty serializes as just 0x12 0x02 0x61 0x62.
    /// </summary>
    private string _pcontent = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pcontent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pcontent
    {
      get { return _pcontent; }
      set { _pcontent = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
