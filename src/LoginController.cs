/*
 * Forwards the Facebook and Google login handlers to DotaSave's CheckData and CheckDataGG, and
 * destroys its own object when closed.
 */
using System;
using UnityEngine;

public class LoginController : MonoBehaviour
{
	public DotaSave _saveServerController;

	private void OnclickLoginFacebook()
	{
		this._saveServerController.CheckData();
	}

	private void OnclickLoginGoogle()
	{
		this._saveServerController.CheckDataGG();
	}

	private void OnclickClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
