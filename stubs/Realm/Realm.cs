// Stand-in for the Realm database library: one in-memory store shared by every GetInstance(),
// kept for the whole process. Objects are stored as they are given (no managed objects, no
// thread confinement); Add with update replaces the object with the same [PrimaryKey].
using System.Reflection;

namespace Realms;

public interface IRealmObject { }

public interface IEmbeddedObject { }

[AttributeUsage(AttributeTargets.Property)]
public sealed class PrimaryKeyAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Property)]
public sealed class IgnoredAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
public sealed class MapToAttribute(string mapping) : Attribute
{
    public string Mapping { get; } = mapping;
}

public sealed class Realm : IDisposable
{
    static readonly Dictionary<Type, List<object>> store = new();
    static readonly object gate = new();

    public static Realm GetInstance() => new();

    public void Write(Action action)
    {
        lock (gate)
            action();
    }

    /// <summary>
    /// Adds even when called outside Write, whereas real Realm throws when Add runs outside a write
    /// transaction.
    /// </summary>
    public T Add<T>(T item, bool update = false) where T : IRealmObject
    {
        lock (gate)
        {
            var items = Table(typeof(T));
            var key = typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));
            if (key != null)
            {
                var value = key.GetValue(item);
                int index = items.FindIndex(o => Equals(key.GetValue(o), value));
                if (index >= 0)
                {
                    if (!update)
                        throw new InvalidOperationException($"An object of type {typeof(T).Name} with key {value} already exists.");
                    items[index] = item;
                    return item;
                }
            }
            items.Add(item);
            return item;
        }
    }

    public void Add<T>(IEnumerable<T> items, bool update = false) where T : IRealmObject
    {
        foreach (var item in items)
            Add(item, update);
    }

    /// <summary>
    /// Returns a snapshot list taken at the time of the call, whereas real Realm returns a live
    /// query that follows later writes.
    /// </summary>
    public IQueryable<T> All<T>() where T : IRealmObject
    {
        lock (gate)
            return Table(typeof(T)).Cast<T>().ToList().AsQueryable();
    }

    public T Find<T>(long? primaryKey) where T : IRealmObject
    {
        var key = typeof(T).GetProperties().First(p => p.IsDefined(typeof(PrimaryKeyAttribute)));
        return All<T>().AsEnumerable().FirstOrDefault(o => primaryKey != null && Convert.ToInt64(key.GetValue(o)) == primaryKey);
    }

    public void RemoveAll<T>() where T : IRealmObject
    {
        lock (gate)
            Table(typeof(T)).Clear();
    }

    /// <summary>
    /// Does nothing, whereas disposing a real Realm instance closes it.
    /// </summary>
    public void Dispose() { }

    static List<object> Table(Type type)
    {
        if (!store.TryGetValue(type, out var items))
            store[type] = items = new List<object>();
        return items;
    }
}
