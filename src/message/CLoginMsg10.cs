#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLoginMsg10")]
    public partial class CLoginMsg10 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Fields 1 and 2 are the only required members and have no initializer, so a caller that
        /// never sets them gets null from the getter rather than the empty string the optional
        /// members start with.
        /// </summary>
        private string _usr;
        /// <summary>
        /// DataFormat.Default on a string means a length-delimited UTF-8 value: a key byte (1
        /// &lt;&lt; 3) | 2 = 10, then the byte length, then the bytes. A five-character ASCII value
        /// therefore costs seven bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string usr
        {
            get { return _usr; }
            set { _usr = value; }
        }

        private string _pwd;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// Optional strings start empty, and the DefaultValue attribute repeats that value. The two
        /// must stay equal, or a value skipped on write would read back as something different.
        /// </summary>
        private string _token = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        private string _loginType = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"loginType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string loginType
        {
            get { return _loginType; }
            set { _loginType = value; }
        }

        private string _pf = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pf", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pf
        {
            get { return _pf; }
            set { _pf = value; }
        }

        private string _pfKey = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"pfKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pfKey
        {
            get { return _pfKey; }
            set { _pfKey = value; }
        }

        private string _clientVersion = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string clientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        private string _systemSoftWare = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"systemSoftWare", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string systemSoftWare
        {
            get { return _systemSoftWare; }
            set { _systemSoftWare = value; }
        }

        private string _systemHardware = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"systemHardware", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string systemHardware
        {
            get { return _systemHardware; }
            set { _systemHardware = value; }
        }

        private string _telecomOper = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"telecomOper", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string telecomOper
        {
            get { return _telecomOper; }
            set { _telecomOper = value; }
        }

        private string _network = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"network", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string network
        {
            get { return _network; }
            set { _network = value; }
        }

        /// <summary>
        /// TwosComplement writes the int as a plain varint. For example, 1080 becomes the two bytes
        /// 0xB8 0x08, but any negative value, such as -1, is sign-extended to 64 bits and takes ten
        /// bytes.
        /// </summary>
        private int _screenWidth;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"screenWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int screenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; }
        }

        private int _screenHight;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"screenHight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int screenHight
        {
            get { return _screenHight; }
            set { _screenHight = value; }
        }

        private float _density;
        /// <summary>
        /// FixedSize stores the float as four little-endian bytes whatever its value, under key (14
        /// &lt;&lt; 3) | 5 = 117. A value of 0 equals the declared default and is not written at
        /// all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"density", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float density
        {
            get { return _density; }
            set { _density = value; }
        }

        private int _loginChannel;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"loginChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loginChannel
        {
            get { return _loginChannel; }
            set { _loginChannel = value; }
        }

        private string _cpuHardware = "";
        /// <summary>
        /// Field numbers from 16 upward need a two-byte key. For this string the key is (16
        /// &lt;&lt; 3) | 2 = 130, which exceeds 127 and so spills into a second varint byte, while
        /// fields 1 to 15 fit in one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"cpuHardware", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cpuHardware
        {
            get { return _cpuHardware; }
            set { _cpuHardware = value; }
        }

        private int _memory;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"memory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int memory
        {
            get { return _memory; }
            set { _memory = value; }
        }

        private string _glRender = "";
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"glRender", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string glRender
        {
            get { return _glRender; }
            set { _glRender = value; }
        }

        private string _glVersion = "";
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"glVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string glVersion
        {
            get { return _glVersion; }
            set { _glVersion = value; }
        }

        private string _deviceId = "";
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        private string _xgToken = "";
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"xgToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string xgToken
        {
            get { return _xgToken; }
            set { _xgToken = value; }
        }

        /// <summary>
        /// A 0 here matches the default and is omitted, so the receiver cannot tell an explicit 0
        /// from a field that was never set; both read back as 0. The same holds for languageType
        /// and europeAmerica.
        /// </summary>
        private int _loginServerId;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"loginServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loginServerId
        {
            get { return _loginServerId; }
            set { _loginServerId = value; }
        }

        private int _languageType;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"languageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int languageType
        {
            get { return _languageType; }
            set { _languageType = value; }
        }

        private int _europeAmerica;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"europeAmerica", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int europeAmerica
        {
            get { return _europeAmerica; }
            set { _europeAmerica = value; }
        }

        private string _ipContinent = "";
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"ipContinent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ipContinent
        {
            get { return _ipContinent; }
            set { _ipContinent = value; }
        }
        /// <summary>
        /// Collects fields whose numbers this class does not declare. It stays null until
        /// protobuf-net asks for it with createIfMissing set, and its contents are written out
        /// again when the message is reserialized, so such fields survive a read-and-write round
        /// trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so this method is reachable only through an
        /// IExtensible reference. Extensible.GetExtensionObject takes the field by ref so it can
        /// create the store and save it on first demand.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
