/*
 * Declares a protobuf-net contract with no fields of its own, so an instance is written as an
 * empty message. Only unknown fields kept in the extension object can add bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    /// *** 占卜 ***
    ///占卜
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CClickDivinationMsg312")]
    public class CClickDivinationMsg312 : pb::IExtensible {
        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
