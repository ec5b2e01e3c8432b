/*
 * Base of the timed actions: runAction resets the clock and calls StartAction, then each Update
 * gives subclasses a progress from 0 to 1 until the action is complete.
 */
using UnityEngine;

public class CAction : MonoBehaviour
{
	protected GameObject m_Target;
	protected float m_fDuration;
	protected float m_fElapsed;
	protected ActionState m_eState = ActionState.ActionNotRunning;

	public void runAction()
	{
		m_fElapsed = 0f;
		m_eState = ActionState.ActionRun;
		StartAction();
	}

	public bool isDone()
	{
		return m_eState == ActionState.ActionComplete;
	}

	protected virtual void StartAction()
	{
	}

	protected virtual void UpdateAction(float progress)
	{
	}

	void Update()
	{
		if(m_eState != ActionState.ActionRun)
			return;
		m_fElapsed += Time.deltaTime;
		// A duration of zero or less finishes at once; 0.5 s into a 2 s duration gives 0.25.
		float progress = m_fDuration <= 0f ? 1f : Mathf.Min(1f, m_fElapsed / m_fDuration);
		UpdateAction(progress);
		if(progress >= 1f)
			m_eState = ActionState.ActionComplete;
	}
}
