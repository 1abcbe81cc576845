// Stand-in for the ootii messenger: listeners by message name, and a send that calls them.
using System;
using System.Collections.Generic;

namespace com.ootii.Messages
{
    public static class Messenger
    {
        static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

        public static void AddListener(string messageType, Action handler)
        {
            Action current;
            listeners.TryGetValue(messageType, out current);
            listeners[messageType] = current + handler;
        }

        public static void RemoveListener(string messageType, Action handler)
        {
            Action current;
            if (listeners.TryGetValue(messageType, out current)) listeners[messageType] = current - handler;
        }

        public static void SendMessage(string messageType)
        {
            Action current;
            if (listeners.TryGetValue(messageType, out current) && current != null) current();
        }
    }
}
