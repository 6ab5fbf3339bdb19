/*
 * Holds a repeated list of nested PerSweepMissionInfo messages as field 1, which protobuf-net
 * fills on decode and writes on encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_SweepMission")]
	public partial class Ans_SweepMission : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Getter-only and readonly, so the list instance lives as long as the message. Decoding
		/// into an existing instance appends to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PerSweepMissionInfo> _sweepInfos = new global::System.Collections.Generic.List<MsgClass.PerSweepMissionInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"sweepInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PerSweepMissionInfo> sweepInfos
		{
			get { return _sweepInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
