/*
 * Sends two required integers, activeCurrValue and activeMaxValue, as protobuf fields 1 and 2.
 * Both are written on every message, and unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SUpdateTrialActiveValueMsg1371")]
    public class SUpdateTrialActiveValueMsg1371 : IExtensible
    {
        private int _activeCurrValue;
        private int _activeMaxValue;
        private IExtension extensionObject;
        public SUpdateTrialActiveValueMsg1371() { }

        /// <summary>
        /// Required, so a current value of 0 still appears on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"activeCurrValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int activeCurrValue
        {
            get { return _activeCurrValue; }
            set { _activeCurrValue = value; }
        }

        /// <summary>
        /// No check ties activeCurrValue to activeMaxValue. A current value above the maximum, or a
        /// maximum of 0, passes through unchanged, so any ratio drawn from them must guard against
        /// dividing by zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"activeMaxValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int activeMaxValue
        {
            get { return _activeMaxValue; }
            set { _activeMaxValue = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
