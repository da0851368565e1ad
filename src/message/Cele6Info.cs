/*
 * Describes a protobuf-net message with a repeated list of CeleRankRoleInfo entries, three
 * optional strings and one optional nested CeleRankRoleInfo. The list and the nested object share
 * one entry type. A change to CeleRankRoleInfo's fields therefore alters both the list elements
 * and the single entry on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele6Info")]
  public partial class Cele6Info : global::ProtoBuf.IExtensible
  {
    public Cele6Info() {}
    
    /// <summary>
    /// Filled in place on deserialization, with entries appended in wire order. Merging into an
    /// instance that already has entries adds to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CeleRankRoleInfo> _roleRankInfo = new global::System.Collections.Generic.List<CeleRankRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeleRankRoleInfo> roleRankInfo
    {
      get { return _roleRankInfo; }
    }
  
    private string _rewardRankInfo = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rewardRankInfo
    {
      get { return _rewardRankInfo; }
      set { _rewardRankInfo = value; }
    }
    private string _rewardCont = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewardCont", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rewardCont
    {
      get { return _rewardCont; }
      set { _rewardCont = value; }
    }
    /// <summary>
    /// Starts as null and stays null when the input has no field 4. A null value is left out on
    /// write, so callers must null-check before reading its members.
    /// </summary>
    private CeleRankRoleInfo _ownerRankInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ownerRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CeleRankRoleInfo ownerRankInfo
    {
      get { return _ownerRankInfo; }
      set { _ownerRankInfo = value; }
    }
    /// <summary>
    /// Like the other strings here, it is skipped on write while it equals the empty default
    /// declared below.
    /// </summary>
    private string _context = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string context
    {
      get { return _context; }
      set { _context = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
