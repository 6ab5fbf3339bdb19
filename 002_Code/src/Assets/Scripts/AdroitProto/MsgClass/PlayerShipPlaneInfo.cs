/*
 * Groups a ship's aircraft data as protobuf fields: two repeated lists, one of plane entries and
 * one of plane weapon entries, plus an optional integer. It is nested as an optional block inside
 * the ship-detail reply.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerShipPlaneInfo")]
    public class PlayerShipPlaneInfo : global::ProtoBuf.IExtensible
    {
        public PlayerShipPlaneInfo() {}
        
        /// <summary>
        /// A getter-only list filled in place on read; each repeated field 1 on the wire becomes
        /// one entry, in arrival order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlaneInfo> _planeInfo = new global::System.Collections.Generic.List<PlaneInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"planeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlaneInfo> planeInfo
        {
            get { return _planeInfo; }
        }
  
        /// <summary>
        /// A separate repeated field 2 whose length does not depend on the length of the plane
        /// list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlaneWeaponInfo> _planeWeaponInfo = new global::System.Collections.Generic.List<PlaneWeaponInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"planeWeaponInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlaneWeaponInfo> planeWeaponInfo
        {
            get { return _planeWeaponInfo; }
        }
  
		/// <summary>
		/// Optional with a default of 0, so 0 is not written and an absent field 3 reads back as 0.
		/// </summary>
		private int _planeSpace = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"planeSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int planeSpace
        {
            get { return _planeSpace; }
            set { _planeSpace = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
