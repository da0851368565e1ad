/*
 * Protobuf-net contract with a required nested OperationInfo message, a required type integer, and
 * optional operationVersion and cdn fields. A field named type also appears in
 * CReqRefreshShopOperation2101, but there it is tag 1 instead of tag 2.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SResponseRefreshShopOperation2100")]
	public class SResponseRefreshShopOperation2100 : IExtensible
	{
		/// <summary>
		/// This field has no initializer, so operateInfo is null until assigned even though field 1
		/// is required.
		/// </summary>
		private OperationInfo _operateInfo;
		private int _type;
		private int _operationVersion;
		/// <summary>
		/// Starts empty to match DefaultValue(""), so an empty cdn is not sent.
		/// </summary>
		private string _cdn = "";
		private IExtension extensionObject;

		public SResponseRefreshShopOperation2100(){}

		[ProtoMember(1, IsRequired = true, Name="operateInfo", DataFormat = DataFormat.Default)]
		public OperationInfo operateInfo
		{
			get { return this._operateInfo; }
			set { this._operateInfo = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		/// <summary>
		/// Optional with a default of 0, so a value of 0 is left off the wire. A reader sees 0
		/// whether the field is absent or zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="operationVersion", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int operationVersion
		{
			get { return this._operationVersion; }
			set { this._operationVersion = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="cdn", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string cdn
		{
			get { return this._cdn; }
			set { this._cdn = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
