/*
 * Asset categories whose implicit values count up from zero in declaration order, ending with cfg.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
	public enum LoadAssetType
	{
		logic,
		data,
		Texture,
		effects,
		Transform,//建筑符合位
		Hitbox,
		objects,
		icons,
		conditions,
		sound,
		skybox,
		Ships,
		Guns,
		included,
		officer,
		ModelReference,//战舰参考模型
		cfg,
	}
