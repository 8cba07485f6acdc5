// Stand-in for UniRx: the reactive property the game's scripts use, and its operators handed on to
// System.Reactive.
using System;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx {
    // A subscriber gets the current value at once, then each change.
    public class Vector2ReactiveProperty : IObservable<Vector2> {
        readonly BehaviorSubject<Vector2> subject = new BehaviorSubject<Vector2> (default);

        public Vector2 Value {
            get => subject.Value;
            set { if (value != subject.Value) subject.OnNext (value); }
        }

        public IDisposable Subscribe (IObserver<Vector2> observer) => subject.Subscribe (observer);
    }

    public static class Observable {
        public static IObservable<T> Where<T> (this IObservable<T> source, Func<T, bool> predicate) => System.Reactive.Linq.Observable.Where (source, predicate);
        public static IObservable<R> Select<T, R> (this IObservable<T> source, Func<T, R> selector) => System.Reactive.Linq.Observable.Select (source, selector);
    }
}
