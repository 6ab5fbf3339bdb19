/*
 * Switches between the normal UI and a ship viewing mode. On entry it records which panel was open
 * and hides it, and on exit it brings that panel back. GoingShipView tests the panels in a fixed
 * priority order and hides only the first one that is active. NormalView restores the recorded
 * panel and resets the record to None. CheckUIForShipView reports whether entering is allowed.
 * SetVisible(true) reads the record, so the ship-unlock coating setup happens only when
 * GoingShipView recorded ShipUnlock beforehand.
 */
using UnityEngine;

public class ShipViewPanel : BaseUIClass {
	
	public enum 	_previousUIState
	{
		Menu,
		ShipUnlock,
		Coating,
		DetailShipInfoPanel,
		None
	}

	public ShipViewCamera	ViewCamComp;
	public CoatingPanel		m_CoatingPanel;

	/// <summary>
	/// None means nothing was recorded, and NormalView then restores nothing.
	/// </summary>
	private _previousUIState	_previousUI = _previousUIState.None;


	public void GoingShipView()
	{
		// The order is main menu, detail info, unlock, then coating. If none is active, the record
		// keeps its earlier value.
		if( UIManager.ins.GetCompByName<MainMenuPanel>( "MainMenuPanel" ).gameObject.activeSelf == true )
		{
			_previousUI = _previousUIState.Menu;
			UIManager.ins.SetUIVisible<MainMenuPanel>( "MainMenuPanel", false );
		}
		else if( UIManager.ins.GetCompByName<DetailShipInfoPanel>( "DetailShipInfoPanel" ).gameObject.activeSelf == true )
		{
			_previousUI = _previousUIState.DetailShipInfoPanel;
			UIManager.ins.SetUIVisible<DetailShipInfoPanel>( "DetailShipInfoPanel", false );
		}
		else if( UIManager.ins.GetCompByName<ShipUnlockPanel>( "ShipUnlockPanel" ).gameObject.activeSelf == true )
		{
			_previousUI = _previousUIState.ShipUnlock;
			UIManager.ins.SetUIVisible<ShipUnlockPanel>( "ShipUnlockPanel", false );
		}
		else if( UIManager.ins.GetCompByName<CoatingPanel>( "CoatingPanel" ).m_CoatingPanel.activeSelf == true )
		{
			_previousUI = _previousUIState.Coating;
			UIManager.ins.SetUIVisible<CoatingPanel>( "CoatingPanel", false );
		}

	}
	public void ShipView()
	{
		
		UIManager.ins.SetUIVisible<ShipViewPanel>( "ShipViewPanel", true );
		
	}

	public void NormalView()
	{
		switch( _previousUI )
		{
		case _previousUIState.Menu:
			UIManager.ins.SetUIVisible<MainMenuPanel>( "MainMenuPanel", true );
			break;
		case _previousUIState.DetailShipInfoPanel:
			UIManager.ins.SetUIVisible<DetailShipInfoPanel>( "DetailShipInfoPanel", true );
			break;
		case _previousUIState.ShipUnlock:
			UIManager.ins.GetCompByName<ShipUnlockPanel>( "ShipUnlockPanel" ).SetVisibleForShipView( true );
			break;
		// Leaving from coating goes back to the main menu rather than to the coating panel, and
		// redraws its ship model and coating with arguments (0, 0).
		case _previousUIState.Coating:
			UIManager.ins.SetUIVisible<MainMenuPanel>( "MainMenuPanel", true );
			UIManager.ins.GetCompByName<MainMenuPanel>( "MainMenuPanel" ).ShowTheShipModel( 0, 0 );
			UIManager.ins.GetCompByName<MainMenuPanel>( "MainMenuPanel" ).ShowOnMainPanelFlashCoating( 0, 0 );
			break;
		}
		// The record is reset, so a repeated call restores nothing.
		_previousUI = _previousUIState.None;
	}
	public void GoingNormalView()
	{
		UIManager.ins.SetUIVisible<ShipViewPanel>( "ShipViewPanel", false );
	}

	public bool CheckUIForShipView()
	{
	
		// Entering requires that the main menu exists and reports a ship model on display; after
		// that, any one of the four panels being active allows it.
		if( UIManager.ins.GetCompByName<MainMenuPanel>( "MainMenuPanel" ) == null
			|| UIManager.ins.GetCompByName<MainMenuPanel>( "MainMenuPanel" ).CheckShipModelDisplaying() == false )
		{
			return false;
		}

		if( UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf == true 
			|| UIManager.ins.GetCompByName<ShipUnlockPanel>("ShipUnlockPanel").gameObject.activeSelf == true
			|| UIManager.ins.GetCompByName<CoatingPanel>( "CoatingPanel" ).m_CoatingPanel.activeSelf == true
			|| UIManager.ins.GetCompByName<DetailShipInfoPanel>( "DetailShipInfoPanel" ).gameObject.activeSelf == true )
		{

			return true;
		}
		return false;
	}

	public override void SetVisible( bool isVisible )
	{
		if( isVisible )
		{
			switch( _previousUI )
			{
			case _previousUIState.ShipUnlock:
				// Only ShipUnlock passes that panel's ship class to the coating panel; every other
				// state, including None, uses the general coating view.
				m_CoatingPanel.SetShipUnlockCoatingPanel( UIManager.ins.GetCompByName<ShipUnlockPanel>( "ShipUnlockPanel" ).Get_m_ShipClass );
				break;
			case _previousUIState.None:
			case _previousUIState.Menu:
			case _previousUIState.Coating:
			case _previousUIState.DetailShipInfoPanel:
				m_CoatingPanel.SetCoatingVisible();
				break;
			}
		}

	}
}
