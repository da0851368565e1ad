/*
 * Holds one optional integer, goalsType, as protobuf field 1, which protobuf-net writes only when
 * it is not 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CRequestSevenGoalMsg1378")]
    public class CRequestSevenGoalMsg1378 : IExtensible
    {
        private int _goalsType;
        private IExtension extensionObject;
        public CRequestSevenGoalMsg1378() { }

        /// <summary>
        /// DefaultValue matches the field's implicit 0, so a goalsType of 0 is left off the wire. A
        /// reader that gets no field 1 also sees 0, so the two cases cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"goalsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goalsType
        {
            get { return _goalsType; }
            set { _goalsType = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
