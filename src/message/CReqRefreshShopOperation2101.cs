/*
 * Protobuf-net contract with two required integers, type and opId, and three optional fields: the
 * strings pid and gid and a nested IntIntKeyVal message, kvv. The fields are declared in a
 * different order from their tags. protobuf-net writes them in tag-number order, so type (tag 1)
 * comes first on the wire and opId (tag 5) comes last.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CReqRefreshShopOperation2101")]
	public class CReqRefreshShopOperation2101 : IExtensible
	{
		/// <summary>
		/// Starts empty to match the property's DefaultValue(""), so an unset pid is an empty
		/// string and is left off the wire.
		/// </summary>
		private string _pid = "";
		private string _gid = "";
		private int _type;
		private IntIntKeyVal _kvv;
		private int _opId;
		private IExtension extensionObject;

		public CReqRefreshShopOperation2101(){}

		[ProtoMember(1, IsRequired = true, Name="type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="pid", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string pid
		{
			get { return this._pid; }
			set { this._pid = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gid", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string gid
		{
			get { return this._gid; }
			set { this._gid = value; }
		}
		/// <summary>
		/// Null by default. While it is null the nested message is not written, and a receiver sees
		/// kvv as null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="kvv", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public IntIntKeyVal kvv
		{
			get { return this._kvv; }
			set { this._kvv = value; }
		}

		[ProtoMember(5, IsRequired = true, Name="opId", DataFormat = DataFormat.TwosComplement)]
		public int opId
		{
			get { return this._opId; }
			set { this._opId = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
