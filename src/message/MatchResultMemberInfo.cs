/*
 * Protobuf-net contract for one entry of the members list in SMatchInstanceResultMsg414. Every
 * field is optional with a default of 0 or "", so an entry whose fields all hold defaults
 * serializes to an empty body. Unknown tags are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"MatchResultMemberInfo")]
  [Serializable]
  public class MatchResultMemberInfo : IExtensible
  {
    private int _roleId;
    private int _careerId;
    private int _sex;
    /// <summary>
    /// Starts as "" to agree with the DefaultValue on name. When tag 4 is absent, name reads back
    /// as "" rather than null, and "" is not written.
    /// </summary>
    private string _name = "";
    private IExtension extensionObject;

    /// <summary>
    /// Because roleId is optional, a roleId of 0 is not sent. A reader cannot tell a real 0 from a
    /// missing value.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(1, IsRequired = false, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name = @"careerId", DataFormat = DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }

    [DefaultValue("")]
    [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
