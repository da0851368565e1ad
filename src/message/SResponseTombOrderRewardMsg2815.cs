/*
 * Carries two repeated lists of openBoxItem, allReward under tag 1 and nowReward under tag 2, and
 * a required int type under tag 3. The wire layout follows tag numbers, not declaration order:
 * _type is declared first but travels last.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseTombOrderRewardMsg2815")]
  public class SResponseTombOrderRewardMsg2815 : global::ProtoBuf.IExtensible
  {
    private int _type;
    private global::ProtoBuf.IExtension extensionObject;
    private readonly global::System.Collections.Generic.List<openBoxItem> _allReward = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> allReward
    {
      get { return _allReward; }
    }
  
    /// <summary>
    /// The two lists are separate objects, so the same openBoxItem added to both is written twice,
    /// once under each tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<openBoxItem> _nowReward = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"nowReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> nowReward
    {
      get { return _nowReward; }
    }
  
    /// <summary>
    /// type is required, so it is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
