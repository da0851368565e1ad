/*
 * Sends a single unionKey string as required field 1, encoded as UTF-8 bytes behind a length
 * prefix. The constructor leaves it null, and it stays null until assigned.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CSearchUnionMsg363")]
    public partial class CSearchUnionMsg363 : IExtensible
    {
        public CSearchUnionMsg363() {}
        
        private string _unionKey;
        [ProtoMember(1, IsRequired = true, Name=@"unionKey", DataFormat = DataFormat.Default)]
        public string unionKey
        {
            get { return _unionKey; }
            set { _unionKey = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
