/*
 * Carries one entry of the periodGlalsLib list in SSendSevenGoalInfoMsg1379: an integer id and six
 * optional strings, as protobuf fields 1 to 7. Each field's initial value equals its DefaultValue.
 * So protobuf-net omits any field still at 0 or empty, and absent fields read back as those
 * values.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PeriodGlalsLib")]
    public class PeriodGlalsLib : IExtensible
    {
        /// <summary>
        /// The only numeric field. At 0 it is not written, and a reader that finds no field 1 gets
        /// 0.
        /// </summary>
        private int _id;
        /// <summary>
        /// Strings start as "" to match DefaultValue(""), so an absent field reads as empty rather
        /// than null.
        /// </summary>
        private string _described = "";
        private string _conditions = "";
        /// <summary>
        /// nTargetType and procesId are declared as strings, so fields 4 and 7 carry
        /// length-prefixed text. Changing them to int would change their wire type and break
        /// reading of existing payloads.
        /// </summary>
        private string _nTargetType = "";
        private string _lt_Reward = "";
        private string _hyperlinks = "";
        private string _procesId = "";
        private IExtension extensionObject;
        public PeriodGlalsLib() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"described", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string described
        {
            get { return _described; }
            set { _described = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"conditions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"nTargetType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string nTargetType
        {
            get { return _nTargetType; }
            set { _nTargetType = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"lt_Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string lt_Reward
        {
            get { return _lt_Reward; }
            set { _lt_Reward = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"hyperlinks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string hyperlinks
        {
            get { return _hyperlinks; }
            set { _hyperlinks = value; }
        }

        /// <summary>
        /// Field 7 is the last tag of this contract. Any higher-numbered field a reader finds goes
        /// into the extension object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"procesId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string procesId
        {
            get { return _procesId; }
            set { _procesId = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
