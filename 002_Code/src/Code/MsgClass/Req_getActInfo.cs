/*
 * A protobuf-net message holding a single integer, actID, at tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_getActInfo")]
	public partial class Req_getActInfo : global::ProtoBuf.IExtensible
	{
		private int _actID = default(int);
		/// <summary>
		/// Peers match the field by the number 1, not by its name, so changing the number breaks
		/// compatibility with the other side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int actID
		{
			get { return _actID; }
			set { _actID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
