/*
 * Carries one optional bool, isRoleAction, stored in a nullable backing field so that the instance
 * can start unset.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestAPFActivityInfoMsg2811")]
  public class CRequestAPFActivityInfoMsg2811 : global::ProtoBuf.IExtensible
  {
    private bool? _isRoleAction = default(bool?);
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isRoleAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isRoleAction
    {
      // The getter turns an unset field into false. Because of DefaultValue(false), false is never
      // written, so setting false and leaving the field unset look the same on the wire.
      get { return _isRoleAction ?? default(bool); }
      set { _isRoleAction = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
