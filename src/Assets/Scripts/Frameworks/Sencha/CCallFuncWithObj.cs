/*
 * Calls the stored callback with the stored object when run; with no duration set, it completes on
 * its first Update.
 */
using UnityEngine;

public class CCallFuncWithObj : CAction
{
	public delegate void CallFuncWithObjCallBack(GameObject obj);

	CallFuncWithObjCallBack m_CallBack;

	public void actionWithCallBack(CallFuncWithObjCallBack callBack, GameObject obj)
	{
		m_CallBack = callBack;
		m_Target = obj;
	}

	protected override void StartAction()
	{
		if(m_CallBack != null)
			m_CallBack(m_Target);
	}
}
