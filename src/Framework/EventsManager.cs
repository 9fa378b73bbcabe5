/*
 * Name-based event hub. Listeners register per event, and posting calls SendMessage on each of
 * them, using the event's name as the method name and passing one argument. A receiver therefore
 * needs a method named exactly like the enum value, such as OnCameraResized(Camera). Destroyed
 * listeners are pruned by RemoveRedundancies, which also runs when this object receives
 * OnLevelAfterLoad.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework {
    public class EventsManager : MonoBehaviour {
        public enum Events {
            OnTutorial,
            OnShowingMessage,
            OnShowingMessageClose,
            OnInputChanged,
            OnLoading,
            OnQuit,
            OnGameStart,
            OnCameraResized,
            OnGameInputChanged,
            OnPlayerLoaded,
            Quitting,
            OnLevelAfterLoad,
            OnResourceCollected,
            OnShowPart,
            OnPartMutate,
            OnHealthPickup,
            OnResourceChange,
            OnEnemyDestroyed,
            OnLevelComplete,
            OnNewGameStart,
            OnLevelStart,
            OnSpeedChange,
            OnDistanceChange
        } ;

        private Dictionary<Events, List<MonoBehaviour>> listeners = new Dictionary<Events, List<MonoBehaviour>>();

        public void Start() {
        }

        public void AddListener(MonoBehaviour listener, Events eventType) {
            if (!listeners.ContainsKey(eventType)) {
                listeners.Add(eventType, new List<MonoBehaviour>());
            }
            // Duplicates are not checked, so a listener added twice gets every post twice.
            listeners[eventType].Add(listener);
        }

        public void RemoveListener(MonoBehaviour sender, Events notificationName) {
            if (!listeners.ContainsKey(notificationName)) {
                return;
            }

            for (int i = listeners[notificationName].Count - 1; i >= 0; i--) {
                // The loop walks backwards so that RemoveAt does not skip elements. Every
                // registration of the sender for this event is removed.
                if (listeners[notificationName][i].GetInstanceID() == sender.GetInstanceID()) {
                    listeners[notificationName].RemoveAt(i);
                }
            }
        }

        public void PostNotification(object valueToPass, Events eventType) {
            if (!listeners.ContainsKey(eventType)) {
                return;
            }

            foreach (MonoBehaviour component in listeners[eventType]) {
                // DontRequireReceiver skips listeners without a matching method. The list is
                // enumerated with foreach, so a handler that adds or removes listeners for the
                // same event throws InvalidOperationException.
                component.SendMessage(eventType.ToString(), valueToPass, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Unity's overloaded == treats destroyed components as null. This step drops listeners
        /// whose objects were destroyed, and then drops any event left with no listeners.
        /// </summary>
        public void RemoveRedundancies() {
            Dictionary<Events, List<MonoBehaviour>> newListeners = new Dictionary<Events, List<MonoBehaviour>>();

            foreach (KeyValuePair<Events, List<MonoBehaviour>> item in listeners) {
                for (int i = item.Value.Count - 1; i >= 0; i--) {
                    if (item.Value[i] == null) {
                        item.Value.RemoveAt(i);
                    }
                }
                if (item.Value.Count > 0) {
                    newListeners.Add(item.Key, item.Value);
                }
            }

            listeners = newListeners;
        }

        public void ClearListeners() {
            listeners.Clear();
        }

        public void OnLevelAfterLoad() {
            RemoveRedundancies();
        }
    }
}
