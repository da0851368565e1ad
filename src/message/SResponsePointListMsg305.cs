/*
 * Declares a protobuf-net contract holding one DragonRolePoint entry in myPoint and a list of
 * further entries in pointList.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///返回积分列表
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SResponsePointListMsg305")]
    public class SResponsePointListMsg305 : pb::IExtensible {
        private DragonRolePoint _myPoint;
        /// <summary>
        /// Declared ahead of the myPoint property. Field order in the class has no effect on the
        /// wire, where only the ProtoMember numbers count.
        /// </summary>
        private readonly scg::List<DragonRolePoint> _pointList = new scg::List<DragonRolePoint>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"myPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DragonRolePoint myPoint {
            get { return _myPoint; }
            set { _myPoint = value; }
        }

        /// <summary>
        /// Getter-only list over the readonly field declared above, so it is never null. Decoding
        /// appends to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"pointList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<DragonRolePoint> pointList {
            get { return _pointList; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
