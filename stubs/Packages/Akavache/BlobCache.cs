// Stands in for Akavache: a blob cache with absolute expiry, kept in the app's data folder so
// entries survive a restart, and the object (JSON) helpers the app calls. Built on System.Reactive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using Newtonsoft.Json;
using Stubs;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);

        /// <summary>Fails with KeyNotFoundException when the key is missing or has expired.</summary>
        IObservable<byte[]> Get(string key);
    }

    public static class BlobCache
    {
        /// <summary>The cache kept in the phone's app data folder.</summary>
        public static IBlobCache LocalMachine { get; } = new PersistentBlobCache();
    }

    /// <summary>All entries in one JSON file in the app's data folder, read and written on each call.</summary>
    public class PersistentBlobCache : IBlobCache
    {
        class Entry
        {
            public DateTimeOffset? Expires { get; set; }
            public byte[] Data { get; set; }
        }

        readonly object _gate = new object();
        readonly string _directory;

        /// <summary>With no folder given, the app data folder at the time of each call.</summary>
        public PersistentBlobCache(string directory = null) => _directory = directory;

        string FilePath => Path.Combine(_directory ?? PhoneHost.AppDataDirectory, "blobcache.json");

        Dictionary<string, Entry> Load()
            => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, Entry>() : new Dictionary<string, Entry>();

        void Save(Dictionary<string, Entry> entries) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(entries));

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            lock (_gate)
            {
                var entries = Load();
                entries[key] = new Entry { Expires = absoluteExpiration?.ToUniversalTime(), Data = data };
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<byte[]> Get(string key)
        {
            lock (_gate)
            {
                var entries = Load();
                if (!entries.TryGetValue(key, out var entry))
                    return Observable.Throw<byte[]>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
                if (entry.Expires.HasValue && entry.Expires.Value <= DateTimeOffset.UtcNow)
                {
                    entries.Remove(key);
                    Save(entries);
                    return Observable.Throw<byte[]>(new KeyNotFoundException($"The given key '{key}' has expired."));
                }
                return Observable.Return(entry.Data);
            }
        }
    }

    public static class JsonSerializationMixin
    {
        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration = null)
            => blobCache.Insert(key, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)), absoluteExpiration);

        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key)
            => blobCache.Get(key).Select(data => JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data)));
    }
}
