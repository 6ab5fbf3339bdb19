/*
 * Carries one required int, time, as protobuf field 1, with the usual extension store.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_SyncTime")]
	public partial class Ans_SyncTime : global::ProtoBuf.IExtensible
	{
		
		private int _time;
		/// <summary>
		/// IsRequired true with no DefaultValue means protobuf-net writes time even when it is 0,
		/// unlike the optional fields elsewhere.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
