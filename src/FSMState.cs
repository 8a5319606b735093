/*
 * Holds one state's entry, per-tick and exit callbacks plus its outgoing transitions, which
 * FSMManager reads and invokes.
 */
using System;
using System.Collections.Generic;
public class FSMState
{
	public delegate void StateFun();
	public delegate void StateTickFun(float dt);
	private FSMState.StateFun beforeFun;
	private FSMState.StateTickFun runningFun;
	private FSMState.StateFun afterFun;
	private List<FSMTransition> TransitionMap;
	public FSMState.StateFun GetBeforeFun
	{
		get
		{
			return this.beforeFun;
		}
	}
	public FSMState.StateTickFun GetRunningFun
	{
		get
		{
			return this.runningFun;
		}
	}
	public FSMState.StateFun GetAfterFun
	{
		get
		{
			return this.afterFun;
		}
	}
	public List<FSMTransition> GetTransitions
	{
		get
		{
			// Returns the live list, so changes made through it affect which transitions Tick
			// checks.
			return this.TransitionMap;
		}
	}
	public FSMState(FSMState.StateFun BeforeFun, FSMState.StateTickFun RunningFun, FSMState.StateFun AfterFun)
	{
		this.beforeFun = BeforeFun;
		this.runningFun = RunningFun;
		this.afterFun = AfterFun;
		// Starts with no transitions; each is added through AddFSMTransition.
		this.TransitionMap = new List<FSMTransition>();
	}
	public void AddFSMTransition(FSMTransition FSMTran)
	{
		// Duplicates, as judged by List.Contains, are ignored; insertion order sets checking
		// priority.
		if (!this.TransitionMap.Contains(FSMTran))
		{
			this.TransitionMap.Add(FSMTran);
		}
	}
	public void RemoveTransition(FSMTransition FSMTran)
	{
		if (this.TransitionMap.Contains(FSMTran))
		{
			this.TransitionMap.Remove(FSMTran);
		}
	}
}
