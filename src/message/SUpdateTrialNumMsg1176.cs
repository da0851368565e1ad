/*
 * Protobuf contract combining a repeated list of TrialNumInfo records at field 1 with three
 * required scalars: isFirst, activeCurrValue and activeMaxValue. The list is read-only and filled
 * in place, while the scalars are always written, even when false or zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SUpdateTrialNumMsg1176")]
    public class SUpdateTrialNumMsg1176 : IExtensible
    {
        /// <summary>
        /// Each TrialNumInfo is written as its own length-prefixed field-1 record, in list order,
        /// and an empty list adds no bytes. Merging into an existing object appends to this list.
        /// </summary>
        private readonly List<TrialNumInfo> _trialNumInfo = new List<TrialNumInfo>();

        [ProtoMember(1, Name = @"trialNumInfo", DataFormat = DataFormat.Default)]
        public List<TrialNumInfo> trialNumInfo
        {
            get { return _trialNumInfo; }
        }

        private bool _isFirst;

        [ProtoMember(2, IsRequired = true, Name = @"isFirst", DataFormat = DataFormat.Default)]
        public bool isFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        /// <summary>
        /// activeCurrValue and activeMaxValue travel separately with no link enforced, so a current
        /// value of 12 against a maximum of 10 serializes unchanged.
        /// </summary>
        private int _activeCurrValue;

        [ProtoMember(3, IsRequired = true, Name = @"activeCurrValue", DataFormat = DataFormat.TwosComplement)]
        public int activeCurrValue
        {
            get { return _activeCurrValue; }
            set { _activeCurrValue = value; }
        }

        private int _activeMaxValue;

        [ProtoMember(4, IsRequired = true, Name = @"activeMaxValue", DataFormat = DataFormat.TwosComplement)]
        public int activeMaxValue
        {
            get { return _activeMaxValue; }
            set { _activeMaxValue = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
