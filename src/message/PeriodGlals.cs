/*
 * Carries one entry of the periodGlals list in SSendSevenGoalInfoMsg1379: an id, seven optional
 * text fields and an activityId, as protobuf fields 1 to 9. Every field is optional, and each
 * DefaultValue equals the field's initial value. So protobuf-net leaves out any field still at 0
 * or the empty string, and a reader gets those same values back for absent fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PeriodGlals")]
    public class PeriodGlals : IExtensible
    {
        /// <summary>
        /// The integer fields rely on the implicit 0, which matches their
        /// DefaultValue(default(int)), so no initializer is needed.
        /// </summary>
        private int _id;
        /// <summary>
        /// Each string starts as "" to match its DefaultValue(""). A field missing from the wire
        /// therefore reads back as an empty string rather than null.
        /// </summary>
        private string _button_name = "";
        private string _daily_goals_txt = "";
        private string _growth_target_txt = "";
        private string _gift_bag_txt = "";
        /// <summary>
        /// The two prices travel as strings, so any number parsing or formatting is left to the
        /// code that uses them, not this type.
        /// </summary>
        private string _original_price = "";
        private string _present_price = "";
        private string _gift_introduced = "";
        private int _activityId;
        private IExtension extensionObject;
        public PeriodGlals() { }

        /// <summary>
        /// Optional with default 0: an id of 0 is never written, so a receiver cannot tell it from
        /// an absent id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Fields 2 to 8 use DataFormat.Default, which for strings means length-prefixed UTF-8 as
        /// protobuf defines it. A value equal to "" is skipped when writing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"button_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string button_name
        {
            get { return _button_name; }
            set { _button_name = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"daily_goals_txt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string daily_goals_txt
        {
            get { return _daily_goals_txt; }
            set { _daily_goals_txt = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"growth_target_txt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string growth_target_txt
        {
            get { return _growth_target_txt; }
            set { _growth_target_txt = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"gift_bag_txt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gift_bag_txt
        {
            get { return _gift_bag_txt; }
            set { _gift_bag_txt = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"original_price", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string original_price
        {
            get { return _original_price; }
            set { _original_price = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"present_price", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string present_price
        {
            get { return _present_price; }
            set { _present_price = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"gift_introduced", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gift_introduced
        {
            get { return _gift_introduced; }
            set { _gift_introduced = value; }
        }

        /// <summary>
        /// activityId is field 9 and follows the same rule as id: 0 is omitted, and an absent field
        /// reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int activityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
