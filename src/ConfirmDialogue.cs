/*
 * Dialogue that forwards its buttons to optional confirm and cancel delegates. Cancel plays a
 * click sound first, but only when a cancel delegate is set.
 */
using System;
using UnityEngine;
using FennoDex.Resource;

public class ConfirmDialogue : UIController
{
	public CALLBACK confirmCallback;
	public CALLBACK cancelCallback;

	public UILabel text;

	void Awake ()
	{
	}

	public delegate void CALLBACK ();

	/// <summary>
	/// Write-only; the value is dropped when no label is assigned.
	/// </summary>
	public String Text {
		set {
			if (text != null)
				text.text = value;
		}
	}

	public void OnClick ()
	{
		onConfirm ();
	}

	public void onConfirm ()
	{
		if (confirmCallback != null)
			confirmCallback ();
	}

	public void onCancel ()
	{
		if (cancelCallback != null)
		{	AudioManager.instance.playUiSound ("click-2", this.gameObject,false);
			cancelCallback ();
		}
	}
}
