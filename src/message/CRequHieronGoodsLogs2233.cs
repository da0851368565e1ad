namespace message
{
    using ProtoBuf;
    using System;

    /// <summary>
    /// Has no fields, so the message body is empty and only the message type carries the request.
    /// </summary>
    [ProtoContract(Name="CRequHieronGoodsLogs2233"), Serializable]
    public class CRequHieronGoodsLogs2233 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
