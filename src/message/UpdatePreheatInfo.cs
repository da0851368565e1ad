/*
 * Declares a protobuf-net message with eight required fields: a long endTime, an int curHeat, four
 * strings (title, content, picUrl and tableTxt), a bool isAppointment and an int id. Every field
 * is marked required. None of the string fields has an initializer, so each starts as null until
 * assigned. Unlike the other messages here, it carries no list and no optional field.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UpdatePreheatInfo")]
    public class UpdatePreheatInfo : global::ProtoBuf.IExtensible
    {
        private long _endTime;
        /// <summary>
        /// A long varint: positive values take one to nine bytes, and a negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private int _curHeat;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"curHeat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int curHeat
        {
            get { return _curHeat; }
            set { _curHeat = value; }
        }
        private string _title;
        /// <summary>
        /// Strings are written as UTF-8 with a length prefix, so the byte count rather than the
        /// character count sets the size.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _content;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private string _picUrl;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"picUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string picUrl
        {
            get { return _picUrl; }
            set { _picUrl = value; }
        }
        private bool _isAppointment;
        /// <summary>
        /// A required bool, so false is written as well, as a tag followed by 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"isAppointment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isAppointment
        {
            get { return _isAppointment; }
            set { _isAppointment = value; }
        }
        private int _id;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _tableTxt;
        /// <summary>
        /// tableTxt at field 8 is the highest field number in use, so a new field needs a number
        /// from 9 up.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"tableTxt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string tableTxt
        {
            get { return _tableTxt; }
            set { _tableTxt = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
