/*
 * Extension methods that turn PropertyChanged events into observable streams filtered by property
 * name, plus a subscribe helper that first invokes the handler once.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;

namespace VelteVik.Common
{
    public static class ObservableExtensions
    {
        public static IObservable<PropertyChangedEventArgs> ObserveProperty(this INotifyPropertyChanged npc, string propertyName)
        {
            // Each subscription attaches its own handler to PropertyChanged and detaches it on
            // dispose. Names are matched exactly, so an event raised with a null or empty name
            // passes only when that same value is requested.
            return Observable.FromEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                handler => (s, e) => handler(e), h => npc.PropertyChanged += h, h => npc.PropertyChanged -= h)
                .Where(item => item.PropertyName == propertyName);
        }

        public static IObservable<PropertyChangedEventArgs> ObserveProperties(this INotifyPropertyChanged npc, params string[] propertyNames)
        {
            return Observable.FromEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                handler => (s, e) => handler(e), h => npc.PropertyChanged += h, h => npc.PropertyChanged -= h)
                .Where(item => propertyNames.Contains(item.PropertyName));
        }
        
        public static IDisposable InitAndSubscribe<T>(this IObservable<T> observable, Action<T> handler, T initArg = default(T))
        {
            // The handler runs once synchronously with initArg, which is default(T) unless given,
            // before the subscription is made.
            handler(initArg);
            return observable.Subscribe(handler);
        }
    }
}
