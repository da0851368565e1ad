/*
 * Holds one ranking row as a protobuf message with four required members: int rank, int unionId,
 * string unionName and int hurtValue. The using directives let the protobuf-net attributes appear
 * by short name, and every member is written on each serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"UnionBigBossFightInfo")]
    public partial class UnionBigBossFightInfo : IExtensible
    {
        public UnionBigBossFightInfo() { }

        private int _rank;
        [ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// unionId is a separate field from rank, so the position and the identity travel
        /// independently.
        /// </summary>
        private int _unionId;
        [ProtoMember(2, IsRequired = true, Name = @"unionId", DataFormat = DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        private string _unionName = "";
        /// <summary>
        /// Required with no DefaultValue, so unionName is written even when it is "", unlike the
        /// optional unionName in UnionBossRankListInfo.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }
        private int _hurtValue;
        /// <summary>
        /// hurtValue is an Int32, so totals are capped at the Int32 range, and the class does no
        /// overflow checks.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"hurtValue", DataFormat = DataFormat.TwosComplement)]
        public int hurtValue
        {
            get { return _hurtValue; }
            set { _hurtValue = value; }
        }

        /// <summary>
        /// Stores tags unknown to this class for round-tripping.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
