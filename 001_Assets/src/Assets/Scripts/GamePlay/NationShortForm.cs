/*
 * Nation codes numbered from zero, so the final count member equals ten, the number of entries
 * before it.
 */
using UnityEngine;
	public enum NationShortForm
	{
		us,
		ijn,
		rn,
		km,
		sn,
		rm,
		mn,
		spa,
		cn,
		un,
		count
	}
