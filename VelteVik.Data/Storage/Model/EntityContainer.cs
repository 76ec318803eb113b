/*
 * Gives new entities negative ids and stores them in a thread-safe dictionary keyed by Id. An
 * entity added with Id 0 draws its id from EntityContainerIdGenerator. That generator reserves ids
 * in blocks of 10000 and saves each block's lower bound, so after a restart numbering resumes
 * below every id handed out before.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VelteVik.Common;
using Microsoft.IO;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public static class EntityContainerIdGenerator
    {
        private static ISettingsProvider SettingsProvider;
        private static int _nextId;
        private static int _nextSeedValue;

        /// <summary>
        /// Must run before GetNextId, which saves through the settings provider. On a fresh install
        /// the counter starts at -1 and -10001 is saved, and after a restart it resumes from the
        /// saved bound.
        /// </summary>
        public static void InitWithSettingsProvider(ISettingsProvider settingsProvider)
        {
            SettingsProvider = settingsProvider;
            _nextId = SettingsProvider.GetSetting<int?>(AppSetting.LastUsedIntraApplicationId) ?? -1;
            ExtendSeedValue();
        }

        /// <summary>
        /// Ids count down as -2, -3, and so on, and reaching the saved bound reserves and saves the
        /// next 10000 below it.
        /// </summary>
        public static int GetNextId()
        {
            var result = Interlocked.Decrement(ref _nextId);

            if (result <= _nextSeedValue)
            {
                ExtendSeedValue();
            }

            return result;
        }

        private static void ExtendSeedValue()
        {
            // Near Int32.MinValue the counter starts over at -1 instead of running past the
            // minimum.
            if (_nextId < Int32.MinValue + 10000)
            {
                _nextId = -1;
            }

            _nextSeedValue = _nextId - 10000;
            SettingsProvider.SetSetting(AppSetting.LastUsedIntraApplicationId, _nextSeedValue);
        }
    }

    public class EntityContainer<T> : ConcurrentDictionary<int, T>, IEntityContainer where T : Entity
    {
        public IList<Entity> EntityValues => Values.OfType<Entity>().ToList();

        public Type GetEntityType()
        {
            return typeof(T);
        }

        public void Add(Entity entity)
        {
            InternalAdd(entity as T);
        }

        /// <summary>
        /// Id 0 marks an unsaved entity, and generated ids already used as keys are drawn past. An
        /// entity whose Id is already a key is not added, and the existing entry stays.
        /// </summary>
        protected virtual void InternalAdd(T entity)
        {
            if (entity.Id == 0)
            {
                int nextId = EntityContainerIdGenerator.GetNextId();
                while (ContainsKey(nextId))
                {
                    nextId = EntityContainerIdGenerator.GetNextId();
                }

                entity.Id = nextId;

                entity.As<IHasUuid>(item => item.Uuid = Guid.NewGuid().ToString());
            }

            TryAdd(entity.Id, entity);
        }

        public void Remove(Entity entity)
        {
            T value;
            TryRemove(entity.Id, out value);
        }

        public Entity Find(Func<Entity, bool> predicate)
        {
            return Values.OfType<Entity>().FirstOrDefault(predicate);
        }

        public Entity FindEntityById(int? id)
        {
            T value;
            // A null id looks up key 0.
            TryGetValue(id ?? 0, out value);
            return value;
        }

        public T GetById(int? id)
        {
            T value;
            if (id != null && TryGetValue(id.Value, out value))
            {
                return value;
            }

            return default(T);
        }

        public T GetOrInsert(Func<T, bool> predicate, T insert)
        {
            var existing = Values.FirstOrDefault(predicate);
            if (existing != null)
            {
                return existing;
            }

            Add(insert);
            return insert;
        }

        public void ReKey()
        {
            var items = Values.ToList();
            Clear();

            foreach (var item in items)
            {
                item.ReKey();
                // ReKey left the Id at -1, and zeroing it here makes Add assign a fresh generated
                // id.
                item.Id = 0;
                Add(item);
            }
        }
    }
}
