/*
 * Carries a repeated list of the MonthCardHelpInfo type that SResponseMonthCardHelpInfoMsg2705
 * holds singly. Here field 1 is repeated, so any number of entries may arrive.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMonthCardHelpListMsg2703")]
  public partial class SResponseMonthCardHelpListMsg2703 : global::ProtoBuf.IExtensible
  {
    public SResponseMonthCardHelpListMsg2703() {}
    
    /// <summary>
    /// Created empty with the object, so unlike in the single-entry reply, an absent field means an
    /// empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MonthCardHelpInfo> _helpInfos = new global::System.Collections.Generic.List<MonthCardHelpInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"helpInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MonthCardHelpInfo> helpInfos
    {
      get { return _helpInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
