/*
 * Pairs a target state with a caller-supplied condition delegate; isTriggered tests the condition,
 * and GetTargetStateID names the destination state.
 */
using UnityEngine;

public class FSMTransition {
	
	public delegate bool Condition();
	private Condition condition;
	
	private StateID targetStateID;
	
	public FSMTransition(StateID a_targetStateID, Condition a_condition){
		
		targetStateID = a_targetStateID;
		condition = a_condition;
		
	}

	public bool isTriggered () {
	
		// A null condition never fires, so the transition stays inactive.
		if(condition != null && condition()){
	
			return true;
			
		}
		
		return false;
	}

	public StateID GetTargetStateID {
		get {
		
			return targetStateID;
			
		}
	}
}
