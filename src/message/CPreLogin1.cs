/*
 * Carries a short message whose only required member is token. Every other string defaults to
 * empty and languageType to zero, and those defaults are left off the wire. protobuf-net reads and
 * writes the properties through their ProtoMember numbers, and any field number it does not
 * recognise is kept in the extension object.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CPreLogin1")]
    public partial class CPreLogin1 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike usr in CLoginMsg10, this one is optional, so an empty value costs no bytes
        /// instead of a two-byte key-and-length pair (key 10, length 0).
        /// </summary>
        private string _usr = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"usr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string usr
        {
            get { return _usr; }
            set { _usr = value; }
        }

        /// <summary>
        /// The required token has no initializer, so it reads as null until set or deserialized.
        /// IsRequired makes protobuf-net write it even when it holds an empty string.
        /// </summary>
        private string _token;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        private string _pid = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        private string _gid = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gid
        {
            get { return _gid; }
            set { _gid = value; }
        }

        private string _loginType = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"loginType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string loginType
        {
            get { return _loginType; }
            set { _loginType = value; }
        }

        private string _tencentType = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"tencentType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string tencentType
        {
            get { return _tencentType; }
            set { _tencentType = value; }
        }

        /// <summary>
        /// The timestamp travels as text, not as an integer, so any parsing or format checking
        /// falls to whoever reads it.
        /// </summary>
        private string _timeStamp = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"timeStamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        private int _languageType;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"languageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int languageType
        {
            get { return _languageType; }
            set { _languageType = value; }
        }
        /// <summary>
        /// Same on-demand extension store as in the other message classes: it is created only when
        /// asked for and keeps unknown fields for reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
