using System;
                        
namespace message
{
    /// <summary>
    /// Empty server push whose arrival alone is the signal.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMakePeakLight1779")]
    public class SMakePeakLight1779 : global::ProtoBuf.IExtensible
    {
        public SMakePeakLight1779() {}
        
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
