/*
 * Registers states by StateID and drives them: each Tick follows at most one triggered transition,
 * calling the old state's exit callback and the new state's entry callback, then runs the current
 * state's tick callback.
 */
using System.Collections.Generic;
using UnityEngine;
public class FSMManager
{
	private Dictionary<StateID, FSMState> mMap = new Dictionary<StateID, FSMState>();
	private FSMState currentFSMState;
	private FSMTransition triggeredTran;
	private StateID currentStateID;
	/// <summary>
	/// The current state stays set, so Tick keeps running it after the registry is emptied.
	/// </summary>
	public void ClearFSMManager()
	{
		this.mMap.Clear();
	}
	public void InitStartState(StateID a_stateID)
	{
		if (this.mMap.TryGetValue(a_stateID, out this.currentFSMState))
		{
			this.currentFSMState.GetBeforeFun();
			this.currentStateID = a_stateID;
		}
	}
	public void AddState(StateID stateID, FSMState state)
	{
		if (this.mMap.ContainsKey(stateID))
		{
			Debug.Log("FSM error:" + stateID.ToString() + " already exist!!!!");
		}
		this.mMap.Add(stateID, state);
	}
	public void RemoveState(StateID stateID)
	{
		if (this.mMap.ContainsKey(stateID))
		{
			this.mMap.Remove(stateID);
			return;
		}
		Debug.Log("FSM error:" + stateID.ToString() + "is not exist!!!!");
	}
	public void Tick(float dt)
	{
		this.triggeredTran = null;
		if (this.currentFSMState != null)
		{
			// Transitions are checked in list order and the first triggered one wins.
			foreach (FSMTransition transition in this.currentFSMState.GetTransitions)
			{
				if (transition.isTriggered())
				{
					this.triggeredTran = transition;
					break;
				}
			}
		}
		if (this.triggeredTran != null && this.currentFSMState != null)
		{
			this.currentFSMState.GetAfterFun();
			this.currentStateID = this.triggeredTran.GetTargetStateID;
			// If the target was never added, the current state becomes null while the ID still
			// names the target.
			if (this.mMap.TryGetValue(this.triggeredTran.GetTargetStateID, out this.currentFSMState))
			{
				this.currentFSMState.GetBeforeFun();
			}
		}
		if (this.currentFSMState != null)
		{
			this.currentFSMState.GetRunningFun(dt);
		}
	}
}
