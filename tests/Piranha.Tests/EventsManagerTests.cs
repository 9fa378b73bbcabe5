using System.Collections.Generic;
using Framework;
using UnityEngine;
using Xunit;

namespace Piranha.Tests
{
    public class EventsManagerTests
    {
        /// <summary>A listener that writes down what reaches it.</summary>
        class Listener : MonoBehaviour
        {
            public List<string> heard = new List<string>();

            public void OnSpeedChange(float speed)
            {
                heard.Add("speed " + speed);
            }

            public void OnLevelStart()
            {
                heard.Add("level start");
            }
        }

        EventsManager events;
        Listener first, second;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a freshly loaded
        /// scene with one manager and two listeners.
        /// </summary>
        public EventsManagerTests()
        {
            Scene.Load(() =>
            {
                events = Scene.Object("EventsManager", "EventsManager").AddComponent<EventsManager>();
                first = Scene.Object("First").AddComponent<Listener>();
                second = Scene.Object("Second").AddComponent<Listener>();
            });
        }

        [Fact]
        public void PostedEventReachesEachListenerWithOrWithoutTheValue()
        {
            events.AddListener(first, EventsManager.Events.OnSpeedChange);
            events.AddListener(second, EventsManager.Events.OnSpeedChange);
            events.AddListener(first, EventsManager.Events.OnLevelStart);

            // The float reaches OnSpeedChange as its argument, which records it as "speed 2.5".
            events.PostNotification(2.5f, EventsManager.Events.OnSpeedChange);
            // OnLevelStart takes no argument, so whatever is posted with it is dropped rather than
            // passed on.
            events.PostNotification(this, EventsManager.Events.OnLevelStart);
            // No one listens for OnLevelComplete; posting it must reach nobody and not throw.
            events.PostNotification(1f, EventsManager.Events.OnLevelComplete);

            Assert.Equal(new[] { "speed 2.5", "level start" }, first.heard);
            Assert.Equal(new[] { "speed 2.5" }, second.heard);
        }

        [Fact]
        public void RemovedOrClearedListenersGetNothing()
        {
            events.AddListener(first, EventsManager.Events.OnLevelStart);
            // first is registered twice, yet the single RemoveListener below must leave it hearing
            // nothing.
            events.AddListener(first, EventsManager.Events.OnLevelStart);
            events.AddListener(second, EventsManager.Events.OnLevelStart);

            events.RemoveListener(first, EventsManager.Events.OnLevelStart);
            events.PostNotification(null, EventsManager.Events.OnLevelStart);
            events.ClearListeners();
            // After ClearListeners this post reaches no one, so second keeps just the one entry.
            events.PostNotification(null, EventsManager.Events.OnLevelStart);

            Assert.Empty(first.heard);
            Assert.Equal(new[] { "level start" }, second.heard);
        }

        [Fact]
        public void RemoveRedundanciesDropsDestroyedListeners()
        {
            events.AddListener(first, EventsManager.Events.OnLevelStart);
            events.AddListener(second, EventsManager.Events.OnLevelStart);
            Object.DestroyImmediate(first.gameObject);

            // A destroyed listener left in the lists makes the post throw until RemoveRedundancies
            // drops it.
            Assert.Throws<MissingReferenceException>(() => events.PostNotification(null, EventsManager.Events.OnLevelStart));
            events.RemoveRedundancies();
            events.PostNotification(null, EventsManager.Events.OnLevelStart);

            Assert.Equal(new[] { "level start" }, second.heard);
        }
    }
}
