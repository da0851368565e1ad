/*
 * Declares a protobuf-net contract wrapping one DragonInfo message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///派发更新龙列表
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUpdateDragonStateMsg311")]
    public class SUpdateDragonStateMsg311 : pb::IExtensible {
        /// <summary>
        /// The field type is a single DragonInfo rather than a List, so exactly one nested message
        /// is written under field 1. It starts as null until it is set or decoded.
        /// </summary>
        private DragonInfo _dragonList;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dragonList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DragonInfo dragonList {
            get { return _dragonList; }
            set { _dragonList = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
