/*
 * Sequences the ready and go banners of a round. setRoundReady or setRoundGo sets a start state
 * and clears the detail flag. Update then runs that state's entry once and sets the flag to RUN,
 * so it cannot repeat. nextStep clears the flag, advances the state and sends the matching game
 * state to DtrapManager. The start routines show a font banner and call DtrapMain.nextGuiStep.
 */
using UnityEngine;

public class DtrapGuiManager {
	private DtrapMain		_dtrapMain;
	private DtrapManager	_dtrapManager;
	
	public enum GuiState {
		GUI_S_EMPTY = 0,
		GUI_S_READY_S = 1,
		GUI_S_READY_E,
		GUI_S_GO_S,
		GUI_S_GO_E,
		GUI_S_RUN_S,
		GUI_S_BUSY,
		GUI_S_MAX,
	};
	
	public enum GuiStateDetale {
		GUI_SD_READY = 0, 
		GUI_SD_RUN = 1,
		GUI_SD_MAX,
	};
	
	private GuiState 			guiState;
	private GuiStateDetale 	guiStateDetale;

	public DtrapGuiManager() {	
		GameObject dtrapStarter;
		
		// Needs a "DtrapStarter" object with a DtrapMain component when constructed; the component
		// is looked up twice.
		dtrapStarter = GameObject.Find ("DtrapStarter");
		this._dtrapMain = dtrapStarter.GetComponent<DtrapMain>();		
		this._dtrapManager = dtrapStarter.GetComponent<DtrapMain>().getManager();
	}
	
	public void 	nextStep() {
		// Clears the detail flag so the next Update can run the entry of the new state.
		guiStateDetale = GuiStateDetale.GUI_SD_READY;		
			
		switch( getGuiState() ) {
		case GuiState.GUI_S_READY_S: 
			setGuiState(GuiState.GUI_S_READY_E);
			Debug.Log("nextStep : " + getGuiState());
			this._dtrapManager.setState(GGameState.ROUND_GO);
			break;
		case GuiState.GUI_S_READY_E:
			break;
		case GuiState.GUI_S_GO_S:
			// In one call, GO_S passes through GO_E to RUN_S after ROUND_SHOT is set; Update has
			// no RUN_S case, so it does nothing more until a set call.
			setGuiState(GuiState.GUI_S_GO_E);
			this._dtrapManager.setState(GGameState.ROUND_SHOT);

			setGuiState(GuiState.GUI_S_RUN_S);
			break;
		case GuiState.GUI_S_GO_E:
			break;
		case GuiState.GUI_S_RUN_S:
			break;
		}
	}

	public void Update() {
		
		// RUN means the current state's entry has already run.
		if(guiStateDetale == GuiStateDetale.GUI_SD_RUN) return;
		
		switch( getGuiState() ) {
		case GuiState.GUI_S_READY_S: 
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			startRoundReady();
			break;
		case GuiState.GUI_S_READY_E:
			// READY_E and GO_E run nothing; they only set the flag.
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			break;
		case GuiState.GUI_S_GO_S:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			startRoundGo();
			break;
		case GuiState.GUI_S_GO_E:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			break;
		}
	}

	public void setRoundReady() {
		setGuiState (GuiState.GUI_S_READY_S);
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	}

	public void setRoundGo() {
		setGuiState (GuiState.GUI_S_GO_S);
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	}
	
	private void startRoundReady() {
		Debug.Log("Ready - start");
		Display_Util.Show_FontUI("font_ready");
		_dtrapMain.nextGuiStep();
	}	
	
	private void finishRoundReady() {		
		// Needs an object named "ready" with a UIButton component, which is switched back to
		// active.
		GameObject _button = GameObject.Find ("ready");
		UIButton _script = _button.GetComponent<UIButton>();
		_script.SetControlState( UIButton.CONTROL_STATE.ACTIVE );
		_dtrapMain.nextGuiStep();
	}
	
	public void startRoundGo() {
		Debug.Log("Go - start");
		Display_Util.Show_FontUI("font_go");
		_dtrapMain.nextGuiStep();
	}
	
	private void finishRoundGo() {
		GameObject _button = GameObject.Find ("go");
		UIButton _script = (UIButton)_button.GetComponent (typeof(UIButton));
		
		_script.SetControlState( UIButton.CONTROL_STATE.ACTIVE );
		_dtrapMain.nextGuiStep();
	}
	
	void setGuiState(GuiState _state) {
		guiState = _state;
	}
	
	GuiState getGuiState() {
		return guiState;
	}
}
