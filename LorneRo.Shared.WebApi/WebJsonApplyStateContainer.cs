/*
 * Applies JSON from web requests to the entity model with no server or file behind it. Instance is
 * a single shared container. Transactions fetched from the server are always empty, and persist
 * file names throw. The overrides change how the base applies JSON: new ids are generated when
 * none is given, and entities can be found by token matching. "_destroy" is read as a delete flag,
 * signature files get fixed metadata, integer entity references are read, and entity Id properties
 * are never overwritten.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LorneRo.Shared.WebApi
{
	public class WebJsonApplyStateContainer : StateContainerBase
	{
		public static WebJsonApplyStateContainer Instance { get; private set; } = new WebJsonApplyStateContainer();

		/// <summary>
		/// Both base arguments are null, since no store or server is used.
		/// </summary>
		protected WebJsonApplyStateContainer() : base(null, null)
		{
		}

		public override string DataStoreKey
		{
			get { return null; }
		}

		/// <summary>
		/// Ignores after and always returns an empty list, so no server transactions are applied.
		/// </summary>
		protected override System.Threading.Tasks.Task<Transactions> GetTransactionsFromServerApi(int after)
		{
			return System.Threading.Tasks.Task.FromResult(new Transactions { All = new List<Transaction>() });
		}

		protected override string GetPersistTransactionsFileName(PersistType type)
		{
			// There is no file used by this implementation.
			throw new NotSupportedException();
		}

		/// <summary>
		/// A token without an id gets a fresh id from EntityContainerIdGenerator instead of null.
		/// </summary>
		protected override int? ApplyJObjectToModelGetId<T>(JToken jToken, EntityContainer<T> container)
		{
			var id = base.ApplyJObjectToModelGetId(jToken, container);
			if (id == null)
				return EntityContainerIdGenerator.GetNextId();

			return id;
		}

		protected override T ApplyJObjectToModelGetEntityFromContainer<T>(EntityContainer<T> container, JToken jToken, int entityId)
		{
			T entity;
			// An id of 0 or one not in the container falls back to token matching. A matched
			// entity is taken out of the container and returned.
			if (entityId == 0 || container.TryGetValue(entityId, out entity) == false)
			{
				entity = container.Values.OfType<IMatchesJToken>().FirstOrDefault(item => item.MatchesJToken(jToken)) as T;
				if (entity != null)
					container.Remove(entity);
			}

			return entity;
		}

		protected override void ApplyJObjectToModelEntityContainer(Transaction transaction, object model, JToken jObjectPropValue, IEntityContainer modelContainer, MethodInfo applyJObjectToModelTypedMethod, bool isDelete)
		{
			// A "_destroy" property overrides isDelete. The string "1" gives true and "0" gives
			// false. Other strings go to Convert.ToBoolean, which accepts "true" or "false" in any
			// case and throws FormatException on anything else. Values of any other type leave
			// isDelete unchanged.
			var destroy = jObjectPropValue.Children<JProperty>().FirstOrDefault(item => item.Name == "_destroy");
			if (destroy != null)
			{
				if (destroy.Value.Type == Newtonsoft.Json.Linq.JTokenType.String)
				{
					var tmp = destroy.Value.Value<string>();
					tmp = tmp == "1" ? "true" : tmp;
					tmp = tmp == "0" ? "false" : tmp;
					isDelete = Convert.ToBoolean(tmp);
				}
				else if (destroy.Value.Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
				{
					isDelete = destroy.Value.Value<bool>();
				}
			}
			base.ApplyJObjectToModelEntityContainer(transaction, model, jObjectPropValue, modelContainer, applyJObjectToModelTypedMethod, isDelete);
		}

		protected override void ApplyJObjectToModelSetEntity(Transaction transaction, object model, EntityPropertyInfo prop, JProperty jObjectProp)
		{
			base.ApplyJObjectToModelSetEntity(transaction, model, prop, jObjectProp);

			// Only runs for a File held in a FormFieldBase property named SignatureFile, after the
			// base has set it.
			if (model is FormFieldBase && prop.PropertyType == typeof(File) && prop.PropertyInfo.Name == "SignatureFile")
			{
				var file = prop.Getter(model) as File;
				file.Id = 0;
				file.Name = "Signature.png";
				file.ContentType = "image/png";
				// AttachmentName becomes ClientReference only when it passes the entropy check.
				// Otherwise the existing reference is kept.
				file.ClientReference = ApeConstants.DoesClientReferenceMeetMinimumEntropyForUseAsId(file.AttachmentName) ? file.AttachmentName : file.ClientReference;
				// Local time, not UTC.
				file.ClientCreatedAt = DateTime.Now;
				file.ClientUpdatedAt = DateTime.Now;
			}
		}

		protected override void ApplyJObjectToModelSetProperty(object model, EntityPropertyInfo prop, JProperty jObjectProp)
		{
			if (prop.PropertyType == typeof(EntityReference))
			{
				// Only an integer token becomes a reference. A string, a null or no value clears
				// the property.
				if (jObjectProp.HasValues && jObjectProp.Value.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
				{
					var value = jObjectProp.Value.Value<int?>();
					prop.Setter(model, EntityReference.FromId(value));
				}
				else
					prop.Setter(model, null);
			}
			else if (model is EntityRoot && prop.PropertyInfo.Name == "Id")
			{
				// do nothing
			}
			else
				base.ApplyJObjectToModelSetProperty(model, prop, jObjectProp);
		}
	}
}
