/*
 * Chains actions: StartAction runs the first one, and each later Update starts the next once the
 * current one reports isDone. After the last one, the sequence marks itself complete and destroys
 * every action and itself.
 */
using UnityEngine;

public class CSequence : CAction
{
	CAction[] m_arrayActions;
	int m_iCurrentAction;

	public void actionWithActions(CAction[] actions)
	{
		m_arrayActions = actions;
	}

	//*** Runs the actions one after another, then removes them
	protected override void StartAction()
	{
		m_iCurrentAction = 0;
		m_arrayActions[0].runAction();
	}

	void Update()
	{
		if(m_eState != ActionState.ActionRun || !m_arrayActions[m_iCurrentAction].isDone())
			return;
		m_iCurrentAction++;
		if(m_iCurrentAction < m_arrayActions.Length)
		{
			m_arrayActions[m_iCurrentAction].runAction();
			return;
		}
		m_eState = ActionState.ActionComplete;
		foreach(CAction action in m_arrayActions)
			Destroy(action);
		Destroy(this);
	}
}
