// Stand-in for the Zenject DI container: [Inject] on fields, single-instance bindings, prefab
// instantiation with injection, installers and the scene context that starts them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute { }

    public interface IInitializable
    {
        void Initialize();
    }

    public sealed class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }
    }

    public sealed class DiContainer
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public DiContainer() { instances[typeof(DiContainer)] = this; }

        public sealed class Binder<T>
        {
            readonly DiContainer container;
            internal Binder(DiContainer container) { this.container = container; }
            public void AsSingle() => container.bindings[typeof(T)] = () => Activator.CreateInstance(typeof(T));
            public void FromInstance(T instance) => container.bindings[typeof(T)] = () => instance;
        }

        public Binder<T> Bind<T>() => new Binder<T>(this);

        internal IEnumerable<Type> Bound => bindings.Keys;

        public T Resolve<T>() => (T)Resolve(typeof(T));

        /// <summary>One instance a binding, made and injected on first use; a missing binding is an error.</summary>
        public object Resolve(Type type)
        {
            if (instances.TryGetValue(type, out object instance)) return instance;
            if (!bindings.TryGetValue(type, out Func<object> make)) throw new ZenjectException("Unable to resolve type '" + type.Name + "': it has no binding");
            instance = instances[type] = make();
            Inject(instance);
            return instance;
        }

        /// <summary>Fills every [Inject] field of obj, private and inherited ones too.</summary>
        public void Inject(object obj)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => f.IsDefined(typeof(InjectAttribute))))
                {
                    f.SetValue(obj, Resolve(f.FieldType));
                }
            }
        }

        public void InjectGameObject(GameObject go)
        {
            foreach (MonoBehaviour b in go.Tree().SelectMany(g => g.GetComponents<MonoBehaviour>())) Inject(b);
        }

        /// <summary>A copy of prefab under parent, injected before it becomes active.</summary>
        public GameObject InstantiatePrefab(GameObject prefab, Transform parent) => (GameObject)UnityEngine.Object.Clone(prefab, parent, InjectGameObject);
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        internal void Install(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }

        public abstract void InstallBindings();
    }

    /// <summary>
    /// The scene's start: runs its installers, injects every object of the scene, then calls
    /// Initialize on each IInitializable binding.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public DiContainer Container { get; } = new DiContainer();

        void Awake()
        {
            Installers.ForEach(i => i.Install(Container));
            foreach (MonoBehaviour b in Host.Behaviours().ToList()) Container.Inject(b);
            foreach (Type t in Container.Bound.Where(t => typeof(IInitializable).IsAssignableFrom(t)).ToList()) ((IInitializable)Container.Resolve(t)).Initialize();
        }
    }
}
