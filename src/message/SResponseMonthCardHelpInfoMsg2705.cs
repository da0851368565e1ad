/*
 * Carries one optional MonthCardHelpInfo as field 1. When it is null nothing is written, and after
 * decoding it stays null if the field was absent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMonthCardHelpInfoMsg2705")]
  public partial class SResponseMonthCardHelpInfoMsg2705 : global::ProtoBuf.IExtensible
  {
    public SResponseMonthCardHelpInfoMsg2705() {}
    
    /// <summary>
    /// Starts as null, so readers must check it before use; a decoded field-1 record fills it.
    /// </summary>
    private MonthCardHelpInfo _helpInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"helpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MonthCardHelpInfo helpInfo
    {
      get { return _helpInfo; }
      set { _helpInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
