/*
 * Each frame, tests one entry of a shared squad list in round-robin order and picks a flying,
 * visible, enemy squad within search range as TargetPlane. SetPlaneSearcher or
 * SetPlaneSearcherByPlane must run first; until then, Update does nothing. Range ratios from
 * CommonFunc above 1 are treated as out of range.
 */
using System.Collections.Generic;
using UnityEngine;

public class NFL_PlaneSearch : MonoBehaviour
{
	public NFL_PlaneSquad TargetPlane;
	public Wars_ShipLocalValue shipValue;
	public NFL_PlaneSquad sq;
	public List<NFL_PlaneSquad> PlaneList;
	public bool LookForClosestPlane;
	public bool SearchForPlanes;
	private bool _init;
	private bool _plane;
	public float m_SearchRange;
	private int _index;
	private float _rangeRate;
	private float _newTargetRate;

	public void SetPlaneSearcher(List<NFL_PlaneSquad> p_list, Wars_ShipLocalValue ship, float range)
	{
		PlaneList = p_list;
		shipValue = ship;
		m_SearchRange = range;
		_index = 0;
		_init = true;
	}

	/// <summary>
	/// Sets the owning squad before the shared setup runs, which then enables searching.
	/// </summary>
	public void SetPlaneSearcherByPlane(List<NFL_PlaneSquad> p_list, Wars_ShipLocalValue ship, NFL_PlaneSquad squad, float range)
	{
		sq = squad;
		_plane = true;
		SetPlaneSearcher(p_list, ship, range);
	}

	public void SetAttackRanage(float r)
	{
		m_SearchRange = r;
	}

	public void SetSearchPlane(bool search)
	{
		SearchForPlanes = search;
		if (TargetPlane != null)
		{
			if (!TargetPlane.IsFlying)
			{
				TargetPlane = null;
				return;
			}
			if (!CommonFunc.CheckInRange2D(TargetPlane.Position, base.transform.position, m_SearchRange))
			{
				TargetPlane = null;
			}
		}
	}

	private void Update()
	{
		if (!_init)
		{
			return;
		}
		if (!SearchForPlanes)
		{
			return;
		}
		if (!shipValue.isOwner)
		{
			return;
		}
		if (shipValue.sunk)
		{
			return;
		}
		// A searcher that belongs to a plane pauses while its own squad is not flying.
		if (_plane && !sq.m_isFlying)
		{
			return;
		}
		if (PlaneList.Count == 0)
		{
			return;
		}
		// A held target is dropped once it stops flying or its ratio goes above 1. Otherwise the
		// scan goes on only when LookForClosestPlane asks for a closer candidate.
		if (TargetPlane != null)
		{
			if (!TargetPlane.IsFlying)
			{
				ResetTargetPlane();
			}
			else
			{
				_rangeRate = CommonFunc.Range2DWithRate(TargetPlane.Position, base.transform.position, m_SearchRange);
				if (_rangeRate > 1f)
				{
					ResetTargetPlane();
				}
				else if (!LookForClosestPlane)
				{
					return;
				}
			}
		}
		// Wraps the cursor back to the start, which also covers the list shrinking since the last
		// frame.
		if (_index >= PlaneList.Count)
		{
			_index = 0;
		}
		_newTargetRate = CommonFunc.Range2DWithRate(PlaneList[_index].Position, base.transform.position, m_SearchRange);
		if (PlaneList[_index].IsFlying && PlaneList[_index].shipValue.playerTeam != shipValue.playerTeam && PlaneList[_index].IsVisiableByPlayer && _newTargetRate <= 1f)
		{
			if (TargetPlane == null)
			{
				TargetPlane = PlaneList[_index];
			}
			else if (_newTargetRate < _rangeRate)
			{
				_rangeRate = _newTargetRate;
				TargetPlane = PlaneList[_index];
			}
		}
		_index++;
	}

	private void ResetTargetPlane()
	{
		// Clears the target and sets the stored ratio far above the in-range limit of 1.
		_rangeRate = 100f;
		TargetPlane = null;
	}
}
