/*
 * Base for every stored model object, carrying a server-assigned Id, creation and update times,
 * and an ApplyVersion that gets a new Guid whenever the object is created or re-keyed. ReKey turns
 * an object and the entities it holds into new, unsaved copies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using VelteVik.Common;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public abstract class Entity
    {
        [ServerManaged]
        [JsonProperty("id")]
        public int Id { get; set; }

        [ServerManaged]
        [JsonProperty("created_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset CreatedAt { get; set; }

        [ServerManaged]
        [JsonProperty("updated_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset UpdatedAt { get; set; }

        [JsonIgnore]
        public Guid ApplyVersion { get; set; }

        public Entity()
        {
            ApplyVersion = Guid.NewGuid();
        }

        /// <summary>
        /// Runs the subclass hook first and sets Id to -1. It then re-keys every EntityContainer
        /// property and every Entity-typed property, so a whole nested tree is reset in one call,
        /// while null properties drop out at OfType.
        /// </summary>
        public void ReKey()
        {
            ReKeyOverride();

            Id = -1;

            ApplyVersion = Guid.NewGuid();
            GetType().GetCachedRuntimeProperties().Where(item => item.PropertyType.IsSubclassOfGeneric(typeof(EntityContainer<>))).Select(item => item.GetValue(this)).OfType<IEntityContainer>().ToList().ForEach(item => item.ReKey());
            GetType().GetCachedRuntimeProperties().Where(item => item.PropertyType.GetTypeInfo().IsSubclassOf(typeof(Entity))).Select(item => item.GetValue(this)).OfType<Entity>().ToList().ForEach(item => item.ReKey());
        }

        protected virtual void ReKeyOverride() { }

        public virtual bool RequiresDeletionKeyFor(IEntityContainer container)
        {
            return true;
        }
    }
}
