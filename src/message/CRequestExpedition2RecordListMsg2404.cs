/*
 * Field-less client request for the second arena's battle records. It writes no members of its
 * own, and any unknown fields are kept in the extension object for round-tripping.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 请求竞技2对战记录 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CRequestExpedition2RecordListMsg2404")]
    public class CRequestExpedition2RecordListMsg2404 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
