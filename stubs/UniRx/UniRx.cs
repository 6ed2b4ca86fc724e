// Stand-in for the UniRx library: reactive streams over the host's frames (EveryUpdate,
// FromCoroutine), Where, Take, Subscribe, AddTo, CompositeDisposable and Button.OnClickAsObservable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = default;
    }

    sealed class Disposable : IDisposable
    {
        Action dispose;
        public Disposable(Action dispose) { this.dispose = dispose; }
        public void Dispose()
        {
            dispose?.Invoke();
            dispose = null;
        }
    }

    sealed class Observer<T> : IObserver<T>
    {
        readonly Action<T> next;
        readonly Action completed;
        public Observer(Action<T> next, Action completed = null) { this.next = next; this.completed = completed; }
        public void OnNext(T value) => next(value);
        public void OnCompleted() => completed?.Invoke();
        public void OnError(Exception error) => throw error;
    }

    sealed class Observable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public Observable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
    }

    public sealed class CompositeDisposable : IDisposable
    {
        readonly List<IDisposable> items = new List<IDisposable>();
        public void Add(IDisposable item) => items.Add(item);
        public void Clear()
        {
            IDisposable[] old = items.ToArray();
            items.Clear();
            foreach (IDisposable d in old) d.Dispose();
        }
        /// <summary>
        /// Dispose only clears, so items added afterwards are kept and not disposed, unlike UniRx,
        /// which disposes anything added after Dispose at once.
        /// </summary>
        public void Dispose() => Clear();
    }

    sealed class DestroyTrigger : MonoBehaviour
    {
        internal readonly CompositeDisposable disposables = new CompositeDisposable();
        void OnDestroy() => disposables.Dispose();
    }

    public static class Observable
    {
        /// <summary>One value a host frame, from the next frame on.</summary>
        public static IObservable<long> EveryUpdate() => new Observable<long>(o => Routine(Frames(o)));

        /// <summary>Runs the coroutine in the host's frames, then emits once and completes.</summary>
        public static IObservable<Unit> FromCoroutine(Func<CancellationToken, IEnumerator> coroutine) =>
            new Observable<Unit>(o => Routine(Once(coroutine(CancellationToken.None), o)));

        /// <summary>
        /// Disposing only stops the routine; the token FromCoroutine hands its coroutine is
        /// CancellationToken.None and never cancels, unlike UniRx, which cancels it on disposal.
        /// </summary>
        static IDisposable Routine(IEnumerator routine)
        {
            Coroutine c = Host.Run(routine, null);
            return new Disposable(c.Stop);
        }

        static IEnumerator Frames(IObserver<long> o)
        {
            for (long n = 0; ; n++)
            {
                yield return null;
                o.OnNext(n);
            }
        }

        static IEnumerator Once(IEnumerator inner, IObserver<Unit> o)
        {
            while (inner.MoveNext()) yield return inner.Current;
            o.OnNext(Unit.Default);
            o.OnCompleted();
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) =>
            new Observable<T>(o => source.Subscribe(new Observer<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnCompleted)));

        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => new Observable<T>(o =>
        {
            int left = count;
            IDisposable upstream = null;
            bool done = false;
            upstream = source.Subscribe(new Observer<T>(x =>
            {
                if (done) return;
                done = --left <= 0;
                o.OnNext(x);
                if (!done) return;
                o.OnCompleted();
                upstream?.Dispose();
            }, o.OnCompleted));
            if (done) upstream.Dispose();
            return upstream;
        });

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new Observer<T>(onNext));

        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        /// <summary>Disposes it when the component's object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            DestroyTrigger trigger = component.GetComponent<DestroyTrigger>() ?? component.gameObject.AddComponent<DestroyTrigger>();
            trigger.disposables.Add(disposable);
            return disposable;
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button) => new Observable<Unit>(o =>
        {
            UnityAction call = () => o.OnNext(Unit.Default);
            button.onClick.AddListener(call);
            return new Disposable(() => button.onClick.RemoveListener(call));
        });
    }
}
