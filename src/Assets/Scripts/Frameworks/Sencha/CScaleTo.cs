/*
 * Scales a target linearly over the duration, from the local scale it has at the moment it is run
 * to a set scale.
 */
using UnityEngine;

public class CScaleTo : CAction
{
	Vector3 m_v3FromScale;
	Vector3 m_v3ToScale;

	public void actionWith(GameObject target, Vector3 scale, float duration)
	{
		m_Target = target;
		m_v3ToScale = scale;
		m_fDuration = duration;
	}

	protected override void StartAction()
	{
		m_v3FromScale = m_Target.transform.localScale;
	}

	protected override void UpdateAction(float progress)
	{
		m_Target.transform.localScale = Vector3.Lerp(m_v3FromScale, m_v3ToScale, progress);
	}
}
