/*
 * Declares a protobuf-net contract with no fields. An instance serializes to an empty body, apart
 * from any unknown fields kept in its extension object.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///获取队员坐标
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetTeamMembersPosMsg314")]
    public class CGetTeamMembersPosMsg314 : pb::IExtensible {
        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
