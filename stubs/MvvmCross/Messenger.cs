// Stand-in for MvvmCross.Plugins.Messenger: a thread-safe hub keyed by the exact message type.
// A weak subscription lives as long as its token is referenced. The hub is deliberately not
// IDisposable: it is shared by the whole app.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform.Core;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            if (sender == null)
                throw new ArgumentNullException(nameof(sender));
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken
    {
        // Holds the delivery action, so that a weak subscription stays alive with its token.
        private readonly object _action;

        internal MvxSubscriptionToken(object action)
        {
            _action = action;
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : MvxMainThreadDispatchingObject, IMvxMessenger
    {
        private class Subscription
        {
            public MvxSubscriptionToken Token;
            public object StrongAction;
            public WeakReference WeakAction;
            public bool OnMainThread;

            public object Action => StrongAction ?? WeakAction.Target;
        }

        private readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            // The tag is dropped here, unlike MvvmCross's hub, which keeps each subscription's
            // tag. Also unlike MvvmCross, adding or removing a subscription in this stub publishes
            // no MvxSubscriberChangeMessage.
            return Add(deliveryAction, reference, false);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, true);
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, bool onMainThread)
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var subscription = new Subscription
            {
                Token = new MvxSubscriptionToken(deliveryAction),
                StrongAction = reference == MvxReference.Strong ? deliveryAction : null,
                WeakAction = new WeakReference(deliveryAction),
                OnMainThread = onMainThread
            };
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    _subscriptions[typeof(TMessage)] = list = new List<Subscription>();
                list.Add(subscription);
            }
            return subscription.Token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_subscriptions)
            {
                if (_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    list.RemoveAll(s => s.Token == token);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            List<Subscription> current;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    return;
                list.RemoveAll(s => s.Action == null);
                current = list.ToList();
            }
            foreach (var subscription in current)
            {
                if (!(subscription.Action is Action<TMessage> action))
                    continue;
                if (subscription.OnMainThread)
                    InvokeOnMainThread(() => action(message));
                else
                    action(message);
            }
        }
    }
}
