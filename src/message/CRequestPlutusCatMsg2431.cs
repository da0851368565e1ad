/*
 * Field-less client request for the union battle's wealth-god information. Its only state is the
 * extension object holding unknown fields.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 请求财神信息 客户端 C=>S  推荐使用无  仙盟战
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CRequestPlutusCatMsg2431")]
    public class CRequestPlutusCatMsg2431 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
