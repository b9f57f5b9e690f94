/*
 * Concrete action with only AbstractAction's fire and finish handling.
 */
using UnityEngine;
using FennoDex.Event;
namespace FennoDex.Action
{
	public class NormalAction : AbstractAction
	{

		public NormalAction()
			:base()
		{
		}

	}
}
