/*
 * Receiver that is handed a time value by a cooldown source.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public interface ICooldownObserver {
		void updateObserver(float time);
	}
}
