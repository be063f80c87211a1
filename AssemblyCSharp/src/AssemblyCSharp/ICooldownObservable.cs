/*
 * Source of cooldown times that registers, drops and notifies an observer.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public interface ICooldownObservable {
		void registerObserver(ICooldownObserver observer);
		void unregisterObserver();
		void notifyObserver(float time);
	}
}
